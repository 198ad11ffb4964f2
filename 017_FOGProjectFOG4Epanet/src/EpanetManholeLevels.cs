/*
 * Extends manhole levels with a nullable elevation and its measurement status. IsElevationDefined
 * accepts an elevation only when it is present, is not NaN and has a status other than Unknown.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	internal class EpanetManholeLevels : ManholeLevels, IEpanetManholeLevels, IManholeLevels
	{
		public double? Elevation
		{
			get;
			set;
		}

		public fogMeasurementTypes ElevationStatus
		{
			get;
			set;
		}

		public bool IsElevationDefined()
		{
			if ((!this.IsElevationDefinedIgnoreStatus() ? true : this.ElevationStatus == fogMeasurementTypes.Unknown))
			{
				return false;
			}
			return true;
		}

		public bool IsElevationDefinedIgnoreStatus()
		{
			double? elevation = this.Elevation;
			if (!elevation.HasValue)
			{
				return false;
			}
			return !double.IsNaN(elevation.Value);
		}
	}
}
