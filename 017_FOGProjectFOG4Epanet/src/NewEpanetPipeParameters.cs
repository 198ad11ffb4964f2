/*
 * Holds the catchment ID, inner diameter and roughness coefficient for a new pipe. Both numbers
 * start as NaN, marking them as not given.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	public class NewEpanetPipeParameters : NewPipeParameters, INewEpanetPipeParameters, INewPipeParameters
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

		public NewEpanetPipeParameters()
		{
			this.InnerDiameter = double.NaN;
			this.RoughnessCoefficient = double.NaN;
		}
	}
}
