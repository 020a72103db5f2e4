using System.Data;
using System.Data.Common;
using Drametix.Common;

namespace Drametix.Data
{
  /// <summary>
  /// Static class containing shortcuts to the current DataSource instance.
  /// </summary>
  public static class Instance
  {
    /// <summary>
    /// Contains the current data source.
    /// </summary>
    private static DataSource dataSource;

    /// <summary>
    /// Gets or sets the data source.
    /// </summary>
    /// <value>The data source.</value>
    public static DataSource DataSource
    {
      // Returns null until a DataSource has been assigned; every member below except
      // CreateCommand(DbConnection) dereferences this field and throws NullReferenceException in
      // that state.
      get { return dataSource; }
      // Replaces the data source for every caller in the process, because the field is static and
      // shared.
      set { dataSource = value; }
    }

    #region Connection

    /// <summary>
    /// Creates a new <see cref="DbConnection"/> instance with the ConnectionString 
    /// property set to the current connection string used by the selected DataSource.
    /// </summary>
    /// <returns></returns>
    public static DbConnection CreateConnection()
    {
      return dataSource.CreateConnection();
    }

    /// <summary>
    /// Creates a new <see cref="DbConnection"/> instance with the ConnectionString 
    /// property set to the supplied connectionString parameter.
    /// </summary>
    /// <param name="connectionString">The connection string to set the ConnectionString
    /// of the new <see cref="DbConnection"/> instance to.</param>
    /// <returns></returns>
    public static DbConnection CreateConnection(string connectionString)
    {
      return dataSource.CreateConnection(connectionString);
    }

    #endregion

    #region Commands

    /// <summary>
    /// Creates a new <see cref="DbCommand"/> instance with the specified Connection property.
    /// </summary>
    /// <param name="connection">The connection the <see cref="DbCommand"/> instance will utilise.</param>
    /// <returns></returns>
    public static DbCommand CreateCommand(DbConnection connection)
    {
      // This overload bypasses the data source entirely. It works before DataSource is set, and
      // its command text is not passed through PrepareCommandText.
      return connection.CreateCommand();
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand"/> instance.
    /// </summary>
    /// <param name="commandText">The <see cref="DbCommand"/> CommandText.</param>
    /// <param name="transaction">The transaction in which the <see cref="DbCommand"/> will be executed.</param>
    /// <returns></returns>
    public static DbCommand CreateCommand(string commandText, DbTransaction transaction)
    {
      // Command text goes through PrepareCommandText before the command is built, so the text that
      // reaches the provider can differ from what the caller passed.
      return dataSource.CreateCommand(dataSource.PrepareCommandText(commandText), transaction);
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText parameter
    /// as the <see cref="DbCommand.CommandText">CommandText</see> and the current database's 
    /// connection as the commands <see cref="DbCommand.Connection">Connection.</see>
    /// </summary>
    /// <param name="commandText">The <see cref="DbCommand.CommandText">CommandText</see> property of the new
    /// <see cref="DbCommand" />.</param>
    /// <returns></returns>
    public static DbCommand CreateCommand(string commandText)
    {
      // The text is prepared by the data source before the command is created, as in the other
      // string overloads.
      return dataSource.CreateCommand(dataSource.PrepareCommandText(commandText));
    }

    /// <summary>
    /// Creates a new <see cref="DbCommand" /> instance with the supplied commandText parameter
    /// as the <see cref="DbCommand.CommandText">CommandText</see> and the specified
    /// connection as the commands <see cref="DbCommand.Connection">Connection.</see>
    /// </summary>
    /// <param name="commandText">The <see cref="DbCommand.CommandText">CommandText</see> property of the new
    /// <see cref="DbCommand" />.</param>
    /// <param name="connection">An <see cref="DbConnection" /> instance that will be the value
    /// of the new <see cref="DbCommand" />'s <see cref="DbCommand.Connection">Connection</see> property.</param>
    /// <returns></returns>
    public static DbCommand CreateCommand(string commandText, DbConnection connection)
    {
      return dataSource.CreateCommand(dataSource.PrepareCommandText(commandText), connection);
    }

    #endregion

    #region Parameters

    /// <summary>
    /// Creates a new <see cref="DbParameter" /> using the current connection.
    /// </summary>
    /// <param name="parameterName">The name of the parameter to be created.</param>
    /// <param name="value">The value of the parameter.</param>
    /// <returns></returns>
    public static DbParameter CreateParameter(string parameterName, object value)
    {
      return dataSource.CreateParameter(parameterName, value);
    }

    /// <summary>
    /// Creates a new <see cref="DbParameter"/> using the current connection 
    /// and adds it to the specified <see cref="DbCommand"/>
    /// </summary>
    /// <param name="command">The <see cref="DbCommand"/> to add the new parameter to.</param>
    /// <param name="parameterName">The name of the parameter to be created.</param>
    /// <param name="value">The value of the parameter.</param>
    public static void AddParameter(DbCommand command, string parameterName, object value)
    {
      dataSource.AddParameter(command, parameterName, value);
    }

    #endregion

    #region Adapters

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" />.
    /// </summary>
    /// <returns></returns>
    public static DbDataAdapter CreateDataAdapter()
    {
      return dataSource.CreateDataAdapter();
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" />.
    /// </summary>
    /// <param name="selectCommand">The select command. Must not be null.</param>
    /// <returns></returns>
    public static DbDataAdapter CreateDataAdapter(DbCommand selectCommand)
    {
      return dataSource.CreateDataAdapter(selectCommand);
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" /> and, optionally, sets the InsertCommand, 
    /// UpdateCommand and DeleteCommand of the data adapter. The given command instances need not be 
    /// of the same type, as long as all of them are of a derived type of <see cref="DbCommand" />.
    /// </summary>
    /// <param name="selectCommand">The select command. Must not be null.</param>
    /// <param name="generateInsertCommand">Whether to generate insert command or not.</param>
    /// <returns></returns>
    public static DbDataAdapter CreateDataAdapter(DbCommand selectCommand, bool generateInsertCommand)
    {
      return dataSource.CreateDataAdapter(selectCommand, generateInsertCommand);
    }

    /// <summary>
    /// Creates a new <see cref="DbDataAdapter" /> and, optionally, sets the InsertCommand, 
    /// UpdateCommand and DeleteCommand of the data adapter. The given command instances need not be 
    /// of the same type, as long as all of them are of a derived type of <see cref="DbCommand" />.
    /// </summary>
    /// <param name="selectCommand">The select command. Must not be null.</param>
    /// <param name="keyColumns">The key columns.</param>
    /// <returns></returns>
    public static DbDataAdapter CreateDataAdapter(DbCommand selectCommand, string[] keyColumns)
    {
      return dataSource.CreateDataAdapter(selectCommand, keyColumns);
    }

    /// <summary>
    /// Generates the create table command.
    /// </summary>
    /// <param name="dt">The DataTable to create the CreateTable command for.</param>
    /// <returns></returns>
    public static DbCommand GenerateCreateTableCommand(DataTable dt)
    {
      return dataSource.GenerateCreateTableCommand(dt);
    }

    #endregion

    #region Execution

    /// <summary>
    /// Gets the <see cref="DbDataReader">data reader</see> from the specified query.
    /// </summary>
    /// <param name="query">The query of which the data reader should be returned.</param>
    /// <returns>The relevant <see cref="DbDataReader">data reader</see>.</returns>
    public static DbDataReader GetReader(string query)
    {
      // The query string is handed over as is; any PrepareCommandText step is up to
      // DataSource.GetReader.
      return dataSource.GetReader(query);
    }

    /// <summary>
    /// Gets the <see cref="DbDataReader">data reader</see> from the specified <see cref="DbCommand">command</see>.
    /// </summary>
    /// <param name="command">The command of which the data reader should be returned.</param>
    /// <returns>The relevant <see cref="DbDataReader">data reader</see>.</returns>
    public static DbDataReader GetReader(DbCommand command)
    {
      return dataSource.GetReader(command);
    }

    /// <summary>
    /// Executes the supplied query and returns the resulting first row, first column value as a object.
    /// </summary>
    /// <param name="query">The query to execute.</param>
    /// <returns></returns>
    public static object ExecuteScalar(string query)
    {
      return dataSource.ExecuteScalar(query);
    }

    /// <summary>
    /// Executes the supplied command and returns the resulting first row, first column value as a object.
    /// </summary>
    /// <param name="command">The command to execute.</param>
    /// <returns></returns>
    public static object ExecuteScalar(DbCommand command)
    {
      return dataSource.ExecuteScalar(command);
    }

    /// <summary>
    /// Executes the supplied query and returns the number of rows affected by the query.
    /// </summary>
    /// <param name="query">The query to execute.</param>
    /// <returns>The number of rows affected by the query.</returns>
    public static int ExecuteNonQuery(string query)
    {
      // A fresh connection from CreateConnection() carries the current data source's connection
      // string. This method itself neither opens nor disposes that connection.
      return dataSource.ExecuteNonQuery(CreateCommand(query, CreateConnection()));
    }

    /// <summary>
    /// Executes the supplied command and returns the number of rows affected by the command.
    /// </summary>
    /// <param name="command">The command to execute.</param>
    /// <returns>The number of rows affected by the command.</returns>
    public static int ExecuteNonQuery(DbCommand command)
    {
      // The command is run on whatever connection or transaction it already carries.
      return dataSource.ExecuteNonQuery(command);
    }

    /// <summary>
    /// Returns a fille DataTable constructed from the passed selectCommand.
    /// </summary>
    /// <param name="selectCommand">The select command to fill the DataTable.</param>
    /// <returns></returns>
    public static DataTable Fill(string selectCommand)
    {
      // The string is passed straight to the data source; no command is built or prepared here.
      return dataSource.Fill(selectCommand);
    }

    /// <summary>
    /// Returns a fille DataTable constructed from the passed command.
    /// </summary>
    /// <param name="command">The command to fill the DataTable.</param>
    /// <returns></returns>
    public static DataTable Fill(DbCommand command)
    {
      return dataSource.Fill(command);
    }

    /// <summary>
    /// Updates the specified DataTable using the selectCommand as a base to build update,
    /// delete and insert commands.
    /// </summary>
    /// <param name="dt">The DataTable to update.</param>
    /// <param name="transaction"></param>
    public static void Update(DataTable dt, DbTransaction transaction)
    {
      dataSource.Update(dt, transaction);
    }

    /// <summary>
    /// Updates the specified DataTable using the selectCommand as a base to build update,
    /// delete and insert commands.
    /// </summary>
    /// <param name="dt">The DataTable to update.</param>
    public static void Update(DataTable dt)
    {
      dataSource.Update(dt);
    }

    /// <summary>
    /// Updates the specified DataTable using the selectCommand as a base to build update,
    /// delete and insert commands.
    /// </summary>
    /// <param name="dt">The DataTable to update.</param>
    /// <param name="connection">The <see cref="DbConnection"/>.</param>
    public static void Update(DataTable dt, DbConnection connection)
    {
      dataSource.Update(dt, connection);
    }

    #endregion

    #region Extension
    /// <summary>
    /// Tries to open a connection to the current DataSource connection string 
    /// and returns a boolean indicating whether the connection was made.
    /// </summary>
    /// <returns></returns>
    public static bool CheckDBConnection()
    {
      // Returns a result rather than throwing, so it can be used to probe the configured
      // connection string.
      return dataSource.CheckDBConnection();
    }

    /// <summary>
    /// Try to retrieve the tablename from the dataprovider and compare it with the given tablename.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <returns></returns>
    public static bool CheckTableExistance(string tableName)
    {
      return dataSource.CheckTableExistance(tableName);
    }

    /// <summary>
    /// Retrieves the table schema.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <returns></returns>
    public static DataTable GetTableSchema(string tableName)
    {
      return dataSource.GetTableSchema(tableName);
    }

    #endregion
  }
}
