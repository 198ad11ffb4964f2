using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using FOG.Common;

namespace FOG.Project.Network.MissingManholes
{
	/// <summary>
	/// Gives the pipe ends meeting at one point a common manhole: the nearest manhole already
	/// there (existing or suggested by an earlier joint), else a new one at the point.
	/// </summary>
	internal class JointSolver
	{
		public JointSolver()
		{
			ManholesNearby = new List<MissingManhole>();
			PipesNearby = new List<PipeEndWithMissingManhole>();
		}

		public IList<MissingManhole> ManholesNearby { get; set; }
		public IList<PipeEndWithMissingManhole> PipesNearby { get; set; }
		public IPoint StartPoint { get; set; }
		public double ManholeTolerance { get; set; }

		/// <summary>
		/// Assigns the manhole to every pipe end at the joint that has no manhole and returns the
		/// manholes to record: the new one, or the existing one reused.
		/// </summary>
		public IList<MissingManhole> SolveJoint()
		{
			var result = new List<MissingManhole>();
			var endsWithoutManhole = PipesNearby.Where(IsEndMissingManhole).ToList();
			if (endsWithoutManhole.Count == 0)
			{
				return result;
			}

			MissingManhole manhole = ManholesNearby
				.OrderBy(candidate => GeometryUtils.GetDistanceBetweenTwoPoints(candidate.Location, StartPoint))
				.FirstOrDefault();

			if (manhole == null)
			{
				string nameHint = endsWithoutManhole
					.Select(end => end.GetNameHintForNewEndManhole())
					.FirstOrDefault(name => !string.IsNullOrEmpty(name));
				manhole = new MissingManhole(nameHint, StartPoint, ManholeTolerance);

				var levels = endsWithoutManhole
					.Select(end => end.GetLevelForEndManhole())
					.Where(level => level.HasValue)
					.ToList();
				if (levels.Count > 0)
				{
					manhole.SuggestedBottomLevel = levels.Min();
				}
				result.Add(manhole);
			}
			else if (manhole.IsExisting)
			{
				result.Add(manhole);
			}

			foreach (var pipeEnd in endsWithoutManhole)
			{
				pipeEnd.SetEndManhole(manhole);
			}

			return result;
		}

		private static bool IsEndMissingManhole(PipeEndWithMissingManhole pipeEnd)
		{
			return pipeEnd.IsLogicalFromNodeEnd
				? pipeEnd.Pipe.IsMissingFromManhole && pipeEnd.Pipe.MissingFromManhole == null
				: pipeEnd.Pipe.IsMissingToManhole && pipeEnd.Pipe.MissingToManhole == null;
		}
	}
}
