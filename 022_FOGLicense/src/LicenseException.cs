using System;

namespace FOG.License
{
  /// <summary>
  /// Describes a failure that occurred during licensing operations.
  /// </summary>
  public class LicenseException : Exception
  {
    #region Constructors & Destructor

    /// <summary>
    /// Creates a new instance of the LicenseException class.
    /// </summary>
    /// <param name="message">Exception message</param>
    /// <param name="innerException">Inner exception</param>
    public LicenseException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    /// <summary>
    /// Creates a new instance of the LicenseException class.
    /// </summary>
    /// <param name="message">Exception message</param>
    public LicenseException(string message)
      : base(message)
    {
    }

    #endregion
  }
}
