using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Text.RegularExpressions;

namespace Drametix.Data.DataProvider
{
  /// <summary>
  /// Provider class for OleDb (Jet and ACE databases) outsourcing all API methods to this assembly.
  /// </summary>
  public class OleDbDataProvider : IDataProvider
  {
    #region IDataProvider Members

    /// <summary>
    /// The parameter name prefix 
    /// </summary>
    private string parameterNamePrefix = "@";

    /// <summary>
    /// Gets the prefix for parameternames in sql queries.
    /// </summary>
    /// <returns>The prefix for parameternames in sql queries.</returns>
    public string GetParameterNamePrefix()
    {
      // OLE DB binds parameters by position; Jet accepts "@name" as the placeholder, so commands are
      // written as with named parameters and the parameters must be added in the order of the text.
      return parameterNamePrefix;
    }

    /// <summary>
    /// Returns a databaseengine specific connectionstring.
    /// </summary>
    /// <param name="providerType">Type of the provider, e.g. Microsoft.Jet.OLEDB.4.0.</param>
    /// <param name="dataSource">The datasource (database file) for the connection.</param>
    /// <param name="database">The database for the connection; not used by file databases.</param>
    /// <param name="username">The username for the connection.</param>
    /// <param name="password">The password for the connection.</param>
    /// <param name="integratedSecurity">if set to <c>true</c> username and password are left out.</param>
    /// <returns>A databaseengine specific connectionstring.</returns>
    public string GenerateConnectionString(string providerType, string dataSource, string database,
      string username, string password, bool integratedSecurity)
    {
      if (integratedSecurity)
        return string.Format("Provider={0};Data Source={1};Persist Security Info=False;", providerType, dataSource);
      else
        return string.Format("Provider={0};Data Source={1};User Id={2};Password={3};", providerType, dataSource, username, password);
    }

    /// <summary>
    /// Creates a new <see cref="DbConnection" /> instance.
    /// </summary>
    /// <returns></returns>
    public DbConnection CreateConnection()
    {
      return new OleDbConnection();
    }

    /// <summary>
    /// Creates a new <see cref="DbConnection" /> instance with the ConnectionString 
    /// property set to the supplied connectionString parameter.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <returns></returns>
    public DbConnection CreateConnection(string connectionString)
    {
      return new OleDbConnection(connectionString);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance.
    /// </summary>
    /// <returns></returns>
    public DbCommand CreateCommand()
    {
      return new OleDbCommand();
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText as 
    /// CommandText property set.
    /// </summary>
    /// <param name="commandText">The CommandText to be set.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText)
    {
      return new OleDbCommand(commandText);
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
      return new OleDbCommand(commandText, (OleDbConnection)connection);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText and transaction
    /// properties set; the connection is the transaction's.
    /// </summary>
    /// <param name="commandText">The CommandText of the command.</param>
    /// <param name="transaction">The transaction in which the command will be executed.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText, DbTransaction transaction)
    {
      return new OleDbCommand(commandText, (OleDbConnection)transaction.Connection, (OleDbTransaction)transaction);
    }

    /// <summary>
    /// Creates a command with the commandtext and commandtype set
    /// </summary>
    /// <param name="CommandText"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public DbCommand CreateCommand(string CommandText, CommandType type)
    {
      return new OleDbCommand
      {
        CommandText = CommandText,
        CommandType = type,
      };
    }

    /// <summary>
    /// Creates a new <see cref="DbParameter" /> instance with the supplied parameterName
    /// and value properties set.
    /// </summary>
    /// <param name="parameterName">The name of the parameter, without prefix.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <returns></returns>
    public DbParameter CreateParameter(string parameterName, object value)
    {
      return new OleDbParameter(string.Format("{0}{1}", parameterNamePrefix, parameterName), value);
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
      ((OleDbCommand)command).Parameters.AddWithValue(string.Format("{0}{1}", parameterNamePrefix, parameterName), value);
    }

    /// <summary>
    /// Adds a new <see cref="DbParameter" /> with the given parameterName and 
    /// value to the specified command.
    /// </summary>
    /// <param name="command">The <see cref="DbCommand">command</see> to add the parameter to.</param>
    /// <param name="parameterName">The name of the parameter.</param>
    /// <param name="value">The value of the parameter; must not be null.</param>
    /// <param name="direction">The direction of the parameter.</param>
    public void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction)
    {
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
      OleDbParameter p = ((OleDbCommand)command).CreateParameter();
      p.ParameterName = string.Format("{0}{1}", parameterNamePrefix, parameterName);
      p.Value = value;
      p.Direction = direction;
      p.DbType = type;

      ((OleDbCommand)command).Parameters.Add(p);
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" /> instances.
    /// </summary>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter()
    {
      return new OleDbDataAdapter();
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" /> instance with the supplied selectCommand
    /// property set.
    /// </summary>
    /// <param name="selectCommand">The DbCommand to be used as the SelectCommand.</param>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter(DbCommand selectCommand)
    {
      return new OleDbDataAdapter((OleDbCommand)selectCommand);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommandBuilder" /> instance.
    /// </summary>
    /// <returns></returns>
    public DbCommandBuilder CreateCommandBuilder()
    {
      return new OleDbCommandBuilder();
    }

    /// <summary>
    /// Creates a new <see cref="DbCommandBuilder" /> instance for the provided
    /// <see cref="DbDataAdapter" />.
    /// </summary>
    /// <returns></returns>
    public DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
    {
      return new OleDbCommandBuilder((OleDbDataAdapter)adapter);
    }

    /// <summary>
    /// Generates the update command.
    /// </summary>
    /// <param name="insertCommand">The insert command.</param>
    /// <param name="keyColumns">The key columns.</param>
    /// <returns></returns>
    public DbCommand GenerateUpdateCommand(DbCommand insertCommand, string[] keyColumns)
    {
      // Example: "INSERT INTO [EMP] ([ID], [NAME]) VALUES (@ID, @NAME)" with keys {"ID"} gives
      // "UPDATE [EMP] SET [NAME]=@NAME WHERE [ID]=@ID".
      Match match = MatchInsert(insertCommand, "UPDATE");
      string[] columns = GetInsertColumns(match);

      string[] setColumns = columns.Where(x => !keyColumns.Contains(x)).ToArray();
      string update = string.Format("UPDATE {0} SET {1} WHERE {2}", match.Groups[1].Value,
        string.Join(", ", setColumns.Select(x => string.Format("[{0}]={1}{0}", x, parameterNamePrefix))),
        string.Join(" AND ", keyColumns.Select(x => string.Format("[{0}]={1}{0}", x, parameterNamePrefix))));

      // Parameters are bound by position, so they are added in the order of the text: the SET
      // columns first, then the keys; the insert's parameter i belongs to its column i.
      return CopyParameters(insertCommand, update, setColumns.Concat(keyColumns).Select(x => Array.IndexOf(columns, x)));
    }

    /// <summary>
    /// Generates the delete command.
    /// </summary>
    /// <param name="insertCommand">The insert command.</param>
    /// <param name="keyColumns">The key columns.</param>
    /// <returns></returns>
    public DbCommand GenerateDeleteCommand(DbCommand insertCommand, string[] keyColumns)
    {
      // With keys {"ID"} the example gives "DELETE FROM [EMP] WHERE [ID]=@ID".
      Match match = MatchInsert(insertCommand, "DELETE");
      string[] columns = GetInsertColumns(match);

      string delete = string.Format("DELETE FROM {0} WHERE {1}", match.Groups[1].Value,
        string.Join(" AND ", keyColumns.Select(x => string.Format("[{0}]={1}{0}", x, parameterNamePrefix))));

      return CopyParameters(insertCommand, delete, keyColumns.Select(x => Array.IndexOf(columns, x)));
    }

    /// <summary>
    /// Generates the create table command.
    /// </summary>
    /// <param name="dt">The DataTable to create the CreateTable command for.</param>
    /// <returns></returns>
    public DbCommand GenerateCreateTableCommand(DataTable dt)
    {
      return new OleDbCommand(GetCreateTableCommandText(dt));
    }

    /// <summary>
    /// Gets the Jet create table statement for the columns of the DataTable, names in brackets:
    /// "CREATE TABLE [LOCA] ([LOCA_ID] Text(20), [LOCA_NATE] Double)". Strings longer than 255
    /// characters or without MaxLength become Memo; types Jet lacks are stored as Memo text.
    /// </summary>
    /// <param name="dt">The DataTable.</param>
    /// <returns>The create table statement.</returns>
    public static string GetCreateTableCommandText(DataTable dt)
    {
      List<string> columns = new List<string>();

      foreach (DataColumn column in dt.Columns)
      {
        System.Type type = column.DataType;
        string jetType;

        if (type == typeof(string))
          jetType = column.MaxLength > 0 && column.MaxLength <= 255 ? string.Format("Text({0})", column.MaxLength) : "Memo";
        else if (type == typeof(bool))
          jetType = "Bit";
        else if (type == typeof(byte))
          jetType = "Byte";
        else if (type == typeof(short))
          jetType = "Short";
        else if (type == typeof(int))
          jetType = "Integer";
        else if (type == typeof(long))
          jetType = "Long";
        else if (type == typeof(float))
          jetType = "Single";
        else if (type == typeof(double))
          jetType = "Double";
        else if (type == typeof(decimal))
          jetType = "Currency";
        else if (type == typeof(DateTime))
          jetType = "DateTime";
        else if (type == typeof(TimeSpan))
          jetType = "Text(8)";
        else if (type == typeof(Guid))
          jetType = "Guid";
        else if (type == typeof(byte[]))
          jetType = "LongBinary";
        else
          jetType = "Memo";

        columns.Add(string.Format("[{0}] {1}", column.ColumnName, jetType));
      }

      return string.Format("CREATE TABLE [{0}] ({1})", dt.TableName, string.Join(", ", columns));
    }

    /// <summary>
    /// Matches the insert command's text: group 1 is the table, group 2 the column list.
    /// </summary>
    /// <param name="insertCommand">The insert command.</param>
    /// <param name="statement">The statement to generate, for the error message.</param>
    /// <returns></returns>
    private static Match MatchInsert(DbCommand insertCommand, string statement)
    {
      Match match = Regex.Match(insertCommand.CommandText, @"INSERT INTO (\[?\w+.?\w+\]?)\s+\((.*)\)\s+VALUES\s+\((.*)\)",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
      if (!match.Success) throw new Exception(string.Format("Unable to generate {0} statement!", statement));
      return match;
    }

    /// <summary>
    /// Gets the insert's column names, brackets and whitespace removed.
    /// </summary>
    /// <param name="match">The match of the insert command.</param>
    /// <returns></returns>
    private static string[] GetInsertColumns(Match match)
    {
      return Regex.Replace(match.Groups[2].Value, @"\[|\]|\s+", "").Split(',');
    }

    /// <summary>
    /// Creates a command with the text on the insert's transaction or connection, with copies of the
    /// insert's parameters at the given positions, in that order.
    /// </summary>
    /// <param name="insertCommand">The insert command.</param>
    /// <param name="commandText">The command text.</param>
    /// <param name="positions">The positions of the insert's parameters to copy.</param>
    /// <returns></returns>
    private DbCommand CopyParameters(DbCommand insertCommand, string commandText, IEnumerable<int> positions)
    {
      OleDbCommand command = (OleDbCommand)(insertCommand.Transaction != null ? CreateCommand(commandText, insertCommand.Transaction) : CreateCommand(commandText, insertCommand.Connection));

      foreach (int i in positions)
        command.Parameters.Add(CopyParameter(((OleDbCommand)insertCommand).Parameters[i], command.CreateParameter()));

      return command;
    }

    /// <summary>
    /// Copies the parameter.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="destination">The destination.</param>
    /// <returns></returns>
    private OleDbParameter CopyParameter(OleDbParameter source, OleDbParameter destination)
    {
      destination.DbType = source.DbType;
      destination.Direction = source.Direction;
      destination.IsNullable = source.IsNullable;
      destination.ParameterName = source.ParameterName;
      destination.Size = source.Size;
      destination.SourceColumn = source.SourceColumn;
      destination.SourceColumnNullMapping = source.SourceColumnNullMapping;
      destination.SourceVersion = source.SourceVersion;
      destination.OleDbType = source.OleDbType;
      destination.Value = source.Value;
      return destination;
    }
    #endregion
  }
}
