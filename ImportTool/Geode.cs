namespace ImportTool
{
    /// <summary>
    /// The main window under the name that the ApplicationForm=Geode setting starts.
    /// </summary>
    public class Geode : Form
    {
    }
}
