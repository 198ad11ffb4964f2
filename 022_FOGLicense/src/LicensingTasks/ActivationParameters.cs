using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Defines global data to use for the activation.
  /// </summary>
  public class ActivationParameters : IActivationParameters
  {
    #region Properties

    /// <summary>
    /// Name of the user.
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// Email of the user.
    /// </summary>
    public string UserEmail { get; set; }

    /// <summary>
    /// Serial number key to use.
    /// </summary>
    public string SerialNumber
    {
      // A plain data holder with no checks of its own. ActivateWithSerialTask.Validate checks the
      // name, e-mail and serial.
      get;
      set;
    }

    /// <summary>
    /// Determines whether email has to be displayed in preview instead of actual sending.
    /// </summary>
    public bool OpenInPreview
    {
      // Defaults to false.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets parent window to use for license dialog display with "cascading" style enabled. 
    /// </summary>
    public IWin32Window ParentWindow
    {
      // Defaults to null.
      set;
      get;
    }

    #endregion
  }
}
