using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Drametix.Data.DataProvider;

namespace Drametix.Data
{
  /// <summary>
  /// A database reached through one connection string and the <see cref="IDataProvider"/> that fits it.
  /// </summary>
  public class DataSource
  {
    #region Members

    /// <summary>
    /// The connection string of the database.
    /// </summary>
    private string connectionString;

    /// <summary>
    /// The provider that creates the ADO.NET components.
    /// </summary>
    private IDataProvider provider;

    /// <summary>
    /// The schema that replaces the '#' table prefix.
    /// </summary>
    private string schema;

    /// <summary>
    /// The current database's connection, on which the commands created from text alone run; it is
    /// opened on first use and kept open.
    /// </summary>
    private DbConnection connection;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DataSource"/> class.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <param name="setProvider">if set to <c>true</c> the provider is chosen from the connection string's
    /// Provider; otherwise it has to be set through <see cref="Provider"/>.</param>
    public DataSource(string connectionString, bool setProvider)
    {
      this.connectionString = connectionString;

      if (setProvider)
        provider = GetProvider(connectionString);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the connection string.
    /// </summary>
    /// <value>The connection string.</value>
    public string ConnectionString
    {
      get { return connectionString; }
    }

    /// <summary>
    /// Gets or sets the data provider.
    /// </summary>
    /// <value>The data provider.</value>
    public IDataProvider Provider
    {
      get { return provider; }
      set { provider = value; }
    }

    /// <summary>
    /// Gets or sets the database schema; null or empty when the tables have no schema prefix.
    /// </summary>
    /// <value>The database schema.</value>
    public string Schema
    {
      get { return schema; }
      set { schema = value; }
    }

    /// <summary>
    /// Gets the current database's connection, opened.
    /// </summary>
    private DbConnection Connection
    {
      get
      {
        if (connection == null)
          connection = CreateConnection();

        if (connection.State != ConnectionState.Open)
          connection.Open();

        return connection;
      }
    }

    #endregion

    #region Provider

    /// <summary>
    /// Gets the provider for the connection string's Provider: a provider type named for it in the
    /// program's appSettings (key: the provider name, value: the type name) wins; else the Jet and ACE
    /// providers take the <see cref="OleDbDataProvider"/> and a connection string without Provider, as
    /// OracleClient writes it, takes the <see cref="OracleClientDataProvider"/>.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <returns>The data provider.</returns>
    private static IDataProvider GetProvider(string connectionString)
    {
      DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
      string providerName = builder.ContainsKey("Provider") ? Convert.ToString(builder["Provider"]) : string.Empty;

      string providerType = providerName.Length > 0 ? ConfigurationManager.AppSettings[providerName] : null;
      if (!string.IsNullOrEmpty(providerType))
        return (IDataProvider)Activator.CreateInstance(System.Type.GetType(providerType, true));

      switch (providerName.ToUpperInvariant())
      {
        case "MICROSOFT.JET.OLEDB.4.0":
        case "MICROSOFT.ACE.OLEDB.12.0":
          return new OleDbDataProvider();
        case "":
          return new OracleClientDataProvider();
        default:
          throw new NotSupportedException(string.Format("No data provider for '{0}'", providerName));
      }
    }

    #endregion

    #region Connection

    /// <summary>
    /// Creates a new <see cref="DbConnection"/> with this data source's connection string.
    /// </summary>
    /// <returns></returns>
    public DbConnection CreateConnection()
    {
      return provider.CreateConnection(connectionString);
    }

    /// <summary>
    /// Creates a new <see cref="DbConnection"/> with the given connection string.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <returns></returns>
    public DbConnection CreateConnection(string connectionString)
    {
      return provider.CreateConnection(connectionString);
    }

    #endregion

    #region Commands

    /// <summary>
    /// Turns the '#' table prefix of the command text into the schema prefix, or drops it when there
    /// is no schema: "SELECT * FROM #LOCPRMGR" gives "SELECT * FROM GEODIN.LOCPRMGR" with schema GEODIN.
    /// </summary>
    /// <param name="commandText">The command text.</param>
    /// <returns>The prepared command text.</returns>
    public string PrepareCommandText(string commandText)
    {
      return Regex.Replace(commandText, @"#(?=[A-Za-z_\[])", string.IsNullOrEmpty(schema) ? string.Empty : schema + ".");
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand"/> on the current database's connection, which is open.
    /// </summary>
    /// <param name="commandText">The command text.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText)
    {
      return provider.CreateCommand(PrepareCommandText(commandText), Connection);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand"/> on the given connection.
    /// </summary>
    /// <param name="commandText">The command text.</param>
    /// <param name="connection">The connection.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText, DbConnection connection)
    {
      return provider.CreateCommand(PrepareCommandText(commandText), connection);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand"/> in the given transaction.
    /// </summary>
    /// <param name="commandText">The command text.</param>
    /// <param name="transaction">The transaction.</param>
    /// <returns></returns>
    public DbCommand CreateCommand(string commandText, DbTransaction transaction)
    {
      return provider.CreateCommand(PrepareCommandText(commandText), transaction);
    }

    #endregion

    #region Parameters

    /// <summary>
    /// Creates a new <see cref="DbParameter"/>; a null value becomes DBNull.
    /// </summary>
    /// <param name="parameterName">The name of the parameter, without prefix.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <returns></returns>
    public DbParameter CreateParameter(string parameterName, object value)
    {
      return provider.CreateParameter(parameterName, value ?? DBNull.Value);
    }

    /// <summary>
    /// Adds a new <see cref="DbParameter"/> to the command; a null value becomes DBNull.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="parameterName">The name of the parameter, without prefix.</param>
    /// <param name="value">The value of the parameter.</param>
    public void AddParameter(DbCommand command, string parameterName, object value)
    {
      provider.AddParameter(command, parameterName, value ?? DBNull.Value);
    }

    #endregion

    #region Adapters

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter"/>.
    /// </summary>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter()
    {
      return provider.CreateDataAdapter();
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter"/> for the select command.
    /// </summary>
    /// <param name="selectCommand">The select command.</param>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter(DbCommand selectCommand)
    {
      return provider.CreateDataAdapter(selectCommand);
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter"/> for the select command and, if asked, its insert command,
    /// built by the provider's command builder from the select command with the column names as
    /// parameter names.
    /// </summary>
    /// <param name="selectCommand">The select command.</param>
    /// <param name="generateInsertCommand">Whether to generate the insert command.</param>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter(DbCommand selectCommand, bool generateInsertCommand)
    {
      DbDataAdapter adapter = provider.CreateDataAdapter(selectCommand);

      if (generateInsertCommand)
        adapter.InsertCommand = provider.CreateCommandBuilder(adapter).GetInsertCommand(true);

      return adapter;
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter"/> for the select command with insert, update and delete
    /// commands; update and delete are derived from the insert and locate rows by the key columns.
    /// </summary>
    /// <param name="selectCommand">The select command.</param>
    /// <param name="keyColumns">The key columns.</param>
    /// <returns></returns>
    public DbDataAdapter CreateDataAdapter(DbCommand selectCommand, string[] keyColumns)
    {
      DbDataAdapter adapter = CreateDataAdapter(selectCommand, true);

      adapter.UpdateCommand = provider.GenerateUpdateCommand(adapter.InsertCommand, keyColumns);
      adapter.DeleteCommand = provider.GenerateDeleteCommand(adapter.InsertCommand, keyColumns);

      return adapter;
    }

    /// <summary>
    /// Generates the create table command for the columns of the DataTable.
    /// </summary>
    /// <param name="dt">The DataTable.</param>
    /// <returns></returns>
    public DbCommand GenerateCreateTableCommand(DataTable dt)
    {
      return provider.GenerateCreateTableCommand(dt);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Gets the data reader of the query.
    /// </summary>
    /// <param name="query">The query.</param>
    /// <returns></returns>
    public DbDataReader GetReader(string query)
    {
      return GetReader(CreateCommand(query));
    }

    /// <summary>
    /// Gets the data reader of the command; a closed connection is opened and closed again with the reader.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns></returns>
    public DbDataReader GetReader(DbCommand command)
    {
      if (command.Connection.State == ConnectionState.Open)
        return command.ExecuteReader();

      command.Connection.Open();
      return command.ExecuteReader(CommandBehavior.CloseConnection);
    }

    /// <summary>
    /// Executes the query and returns the first column of the first row.
    /// </summary>
    /// <param name="query">The query.</param>
    /// <returns></returns>
    public object ExecuteScalar(string query)
    {
      return ExecuteScalar(CreateCommand(query));
    }

    /// <summary>
    /// Executes the command and returns the first column of the first row; a closed connection is
    /// opened for the call only.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns></returns>
    public object ExecuteScalar(DbCommand command)
    {
      return Execute(command, x => x.ExecuteScalar());
    }

    /// <summary>
    /// Executes the command and returns the number of rows affected; a closed connection is opened for
    /// the call only.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns></returns>
    public int ExecuteNonQuery(DbCommand command)
    {
      return Execute(command, x => x.ExecuteNonQuery());
    }

    /// <summary>
    /// Runs the command through execute; a closed connection is opened for the call only.
    /// </summary>
    private static T Execute<T>(DbCommand command, Func<DbCommand, T> execute)
    {
      bool open = command.Connection.State == ConnectionState.Open;

      if (!open)
        command.Connection.Open();

      try
      {
        return execute(command);
      }
      finally
      {
        if (!open)
          command.Connection.Close();
      }
    }

    /// <summary>
    /// Returns a DataTable filled by the select command.
    /// </summary>
    /// <param name="selectCommand">The select command.</param>
    /// <returns></returns>
    public DataTable Fill(string selectCommand)
    {
      return Fill(CreateCommand(selectCommand));
    }

    /// <summary>
    /// Returns a DataTable filled by the command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns></returns>
    public DataTable Fill(DbCommand command)
    {
      DataTable dt = new DataTable();

      using (DbDataAdapter adapter = CreateDataAdapter(command))
        adapter.Fill(dt);

      return dt;
    }

    /// <summary>
    /// Writes the changed rows of the DataTable to the database table of the same name in the transaction.
    /// </summary>
    /// <param name="dt">The DataTable.</param>
    /// <param name="transaction">The transaction.</param>
    public void Update(DataTable dt, DbTransaction transaction)
    {
      Update(dt, CreateCommand(string.Format("SELECT * FROM #{0}", dt.TableName), transaction));
    }

    /// <summary>
    /// Writes the changed rows of the DataTable to the database table of the same name.
    /// </summary>
    /// <param name="dt">The DataTable.</param>
    public void Update(DataTable dt)
    {
      Update(dt, Connection);
    }

    /// <summary>
    /// Writes the changed rows of the DataTable to the database table of the same name on the connection.
    /// </summary>
    /// <param name="dt">The DataTable.</param>
    /// <param name="connection">The connection.</param>
    public void Update(DataTable dt, DbConnection connection)
    {
      Update(dt, CreateCommand(string.Format("SELECT * FROM #{0}", dt.TableName), connection));
    }

    /// <summary>
    /// Writes the changed rows of the DataTable with the insert, update and delete commands that the
    /// provider's command builder makes from the select command.
    /// </summary>
    /// <param name="dt">The DataTable.</param>
    /// <param name="selectCommand">The select command of the database table.</param>
    private void Update(DataTable dt, DbCommand selectCommand)
    {
      using (DbDataAdapter adapter = CreateDataAdapter(selectCommand))
      using (DbCommandBuilder builder = provider.CreateCommandBuilder(adapter))
      {
        adapter.Update(dt);
      }
    }

    #endregion

    #region Extension

    /// <summary>
    /// Tries to open a connection with this data source's connection string.
    /// </summary>
    /// <returns>Whether the connection could be opened.</returns>
    public bool CheckDBConnection()
    {
      try
      {
        using (DbConnection c = CreateConnection())
          c.Open();

        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Looks the table name up in the provider's list of tables, ignoring case.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <returns></returns>
    public bool CheckTableExistance(string tableName)
    {
      foreach (DataRow row in Connection.GetSchema("Tables").Rows)
      {
        if (string.Equals(Convert.ToString(row["TABLE_NAME"]), tableName, StringComparison.OrdinalIgnoreCase))
          return true;
      }

      return false;
    }

    /// <summary>
    /// Retrieves the table's schema as a data reader gives it, one row per column, with ColumnName,
    /// ColumnOrdinal, ColumnSize, NumericPrecision, NumericScale and DataType at positions 0 to 5.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <returns></returns>
    public DataTable GetTableSchema(string tableName)
    {
      DataTable schemaTable;

      using (DbDataReader reader = CreateCommand(string.Format("SELECT * FROM #{0}", tableName)).ExecuteReader(CommandBehavior.SchemaOnly))
        schemaTable = reader.GetSchemaTable();

      // Providers differ in where they put DataType; OLE DB's place is the one callers read.
      schemaTable.Columns[SchemaTableColumn.DataType].SetOrdinal(5);

      return schemaTable;
    }

    #endregion
  }
}
