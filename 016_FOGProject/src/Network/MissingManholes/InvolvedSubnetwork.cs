/*
 * Suggests where new manholes belong, given pipes, existing manholes and a tolerance. Initialize
 * must run after ManholeTolerance, ExistingManholes and PipesRepository are set, because it passes
 * the tolerance to the new-manhole repository and the JointSolver and hands the existing manholes
 * to the pipe repository. SuggestMissingManholesLocations visits every pipe. For each open logical
 * end it gathers nearby manholes and pipe ends, lets the solver compute manholes, and stores them
 * so later joints can find them. The result holds all new manholes and every pipe the repository
 * reports as repaired.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using System.Linq;

namespace FOG.Project.Network.MissingManholes
{
	internal class InvolvedSubnetwork
	{
		public InvolvedSubnetwork()
		{
			NewManholes = new MissingManholesRepository();
			Solver = new JointSolver();
		}

		public ISpatialReference ComputationSpatialReference { get; set; }
		public double ManholeTolerance { get; set; }
		public ExistingManholesRepository ExistingManholes { get; set; }
		public MissingManholesRepository NewManholes { get; set; }
		public PipeRepository PipesRepository { get; set; }
		private JointSolver Solver { get; set; }

		public void Initialize()
		{
			NewManholes.ManholeTolerance = ManholeTolerance;
			Solver.ManholeTolerance = ManholeTolerance;
			PipesRepository.ExistingManholes = ExistingManholes;
		}

		public MissingManholesNetworkRepairing SuggestMissingManholesLocations()
		{
			var repairing = new MissingManholesNetworkRepairing();
			using (var pipesCursor = PipesRepository.GetAllPipes())
				foreach (IFeature featPipe in pipesCursor.Features)
				{
					PipeWithMissingManholes pipeToRepair = PipesRepository.FeatureAsPipeToRepair(featPipe);
					if (pipeToRepair != null && pipeToRepair.HasMissingManholes)
					{
						// An end that already has a missing manhole assigned is not solved again.
						if (pipeToRepair.IsMissingFromManhole && pipeToRepair.MissingFromManhole == null)
						{
							InializeJointSolvingAroundPoint(pipeToRepair.LogicalFromPoint);
							SolveAndAddNewManholes();
						}
						if (pipeToRepair.IsMissingToManhole && pipeToRepair.MissingToManhole == null)
						{
							InializeJointSolvingAroundPoint(pipeToRepair.LogicalToPoint);
							SolveAndAddNewManholes();
						}
					}
				}

			foreach (MissingManhole newManhole in NewManholes.MissingManholes)
			{
				repairing.MissingManholes.Add(newManhole);
			}

			foreach (PipeWithMissingManholes damagedPipe in PipesRepository.GetPipesWithRepairedManholes())
			{
				// Snapping is checked on each repaired pipe before it enters the result, whose
				// dictionary rejects a second pipe with the same OID.
				damagedPipe.ValidateSnapping(damagedPipe.LineForCalculations);
				repairing.AddDamagedPipe(damagedPipe);
			}

			return repairing;
		}

		private void SolveAndAddNewManholes()
		{
			System.Collections.Generic.IList<MissingManhole> newManholesInEndPipesOfPipe = Solver.SolveJoint();
			foreach (MissingManhole newmanhole in newManholesInEndPipesOfPipe)
			{
				NewManholes.Add(newmanhole);
			}
		}

		private void InializeJointSolvingAroundPoint(IPoint point)
		{
			point = GeometryUtils.CreateCopy(point);
			// A manhole with no ID serves only as a search probe; its envelope is the point
			// buffered by the tolerance.
			var missingManhole = new MissingManhole(null, point, ManholeTolerance);
			// Union drops entries returned by both searches, so the solver sees each candidate
			// once.
			Solver.ManholesNearby =
				ExistingManholes.FindAllExistingManholesNearby(missingManhole)
					.Union(NewManholes.FindAllNewManholesNearby(missingManhole)).ToList();
			Solver.PipesNearby = CollectInvolvedPipeEnds(point);
			Solver.StartPoint = point;
		}

		private List<PipeEndWithMissingManhole> CollectInvolvedPipeEnds(IPoint point)
		{
			var involvedPipeEnds = new List<PipeEndWithMissingManhole>();
			using (FOGCursor pipesToRepairCursor = PipesRepository.GetPipesNearEndPoint(point))
				foreach (IFeature featInvolvedPipe in pipesToRepairCursor.Features)
				{
					PipeWithMissingManholes pipeToRepair = PipesRepository.FeatureAsPipeToRepair(featInvolvedPipe);
					if (pipeToRepair != null)
					{
						double distanceFromPipeStart = GeometryUtils.GetDistanceBetweenTwoPoints(
							pipeToRepair.LineForCalculations.FromPoint, point);
						double distanceFromPipeEnd = GeometryUtils.GetDistanceBetweenTwoPoints(
							pipeToRepair.LineForCalculations.ToPoint, point);
						// Only the nearer geometric end is tested against the tolerance, and on a
						// tie the To end is used. E.g. with tolerance 0.5, distances 0.2 and 30
						// keep the From end, while 0.7 and 30 keep nothing.
						bool closerToFromPoint = distanceFromPipeStart < distanceFromPipeEnd;
						if (closerToFromPoint && distanceFromPipeStart < ManholeTolerance)
						{
							// The geometric From end is the logical from node unless the pipe is
							// digitized against its logical direction.
							involvedPipeEnds.Add(new PipeEndWithMissingManhole(pipeToRepair)
							{
								IsLogicalFromNodeEnd = !pipeToRepair.IsPipeDigitizedAgainstLogicalDirection
							});
						}
						else if (!closerToFromPoint && distanceFromPipeEnd < ManholeTolerance)
						{
							involvedPipeEnds.Add(new PipeEndWithMissingManhole(pipeToRepair)
							{
								IsLogicalFromNodeEnd = pipeToRepair.IsPipeDigitizedAgainstLogicalDirection
							});
						}
					}
				}
			return involvedPipeEnds;
		}
	}
}
