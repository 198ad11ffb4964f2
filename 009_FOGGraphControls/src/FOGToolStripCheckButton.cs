using System.Windows.Forms;

namespace FOG.GraphControls
{
    /// <summary>
    /// Tool button of the profile toolbar; checking it chooses its tool.
    /// </summary>
    public class FOGToolStripCheckButton : ToolStripButton
    {
    }
}
