/*
 * Adds a catchment ID and an inner diameter to new manhole parameters; the diameter starts as NaN
 * until it is set.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	public class NewEpanetManholeParameters : NewManholeParameters, INewEpanetManholeParameters, INewManholeParameters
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

		public NewEpanetManholeParameters()
		{
			this.InnerDiameter = double.NaN;
		}
	}
}
