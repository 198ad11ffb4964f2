using FOG.Interfaces;
using FOG.License.Properties;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Feasible licensing task
  /// </summary>
  public abstract class LicensingTask : ILicensingTask
  {
    #region Fields

    /// <summary>
    /// License checker associated with the task
    /// </summary>
    protected IIndividualLicenseChecker m_licenseChecker;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="licenseChecker">License checker to associate task with</param>
    protected LicensingTask(IIndividualLicenseChecker licenseChecker)
    {
      // The checker is not null-checked. A null checker only fails once the task is performed.
      m_licenseChecker = licenseChecker;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Indicates whether licensing dialog must be kept visible after the task has been performed.
    /// </summary>
    public bool KeepsDialogOpened
    {
      // False unless a subclass sets it. Serial activation and the licence viewer set it to true.
      get;
      protected set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Checks validity of the task's internal state
    /// </summary>
    public virtual void Validate()
    {
    }

    /// <summary>
    /// Performs task
    /// </summary>
    /// <returns>Result of performing the task</returns>
    public abstract ITaskResult Perform();

    /// <summary>
    /// Assigns a successful result with default message associated with the task
    /// </summary>
    /// <returns>Describes a successful result of task</returns>
    protected ITaskResult SucceededResult()
    {
      // The default success message is an empty string.
      return SucceededResult(string.Empty);
    }

    /// <summary>
    /// Assigns a successful result with given message
    /// </summary>
    /// <param name="message">Task status message</param>
    /// <returns>Describes a successful result of task</returns>
    protected ITaskResult SucceededResult(string message)
    {
      return new TaskResult(true, message);
    }

    /// <summary>
    /// Assigns a failed result with given message
    /// </summary>
    /// <param name="message">Task status message</param>
    /// <returns>Describes a failure result of task</returns>
    protected ITaskResult FailedResult(string message)
    {
      return new TaskResult(false, message);
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Provides access to subclasses
    /// </summary>
    protected IIndividualLicenseChecker CurrentIndividualLicenseChecker
    {
      // The same instance as m_licenseChecker.
      get { return m_licenseChecker; }
    }

    #endregion




  }

}
