using System.Drawing;
using System.Windows.Forms;

namespace Evdania.HEManagerInterface
{
    /// <summary>The main window of a viewer host: its icon and the form itself.</summary>
    public interface IFrmMain
    {
        Icon Icon { get; set; }

        Form GetForm();
    }
}
