using FOG.Interfaces;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Represents result of performing licensing task
  /// </summary>
  /// <remarks>
  /// Explicit class to use instead of a set of output arguments
  /// </remarks>
  public class TaskResult : ITaskResult
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="isSuccessful">Indicates if task has been finished successfully</param>
    /// <param name="message">Task status message</param>
    public TaskResult(bool isSuccessful, string message)
    {
      // The result cannot change after construction. The message is empty for a plain success.
      IsSuccessful = isSuccessful;
      Message = message;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Indicates if task has been finished successfully
    /// </summary>
    public bool IsSuccessful
    {
      get; private set;
    }

    /// <summary>
    /// Task status message
    /// </summary>
    public string Message
    {
      get; private set;
    }

    #endregion

  }
}
