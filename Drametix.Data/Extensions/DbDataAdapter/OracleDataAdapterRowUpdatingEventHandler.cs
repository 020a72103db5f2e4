using System.Data.Common;
using System.Data.OracleClient;

namespace Drametix.Data.Extensions.DbDataAdapter
{
    /// <summary>
    /// Represents the method that will handle the RowUpdating event for a DbDataAdapter.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A RowUpdatingEventArgs that contains the event data.</param>
    public delegate void RowUpdatingEventHandler(object sender, RowUpdatingEventArgs e);
}
