using System.Data;
using System.Data.Common;

namespace Drametix.Data.Extensions.IDbDataAdapter
{
    /// <summary>
    /// Represents the method that will handle the RowUpdating event for a DbDataAdapter.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A RowUpdatingEventArgs that contains the event data.</param>
    public delegate void RowUpdatingEventHandler(object sender, RowUpdatingEventArgs e);
}
