/*
 * Exception type with the four usual constructors, including the protected one that rebuilds
 * instances during runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FOG.Project.Objects.Row
{
    [Serializable]
	public class NotUniqueIdException : Exception
	{
		public NotUniqueIdException()
			: base()
		{
		}

		public NotUniqueIdException(string message)
			: base(message)
		{
		}

		public NotUniqueIdException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected NotUniqueIdException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}	
}
