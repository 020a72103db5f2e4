// Stand-in for the Jet/Access database engine (Microsoft.Jet.OLEDB.4.0 through System.Data.OleDb), which
// Mono lacks: a Drametix.Data.IDataProvider over SQLite (Mono.Data.Sqlite) that opens the database file named
// by the Jet connection string's Data Source and runs the Jet SQL the program sends, translating only what
// SQLite can't take. The program's App.config names it for Microsoft.Jet.OLEDB.4.0 in appSettings.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Drametix.Data;
using Drametix.Data.DataProvider;
using Mono.Data.Sqlite;

namespace Jet
{
    /// <summary>
    /// The Jet engine as an <see cref="IDataProvider"/> over SQLite.
    /// </summary>
    public class JetDataProvider : IDataProvider
    {
        /// <summary>
        /// Jet column types that SQLite's provider does not map to a .NET type or would store as numbers (Memo), and the SQLite types it maps alike.
        /// </summary>
        private static readonly Regex JetTypes = new Regex(@"\b(Short|Byte|Single|Memo|LongBinary)\b(?![^\[]*\])", RegexOptions.IgnoreCase);

        public string GetParameterNamePrefix()
        {
            return "@";
        }

        public string GenerateConnectionString(string providerType, string dataSource, string database, string username, string password, bool integratedSecurity)
        {
            throw new NotSupportedException();
        }

        public DbConnection CreateConnection()
        {
            return new SqliteConnection();
        }

        /// <summary>
        /// Opens the Jet connection string's Data Source as an SQLite database; like Jet, it does not
        /// create a missing file. Backslashes in the path are folder separators.
        /// </summary>
        public DbConnection CreateConnection(string connectionString)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string file = Convert.ToString(jet["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);

            return new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, FailIfMissing = true }.ConnectionString);
        }

        public DbCommand CreateCommand()
        {
            return new SqliteCommand();
        }

        public DbCommand CreateCommand(string CommandText)
        {
            return new SqliteCommand(Translate(CommandText));
        }

        public DbCommand CreateCommand(string CommandText, DbConnection connection)
        {
            return new SqliteCommand(Translate(CommandText), (SqliteConnection)connection);
        }

        public DbCommand CreateCommand(string CommandText, DbTransaction transaction)
        {
            return new SqliteCommand(Translate(CommandText), (SqliteConnection)transaction.Connection, (SqliteTransaction)transaction);
        }

        public DbCommand CreateCommand(string CommandText, CommandType type)
        {
            return new SqliteCommand(Translate(CommandText)) { CommandType = type };
        }

        public DbParameter CreateParameter(string parameterName, object value)
        {
            return new SqliteParameter("@" + parameterName, value);
        }

        public void AddParameter(DbCommand command, string parameterName, object value)
        {
            command.Parameters.Add(CreateParameter(parameterName, value));
        }

        public void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction)
        {
            throw new NotSupportedException();
        }

        public void AddParameter(DbCommand command, string parameterName, object value, ParameterDirection direction, DbType type)
        {
            throw new NotSupportedException();
        }

        public DbDataAdapter CreateDataAdapter()
        {
            return new SqliteDataAdapter();
        }

        public DbDataAdapter CreateDataAdapter(DbCommand selectCommand)
        {
            return new SqliteDataAdapter((SqliteCommand)selectCommand);
        }

        public DbCommandBuilder CreateCommandBuilder()
        {
            return new SqliteCommandBuilder();
        }

        public DbCommandBuilder CreateCommandBuilder(DbDataAdapter adapter)
        {
            return new SqliteCommandBuilder((SqliteDataAdapter)adapter);
        }

        public DbCommand GenerateDeleteCommand(DbCommand insertCommand, string[] keyColumns)
        {
            throw new NotSupportedException();
        }

        public DbCommand GenerateUpdateCommand(DbCommand insertCommand, string[] keyColumns)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The create table statement that the Jet provider sends, translated.
        /// </summary>
        public DbCommand GenerateCreateTableCommand(DataTable dt)
        {
            return CreateCommand(OleDbDataProvider.GetCreateTableCommandText(dt));
        }

        /// <summary>
        /// Translates Jet SQL for SQLite. SQLite takes Jet's bracketed names, '@' parameters and most Jet
        /// column types (Text(n), Memo, Integer, Long, Double, Currency, Bit, DateTime, Guid) as they are;
        /// the other column types are named as SQLite's provider knows them.
        /// </summary>
        private static string Translate(string commandText)
        {
            if (commandText == null || !commandText.TrimStart().StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase))
                return commandText;

            return JetTypes.Replace(commandText, m =>
            {
                switch (m.Value.ToUpperInvariant())
                {
                    case "SHORT": return "SmallInt";
                    case "BYTE": return "TinyInt";
                    case "SINGLE": return "Real";
                    case "MEMO": return "Text";
                    default: return "Blob";
                }
            });
        }
    }
}
