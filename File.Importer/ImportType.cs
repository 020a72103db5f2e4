/*
 * Input formats, each with a display name in its Description.
 */
using System.ComponentModel;

namespace File.Importer
{
    public enum ImportType
    {
        [Description("GEODE")]
        GEODE = 1,
        [Description("AGS 3.1")]
        AGS3 = 2,
        [Description("AGS 4.0")]
        AGS4 = 3
    }
}
