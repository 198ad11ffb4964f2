/*
 * Sealed, serializable exception that carries only a message.
 */
using System;

namespace FOG.Project.DataTransfer
{
	[Serializable]
	public sealed class FogImportFromWorkspaceException : Exception
	{
		public FogImportFromWorkspaceException(string message)
			: base(message)
		{
		}
	}
}
