using System.Data.Common;
using System.Data;
using System;

namespace Drametix.Data
{
    /// <summary>
    /// Contains a factory to create ADO.NET provider components.
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Builds a connection string for the given provider type. When integratedSecurity is true
        /// the username and password may not be used, depending on the implementation; the caller
        /// still passes all six arguments.
        /// </summary>
        string GenerateConnectionString(string providerType, string dataSource, string database, string username, string password, bool integratedSecurity);
        /// <summary>
        /// Creates a strongly typed DbConnection without connection string.
        /// </summary>
        /// <returns>DbConnection</returns>
        DbConnection CreateConnection();
        /// <summary>
        /// Creates a strongly typed DbConnection.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>DbConnection</returns>
        DbConnection CreateConnection(string connectionString);

        /// <summary>
        /// Creates a strongly typed DbCommand without connection string.
        /// </summary>
        /// <returns>DbCommand</returns>
        DbCommand CreateCommand();
        /// <summary>
        /// Creates a strongly typed DbCommand.
        /// </summary>
        /// <param name="CommandText">The command string.</param>
        /// <returns>DbCommand</returns>
        DbCommand CreateCommand(string CommandText);
        /// <summary>
        /// Creates a strongly typed DbCommand.
        /// </summary>
        /// <param name="CommandText">The command string.</param>
        /// <param name="connection">Database connection object.</param>
        /// <returns>DbCommand</returns>
        DbCommand CreateCommand(string CommandText, DbConnection connection);
        /// <summary>
        /// Creates a strongly typed DbCommand.
        /// </summary>
        /// <param name="CommandText">The command string.</param>
        /// <param name="transaction">Database transaction to join.</param>        
        /// <returns>DbCommand</returns>
        DbCommand CreateCommand(string CommandText, DbTransaction transaction);
        /// <summary>
        /// Creates a strongly typed DbCommand.
        /// </summary>
        /// <param name="CommandText">The command string.</param>
        /// <param name="type">The command type.</param>
        /// <returns>DbCommand</returns>
        DbCommand CreateCommand(string CommandText, CommandType type);

        /// <summary>
        /// Gets the data provider's database-specific parameter name prefix.
        /// </summary>
        /// <returns>String</returns>
        string GetParameterNamePrefix();

        /// <summary>
        /// Creates a strongly typed DbParameter given the data provider's database-specific details.
        /// </summary>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <returns>DbParameter</returns>
        DbParameter CreateParameter(string parameterName, object value);

        /// <summary>
        /// Create and add a strongly typed DbParameter given the data provider's database-specific details.
        /// </summary>
        /// <param name="command">The command that will have the parameter added to it.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        void AddParameter(DbCommand command, string parameterName, object value);

        /// <summary>
        /// Create and add a strongly typed DbParameter given the data provider's database-specific details.
        /// </summary>
        /// <param name="command">The command that will have the parameter added to it.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <param name="direction">The parameter direction.</param>
        void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction);

        /// <summary>
        /// Create and add a strongly typed DbParameter given the data provider's database-specific details.
        /// </summary>
        /// <param name="command">The command that will have the parameter added to it.</param>
        /// <param name="parameterName">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <param name="direction">The parameter direction.</param>
        /// <param name="type">The parameter type.</param>
        void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction, DbType type);

        /// <summary>
        /// Allows for programmatic CRUD access to a data source.
        /// </summary>
        /// <returns>DbDataAdapter</returns>
        DbDataAdapter  CreateDataAdapter();

        /// <summary>
        /// Allows for programmatic CRUD access to a data source.
        /// </summary>
        /// <param name="selectCommand">Is a DbCommand Select object.</param>
        /// <returns>DbDataAdapter</returns>
        DbDataAdapter CreateDataAdapter(DbCommand selectCommand);

        /// <summary>
        /// Allows for programmatic CRUD access to a data source.
        /// </summary>
        /// <returns>DbCommandBuilder</returns>
        DbCommandBuilder CreateCommandBuilder();

        /// <summary>
        /// Allows for programmatic CRUD access to a data source.
        /// </summary>
        /// <param name="adapter">Is a DbDataAdapter.</param>
        /// <returns>DbCommandBuilder</returns>
        DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter);

        /// <summary>
        /// Derives a delete command from an existing insert command rather than from table
        /// metadata, so the insert's parameters are the source of the columns; keyColumns names
        /// which of them form the WHERE match. The behaviour with an empty or null key array is
        /// left to each implementation.
        /// </summary>
        DbCommand GenerateDeleteCommand(DbCommand insertCommand, string[] keyColumns);
        /// <summary>
        /// Like the delete variant, this builds from an insert command; keyColumns select the
        /// columns used to locate the row, and the remaining insert columns are the ones to set.
        /// </summary>
        DbCommand GenerateUpdateCommand(DbCommand insertCommand, string[] keyColumns);
        /// <summary>
        /// Builds the create-table statement from the columns of the given DataTable, so the
        /// table's schema, not its rows, decides the result.
        /// </summary>
        DbCommand GenerateCreateTableCommand(DataTable dt);
    }
}
