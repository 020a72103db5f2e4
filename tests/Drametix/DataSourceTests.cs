/*
 * Checks that DataSource picks its provider from the connection string and rejects other OLE DB
 * providers. Jet gives JetDataProvider, ACE gives OleDbDataProvider, and a string without a
 * Provider key gives Oracle. It also checks that PrepareCommandText replaces the # table marker
 * with the schema prefix.
 */
using System;
using Drametix.Data;
using Drametix.Data.DataProvider;
using Xunit;

namespace Tests.Drametix
{
    public class DataSourceTests
    {
        [Fact]
        public void ProviderComesFromTheConfigurationThenFromTheConnectionStringsProvider()
        {
            Assert.IsType<Jet.JetDataProvider>(new DataSource("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=a.mdb", true).Provider);
            Assert.IsType<OleDbDataProvider>(new DataSource("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.accdb", true).Provider);
            Assert.IsType<OracleClientDataProvider>(new DataSource("Data Source=ORCL;User Id=geodin;Password=x;", true).Provider);
            Assert.Throws<NotSupportedException>(() => new DataSource("Provider=SQLOLEDB;Data Source=x", true));
        }

        [Fact]
        public void TablePrefixBecomesTheSchema()
        {
            var dataSource = new DataSource("Data Source=ORCL", false);
            // With no schema set, the # marker is simply dropped. Once Schema is set, each marked
            // name becomes GEODIN.NAME and the alias A is left as it is.
            Assert.Equal("SELECT * FROM LOCPRMGR", dataSource.PrepareCommandText("SELECT * FROM #LOCPRMGR"));
            dataSource.Schema = "GEODIN";
            Assert.Equal("SELECT A.X FROM GEODIN.LOCPRMGR A, GEODIN.GEODIN_SYS_LOCTYPES", dataSource.PrepareCommandText("SELECT A.X FROM #LOCPRMGR A, #GEODIN_SYS_LOCTYPES"));
        }
    }
}
