/*
 * Exposes the internal missing-manhole constructor through a public class by forwarding the
 * project, manhole constructor and parameters to a wrapped instance and running its creation.
 */
using System.Linq;
using FOG.Interfaces;
using FOG.Project.Network.Construction;

namespace FOG.Project.Network.MissingManholes
{
	public class FogMissingManholesConstructorForTest
	{
		public FogMissingManholesConstructorForTest()
		{
			MissingManholesConstructor = new FogMissingManholesConstructor();
		}

		public ICalveNia CurrentProject
		{
			get { return MissingManholesConstructor.CurrentProject; }
			set { MissingManholesConstructor.CurrentProject = value; }
		}

		public FogManholeConstructor ManholeConstructor
		{
			get { return MissingManholesConstructor.ManholeConstructor; }
			set { MissingManholesConstructor.ManholeConstructor = value; }
		}

		public CreateMissingManholeParameters Parameters
		{
			get { return MissingManholesConstructor.Parameters; }
			set { MissingManholesConstructor.Parameters = value; }
		}

		private FogMissingManholesConstructor MissingManholesConstructor { get; set; }

		public void CreateMissingManholes()
		{
			MissingManholesConstructor.CreateMissingManholes();
		}

		/// <summary>
		/// Runs the whole creation and edit itself rather than reading an earlier result, then
		/// reports whether any pipe in that result lacks exact snapping to its manholes.
		/// </summary>
		public bool IsAdditionalSnappingRequiredAfterMissingManholesCreation()
		{
			MissingManholesNetworkRepairing repairing = MissingManholesConstructor.CreateMissingManholes();
			return repairing.PipesMissingManholesByOid.Values.Any(pipe => !pipe.IsExactManholeSnapping);
		}
	}
}
