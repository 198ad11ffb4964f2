using System;
using FOG.Common.Controls;

namespace FOG.Common.Utilities.Quick {
	/// <summary>
	/// Thrown when a geometry check finds invalid geometries; FeatureClassName carries the
	/// geodatabase name for callers that need to locate the data.
	/// </summary>
	public class FeatureClassGeometryIsInvalidException : FogValidationException {
		public FeatureClassGeometryIsInvalidException(string message) : base(message) { }

		public FeatureClassGeometryIsInvalidException(string format, params object[] parameters) : base(format, parameters) { }

		public FeatureClassGeometryIsInvalidException(string message, Exception innerEx) : base(message, innerEx) { }

		/// <summary>
		/// Geodatabase name of feature class that failed validation. This name is not same as PublicName provided to QuickIntersectionFeatureClass
		/// </summary>
		public string FeatureClassName {
			get;
			set;
		}
	}
}
