using System;

namespace FOG.Project
{
	/// <summary>
	/// Base class for all table exceptions
	/// </summary>
	public class FogApplyRowsException : Exception
	{
		/// <summary>
		/// Wraps the underlying failure so callers can catch one type.
		/// </summary>
		public FogApplyRowsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
