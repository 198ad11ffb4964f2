using System.Linq;
using System.Windows.Forms;

namespace FOG.Project.DataTransfer.Wizard
{
    /// <summary>
    /// The child of a control at a position among the children it was built with, as
    /// Control.ControlCollection's indexer gives it on .NET. Mono's ErrorProvider adds a window of
    /// its own to the parent of each control it is asked about (ErrorProvider.ErrorWindow) and
    /// moves it beside that control, so the wizard rows read their check box, combo box and button
    /// here.
    /// </summary>
    public static class ChildControls
    {
        public static Control Child(this Control.ControlCollection controls, int index)
        {
            return controls.Cast<Control>().Where(control => control.GetType().DeclaringType != typeof(ErrorProvider)).ElementAt(index);
        }
    }
}
