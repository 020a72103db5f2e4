using System.ComponentModel;

namespace File.Importer
{
    /// <summary>
    /// The soil classification standards under which layer descriptions are exported; the description of
    /// each value is the GeODin object type that the locations and their layers are stored under.
    /// </summary>
    public enum LayerStandard
    {
        [Description("AGS_BS5930")]
        BS5930 = 1,
        [Description("AGS_EN14688")]
        EN14688 = 2,
        [Description("AGS_ASTM")]
        ASTM = 3
    }
}
