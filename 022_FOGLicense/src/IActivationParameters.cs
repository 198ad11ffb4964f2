/*
 * Describes the user, email, serial number, preview choice and owner window for one activation
 * request.
 */
using System.Windows.Forms;

namespace FOG.License
{
    public interface IActivationParameters
    {
        string UserName { get; set; }
        string UserEmail { get; set; }
        string SerialNumber { get; set; }
        bool OpenInPreview { get; set; }
        IWin32Window ParentWindow { get; set; }

    }
}
