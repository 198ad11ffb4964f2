using System;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Represents an action of showing license viewer.
  /// </summary>
  public class ShowLicensesTask : LicensingTask
  {

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="licenseChecker">License checker associated with task</param>
    public ShowLicensesTask(IIndividualLicenseChecker licenseChecker)
      : base(licenseChecker)
    {
      // The licensing dialog stays visible after the viewer closes.
      KeepsDialogOpened = true;
    }

    #endregion

    #region Public

    /// <summary>
    /// Window to use to open the dialog cascadely.
    /// </summary>
    public IWin32Window ParentWindow
    {
      // May be left null.
      set;
      get;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Shows the viewer.
    /// </summary>
    /// <returns>Result of the action.</returns>
    public override ITaskResult Perform()
    {
      try
      {
        m_licenseChecker.ShowLicenseViewer(ParentWindow);
        return SucceededResult();
      }
      catch (Exception e)
      {
        // Unlike the other tasks, this one catches every exception, so a viewer failure never
        // escapes Perform.
        return FailedResult(@"Can't view licenses:" + e.Message);
      }
    }
    #endregion
  }
}
