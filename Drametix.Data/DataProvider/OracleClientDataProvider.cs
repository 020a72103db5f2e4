using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Linq;
using System.Text.RegularExpressions;
using Drametix.Common;

namespace Drametix.Data.DataProvider
{
  /// <summary>
  /// Provider class for OracleClient outsourcing all API methods to this assembly.
  /// </summary>
  public class OracleClientDataProvider : IDataProvider
  {
    #region IDataProvider Members

    /// <summary>
    /// The parameter name prefix 
    /// </summary>
    private string parameterNamePrefix = ":";

    /// <summary>
    /// Gets the prefix for parameternames in sql queries.
    /// </summary>
    /// <returns>The prefix for parameternames in sql queries.</returns>
    public string GetParameterNamePrefix()
    {
      // Oracle bind variables are written as ":name". Every parameter method here prepends this
      // prefix, so callers pass bare names. GenerateDeleteCommand strips exactly one character, so
      // the prefix must stay one character long.
      return parameterNamePrefix;
    }

    /// <summary>
    /// Returns a databaseengine specific connectionstring.
    /// </summary>
    /// <param name="providerType">Type of the provider.</param>
    /// <param name="dataSource">The datasource for the connection.</param>
    /// <param name="database">The database for the connection.</param>
    /// <param name="username">The username for the connection.</param>
    /// <param name="password">The password for the connection.</param>
    /// <param name="integratedSecurity">if set to <c>true</c> then uses integrated security.</param>
    /// <returns>A databaseengine specific connectionstring.</returns>
    public string GenerateConnectionString(string providerType, string dataSource, string database,
      string username, string password, bool integratedSecurity)
    {
      // With integrated security, username and password are ignored. Otherwise all three values
      // are inserted into the string verbatim.
      if (integratedSecurity)
        return string.Format("Data Source={0};Integrated Security=SSPI;", dataSource);
      else
        return string.Format("Data Source={0};User Id={1};Password={2};", dataSource, username, password);
    }

    /// <summary>
    /// Creates a new <see cref="DbConnection" /> instance.
    /// </summary>
    /// <returns></returns>
    public DbConnection CreateConnection()
    {
      // No connection string is set, so ConnectionString must be assigned before Open.
      return new OracleConnection();
    }

    /// <summary>
    /// Creates a new <see cref="DbConnection" /> instance with the ConnectionString 
    /// property set to the supplied connectionString parameter.
    /// </summary>
    /// <param name="connectionString">The connection string to set the ConnectionString
    /// of the new <see cref="DbConnection" /> instance to.</param>
    /// <returns></returns>
    public DbConnection CreateConnection(string connectionString)
    {
      return new OracleConnection(connectionString);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance.
    /// </summary>
    /// <returns></returns>
    public DbCommand CreateCommand()
    {
      return new OracleCommand();
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText as 
    /// CommandText property set.
    /// </summary>
    /// <param name="commandText">The CommandText to be set.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText)
    {
      return new OracleCommand(commandText);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText and
    /// connection properties set.
    /// </summary>
    /// <param name="commandText">The CommandText of the command.</param>
    /// <param name="connection">The Connection of the command.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText, DbConnection connection)
    {
      return new OracleCommand(commandText, (OracleConnection)connection);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText and transaction
    /// properties set.
    /// </summary>
    /// <param name="commandText">The CommandText of the command.</param>
    /// <param name="transaction">The transaction in which the command will be executed.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText, DbTransaction transaction)
    {
      // The connection is taken from the transaction, so the command and transaction always share
      // one connection. A null transaction throws NullReferenceException, and non-Oracle types
      // throw InvalidCastException.
      return new OracleCommand(commandText, (OracleConnection)transaction.Connection)
        {
          Transaction = (OracleTransaction)transaction
        };
    }

    /// <summary>
    /// Creates a command with the commandtext and commandtype set
    /// </summary>
    /// <param name="CommandText"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public DbCommand CreateCommand(string CommandText, CommandType type)
    {
      // No connection is attached; the caller must set Connection before execution.
      return new OracleCommand
      {
        CommandText = CommandText,
        CommandType = type,
      };
    }

    /// <summary>
    /// Creates a new <see cref="DbParameter" /> instance with the supplied parameterName
    /// and value properties set.
    /// </summary>
    /// <param name="parameterName">The name of the parameter.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <returns></returns>
    public DbParameter CreateParameter(string parameterName, object value)
    {
      // The prefix is added here, so "Id" becomes ":Id"; passing ":Id" would yield "::Id".
      return new OracleParameter(string.Format("{0}{1}", parameterNamePrefix, parameterName), value);
    }

    /// <summary>
    /// Adds a new <see cref="DbParameter" /> with the given parameterName and 
    /// value to the specified command.
    /// </summary>
    /// <param name="command">The <see cref="DbCommand">command</see> to add the parameter to.</param>
    /// <param name="parameterName">The name of the parameter.</param>
    /// <param name="value">The value of the parameter.</param>
    public void AddParameter(DbCommand command, string parameterName, object value)
    {
      ((OracleCommand)command).Parameters.AddWithValue(string.Format("{0}{1}", parameterNamePrefix, parameterName), value);
    }

    /// <summary>
    /// Adds a new <see cref="DbParameter" /> with the given parameterName and 
    /// value to the specified command.
    /// </summary>
    /// <param name="command">The <see cref="DbCommand">command</see> to add the parameter to.</param>
    /// <param name="parameterName">The name of the parameter.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <param name="direction">The direction of the parameter.</param>
    public void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction)
    {
      // The DbType is derived from value's runtime type, so value must not be null.
      AddParameter(command, parameterName, value, direction, Drametix.Common.Type.GetDbTypeFromDataType(value.GetType()));
    }

    /// <summary>
    /// Adds a new <see cref="DbParameter" /> with the given parameterName and 
    /// value to the specified command.
    /// </summary>
    /// <param name="command">The <see cref="DbCommand">command</see> to add the parameter to.</param>
    /// <param name="parameterName">The name of the parameter.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <param name="direction">The direction of the parameter.</param>
    /// <param name="type">The type of the parameter.</param>
    public void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction,
      DbType type)
    {
      // The parameter is created from the command, then named with the prefix.
      OracleParameter p = ((OracleCommand)command).CreateParameter();
      p.ParameterName = string.Format("{0}{1}", parameterNamePrefix, parameterName);
      p.Value = value;
      p.Direction = direction;
      // DbType is set after Value so the given type is kept instead of one inferred from the
      // value.
      p.DbType = type;

      ((OracleCommand)command).Parameters.Add(p);
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" /> instances.
    /// </summary>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter()
    {
      return new OracleDataAdapter();
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" /> instance with the supplied selectCommand
    /// property set.
    /// </summary>
    /// <param name="selectCommand">The DbCommand to be used as the SelectCommand.</param>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter(DbCommand selectCommand)
    {
      return new OracleDataAdapter((OracleCommand)selectCommand);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommandBuilder" /> instance.
    /// </summary>
    /// <returns></returns>
    public DbCommandBuilder CreateCommandBuilder()
    {
      return new OracleCommandBuilder();
    }

    /// <summary>
    /// Creates a new <see cref="DbCommandBuilder" /> instance for the provided
    /// <see cref="DbDataAdapter" />.
    /// </summary>
    /// <returns></returns>
    public DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
    {
      return new OracleCommandBuilder((OracleDataAdapter)adapter);
    }

    /// <summary>
    /// Generates the update command.
    /// </summary>
    /// <param name="insertCommand">The insert command.</param>
    /// <param name="keyColumns">The key columns.</param>
    /// <returns></returns>
    public DbCommand GenerateUpdateCommand(DbCommand insertCommand, string[] keyColumns)
    {
      // Group 1 is the table name (one separator character allowed, as in "HR.EMP"), group 2 the
      // column list and group 3 the values list. Example: "INSERT INTO HR.EMP (ID, NAME) VALUES
      // (:ID, :NAME)" gives "HR.EMP", "ID, NAME" and ":ID, :NAME".
      Regex Insert = new Regex(@"INSERT INTO (\w+.?\w+)\s+\((.*)\)\s+VALUES\s+\((.*)\)",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
      // Any insert text that does not fit the pattern stops generation here.
      if (!Insert.IsMatch(insertCommand.CommandText)) throw new Exception("Unable to generate UPDATE statement!");
      Match match = Insert.Match(insertCommand.CommandText);

      // Brackets and all whitespace are removed before splitting, so "[ID], NAME" becomes {"ID",
      // "NAME"}.
      string[] columns = Regex.Replace(match.Groups[2].Value, @"\[|\]|\s+", "").Split(',');
      string values_str = "";
      for (int i = 0; i < columns.Length; i++)
      {
        // Key columns are left out of SET. The comparison is exact and case-sensitive, so "id"
        // does not match "ID".
        if (keyColumns.Contains(columns[i])) continue;

        // Each column binds to a parameter of the same name, for example " NAME=:NAME,". The
        // insert command's parameters must therefore be named after their columns.
        values_str += string.Format(" {0}=:{0},",columns[i]);
      }
      // Drops the comma after the last assignment. If every column is a key column, the SET list
      // ends up empty.
      values_str = values_str.TrimEnd(',');

      string key_values_str = "";
      // All keys but the last are joined with AND; the last is appended below without one. An
      // empty keyColumns array throws IndexOutOfRangeException at keyColumns[-1].
      for (int i = 0; i < keyColumns.Length - 1; i++)
      {
        key_values_str += string.Format(" {0}=:{0} AND", keyColumns[i]);
      }
      key_values_str += string.Format(" {0}=:{0}", keyColumns[keyColumns.Length - 1]);

      // With keys {"ID"} the example gives "UPDATE HR.EMP SET NAME=:NAME WHERE ID=:ID".
      string update = string.Format("UPDATE {0} SET {1} WHERE {2}", match.Groups[1].Value, values_str, key_values_str);
      
      // Uses the insert command's transaction when it has one, so the update joins it; otherwise
      // it uses the insert's connection.
      DbCommand updateCommand = insertCommand.Transaction != null ? CreateCommand(update, insertCommand.Transaction) : CreateCommand(update, insertCommand.Connection);
      // All insert parameters are copied, key ones included, because the key names appear in
      // WHERE. Fresh copies are needed because a parameter can belong to only one collection.
      foreach (OracleParameter parameter in ((OracleCommand)insertCommand).Parameters)
        ((OracleCommand)updateCommand).Parameters.Add(CopySqlParameter(parameter, ((OracleCommand)updateCommand).CreateParameter()));

      return updateCommand;
    }

    /// <summary>
    /// Generates the delete command.
    /// </summary>
    /// <param name="insertCommand">The insert command.</param>
    /// <param name="keyColumns">The key columns.</param>
    /// <returns></returns>
    public DbCommand GenerateDeleteCommand(DbCommand insertCommand, string[] keyColumns)
    {
      Regex Insert = new Regex(@"INSERT INTO (\w+.?\w+)\s+\((.*)\)\s+VALUES\s+\((.*)\)",
                              RegexOptions.IgnoreCase | RegexOptions.Singleline);
      if (!Insert.IsMatch(insertCommand.CommandText)) throw new Exception("Unable to generate DELETE statement!");
      Match match = Insert.Match(insertCommand.CommandText);

      string key_values_str = "";
      for (int i = 0; i < keyColumns.Length - 1; i++)
      {
        key_values_str += string.Format(" {0}=:{0} AND",keyColumns[i]);
      }
      key_values_str += string.Format(" {0}=:{0}",keyColumns[keyColumns.Length - 1]);

      // With keys {"ID"} the example gives "DELETE FROM HR.EMP WHERE ID=:ID".
      string delate = string.Format("DELETE FROM {0} WHERE {1}", match.Groups[1].Value, key_values_str);

      // Same transaction-or-connection choice as for the update command.
      DbCommand deleteCommand = insertCommand.Transaction != null ? CreateCommand(delate, insertCommand.Transaction) : CreateCommand(delate, insertCommand.Connection);
      // Copies the collection into an array so it can be filtered with LINQ.
      OracleParameter[] parameters = new OracleParameter[((OracleCommand)insertCommand).Parameters.Count];
      ((OracleCommand)insertCommand).Parameters.CopyTo(
        parameters, 0);

      // Remove(0, 1) drops the ":" prefix before comparing with the key names. Only key parameters
      // are kept, because the DELETE binds nothing else.
      var sqlParameters = from param in parameters
                          where keyColumns.Contains(param.ParameterName.Remove(0, 1))
                          select param;

      foreach (OracleParameter parameter in sqlParameters)
        ((OracleCommand)deleteCommand).Parameters.Add(CopySqlParameter(parameter,
          ((OracleCommand)deleteCommand).CreateParameter()));

      return deleteCommand;
    }

    /// <summary>
    /// Generates the create table command.
    /// </summary>
    /// <param name="dt">The DataTable to create the CreateTable command for.</param>
    /// <returns></returns>
    public DbCommand GenerateCreateTableCommand(DataTable dt)
    {
      throw new Exception("Not implemented");
    }

    /// <summary>
    /// Copies the SQL parameter.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="destination">The destination.</param>
    /// <returns></returns>
    private OracleParameter CopySqlParameter(OracleParameter source, OracleParameter destination)
    {
      // Every property is copied into a parameter created by the target command. OracleType is set
      // after DbType so the source's provider type is the one that remains.
      destination.DbType = source.DbType;
      destination.Direction = source.Direction;
      destination.IsNullable = source.IsNullable;
      destination.ParameterName = source.ParameterName;
      destination.Offset = source.Offset;
      destination.Size = source.Size;
      destination.SourceColumn = source.SourceColumn;
      destination.SourceColumnNullMapping = source.SourceColumnNullMapping;
      destination.SourceVersion = source.SourceVersion;
      destination.OracleType = source.OracleType;
      destination.Value = source.Value;
      return destination;
    }
    #endregion
  }
}
