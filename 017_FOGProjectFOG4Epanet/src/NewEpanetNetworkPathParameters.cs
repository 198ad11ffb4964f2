/*
 * Extends the new network path parameters with a catchment ID, an inner diameter and a roughness
 * coefficient. When the base asks for pipe or manhole parameters, these values are copied into new
 * instances. Manholes get no roughness.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network;
using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet
{
	internal class NewEpanetNetworkPathParameters : NewNetworkPathParameters, INewEpanetNetworkPathParameters, INewNetworkPathParameters
	{
		public string CatchmentId
		{
			get;
			set;
		}

		public double InnerDiameter
		{
			get;
			set;
		}

		public double RoughnessCoefficient
		{
			get;
			set;
		}

		public NewEpanetNetworkPathParameters()
		{
			// NaN marks the diameter and the roughness coefficient as not given.
			this.InnerDiameter = double.NaN;
			this.RoughnessCoefficient = double.NaN;
		}

		protected override INewPipeParameters InstantiatePipeParameters()
		{
			NewEpanetPipeParameters pipeParameters = new NewEpanetPipeParameters()
			{
				InnerDiameter = this.InnerDiameter,
				RoughnessCoefficient = this.RoughnessCoefficient,
				CatchmentId = this.CatchmentId
			};
			return pipeParameters;
		}

		protected override INewManholeParameters InstantiateManholeParameters()
		{
			// Only the diameter and catchment carry over; the manhole parameters have no roughness
			// field.
			NewEpanetManholeParameters manholeParameters = new NewEpanetManholeParameters()
			{
				InnerDiameter = this.InnerDiameter,
				CatchmentId = this.CatchmentId
			};
			return manholeParameters;
		}

		/// <summary>
		/// After a manhole prototype is assigned, its elevation becomes both the start and the end
		/// level. This happens only when the status is known and the elevation is present. For
		/// example, with an elevation of 12.5, a status of Unknown or none leaves the levels as
		/// they were, while a known status sets both levels to 12.5.
		/// </summary>
		protected override void OnManholePrototypeAssigned()
		{
			double? rowValue;
			fogMeasurementTypes? nullableRowValue;
			base.OnManholePrototypeAssigned();
			if (base.ManholePrototype == null)
			{
				return;
			}
			nullableRowValue = base.ManholePrototype.GetNullableRowValue<fogMeasurementTypes>(EpanetStructureConstants.Manholes.ELEVATION_STATUS);
			fogMeasurementTypes? nullable = nullableRowValue;
			// A missing status counts as Unknown.
			fogMeasurementTypes valueOrDefault = nullable.HasValue ? nullable.GetValueOrDefault() : fogMeasurementTypes.Unknown;
			rowValue = base.ManholePrototype.GetNullableRowValue<double>(EpanetStructureConstants.Manholes.ELEVATION);
			if ((valueOrDefault == fogMeasurementTypes.Unknown ? true : !rowValue.HasValue))
			{
				return;
			}
			base.StartLevel = rowValue.Value;
			base.EndLevel = rowValue.Value;
		}
	}
}
