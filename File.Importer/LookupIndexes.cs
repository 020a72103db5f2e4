/*
 * Static lookup tables mapping string keys to integer table, row and header positions.
 */
using System.Collections.Generic;

internal class LookupIndexes
{
    internal static Dictionary<string, int> TableColumnIndexes;
    internal static Dictionary<string, int> RowIndexes;
    internal static Dictionary<string, int> HeaderIndexes;
}
