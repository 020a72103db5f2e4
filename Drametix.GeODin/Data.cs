namespace Drametix.GeODin
{
    using Drametix.Data;

    /// <summary>
    /// Process-wide holder of the single data source used by all GeODin helpers and objects;
    /// CreateDataSource must run before any database call.
    /// </summary>
    public static class Data
    {
            #region members
            //declare the datasource connectionstring
            static private string connectionString;
            //declare the database datasource
            static private DataSource dataSource;

            #endregion

            #region properties

            /// <summary>
            /// Gets the connection string.
            /// </summary>
            /// <value>The connection string.</value>
            static public string ConnectionString
            {
                // Set only by CreateDataSource; assigning DataSource directly leaves this value
                // unchanged.
                get { return connectionString; }
            }

            /// <summary>
            /// Gets or sets the dataabsse schema.
            /// </summary>
            /// <value>The datbase schema.</value>
            static public string DatabaseSchema
            {
                // Reads and writes through the current data source, so it fails when none has been
                // created.
                get { return dataSource.Schema; }
                set { dataSource.Schema = value; }
            }

            /// <summary>
            /// Gets or sets the data source.
            /// </summary>
            /// <value>The data source.</value>
            static public DataSource DataSource
            {
                get { return dataSource; }
                set { dataSource = value; }
            }

            #endregion

            #region methods

            /// <summary>
            /// Creates the data source.
            /// </summary>
            /// <param name="connectionString">The connection string.</param>
            static public void CreateDataSource(string connectionString)
            {
                Data.connectionString = connectionString;
                // Same as calling the overload below with setProvider true.
                Data.DataSource = new DataSource(connectionString, true);
            }

            /// <summary>
            /// Creates the data source.
            /// </summary>
            /// <param name="connectionString">The connection string.</param>
            /// <param name="setProvider">if set to <c>true</c> the database provider has to be set.</param>
            static public void CreateDataSource(string connectionString, bool setProvider)
            {
                Data.connectionString = connectionString;
                Data.DataSource = new DataSource(connectionString, setProvider);
            }

            #endregion
    }
}
