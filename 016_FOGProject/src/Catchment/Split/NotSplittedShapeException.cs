using System;
using System.Runtime.Serialization;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// Exception expected while shape is trying to be created, but since bug in 
    /// ESRI ArcGIS catalog typically new shapes are not added correctly. It's
    /// convenient there have separated exception for such issues, so only particular
    /// flush is done and exception is catched at the level where particular shape was reached.
    /// </summary>
	[Serializable]
    public class NotSplittedShapeException : Exception
    {
        public NotSplittedShapeException()
        {
        }

        public NotSplittedShapeException(string message)
            : base(message)
        {
        }

        public NotSplittedShapeException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor, required for exceptions marked Serializable.
        /// </summary>
        protected NotSplittedShapeException(
			SerializationInfo info,
			StreamingContext context)
            : base(info, context)
        {
        }
    }
}
