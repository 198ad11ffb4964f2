using System.Windows.Forms;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// Shows the dialog that chooses the format of a measured-data file before it is imported.
    /// </summary>
    public delegate DialogResult ShowMessdatenFormatDlgHandler(string dateiname);
}
