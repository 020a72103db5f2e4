/*
 * Output formats an importer can export to; each Description gives a display name.
 */
using System.ComponentModel;

namespace File.Importer
{
    public enum ExportType
    {
        [Description("Microsoft Excel")]
        Excel = 1,
        [Description("Microsoft Access")]
        Access = 2,
        [Description("GeODin")]
        GeODin = 3,
        [Description("AGS 4.0")]
        AGS4 = 4
    }
}
