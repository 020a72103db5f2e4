using System.Data.Common;
using System.Data.OracleClient;

namespace Drametix.Data.Extensions.DbDataAdapter
{
    /// <summary>
    /// Represents the method that will handle the RowUpdated event for a DbDataAdapter.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A RowUpdatedEventArgs that contains the event data.</param>
    public delegate void RowUpdatedEventHandler(object sender, RowUpdatedEventArgs e);
}
