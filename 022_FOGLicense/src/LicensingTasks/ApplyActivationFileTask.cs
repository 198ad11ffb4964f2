using System;
using System.IO;
using System.Text;
using FOG.Interfaces;
using FOG.License.Properties;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Performs applying activation file
  /// </summary>
  public class ApplyActivationFileTask : LicensingTask, IApplyActivationFileTask
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="licenseChecker">License checker to perform task with</param>
    public ApplyActivationFileTask(IIndividualLicenseChecker licenseChecker)
      : base(licenseChecker)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets activation file path
    /// </summary>
    public string ActivationFilePath
    {
      get;
      set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Checks validity of the task's internal state
    /// </summary>
    /// <exception cref="LicenseException">Task internal state is invalid</exception>
    public override void Validate()
    {
      // Perform opens the file without checking it. Validate must therefore pass first, or a
      // missing file makes StreamReader throw.
      if (string.IsNullOrEmpty(ActivationFilePath))
      {
        throw new LicenseException(Resources.ACTIVATION_FILE_MUST_BE_SPECIFIED);
      }

      if (!File.Exists(ActivationFilePath))
      {
        throw new LicenseException(Resources.ACTIVATION_FILE_MUST_EXIST);
      }
    }

    /// <summary>
    /// Performs task
    /// </summary>
    /// <returns>Result of performing the task</returns>
    public override ITaskResult Perform()
    {
      string keyApplyErrors = string.Empty;
      // The file is read as ASCII, so non-ASCII bytes are decoded as '?'.
      using (StreamReader sr = new StreamReader(ActivationFilePath, Encoding.ASCII))
      {
        while (!sr.EndOfStream)
        {
          // ReadLine cannot return null while EndOfStream is false.
          string key = sr.ReadLine().Trim();
          try
          {
            // Blank lines and lines starting with ';' are skipped. Trimming comes first, so "  ;x"
            // is skipped too.
            if (!string.IsNullOrEmpty(key) && !key.StartsWith(";"))
            {
              CurrentIndividualLicenseChecker.ApplyKey(key);
            }
          }
          catch (LicenseException e)
          {
            // One bad key does not stop the rest. Error messages are collected one per line.
            keyApplyErrors += e.Message + Environment.NewLine;
          }
        }
      }
      // Succeeds only when no key failed, so a file with nothing but comments counts as success.
      if (String.IsNullOrEmpty(keyApplyErrors))
      {
        return SucceededResult(Resources.CODES_HAVE_BEEN_APPLIED);
      }
      else
      {
        return FailedResult(Resources.NOT_ALL_CODES_HAVE_BEEN_APPLIED + Environment.NewLine + keyApplyErrors);
      }
    }

    /// <summary>
    /// Gets message to show to the user when task is performmed
    /// </summary>
    public string PerformMessage
    {
      get;
      set;
    }
    #endregion
  }
}
