/*
 * Computes where copies of a path's inner manholes go. Each copy is placed a fixed distance from
 * its manhole along the bisector of the angle formed by the incoming and outgoing pipes.
 * InitializeTransformation must be called first, as it stores the path and the shift distance in
 * map units. MakeTransformedCopy must then be called for indexes 1, 2, 3 and so on in order,
 * because each copy is kept on the same side as the copy made for the previous index.
 */
using System;
using System.Collections.Generic;

using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Network.Duplication
{
	internal class ConsequentManholePositionTransformatorByBisector
	{
		/// <summary>
		/// Offset of each copy in metres; converted to map units in InitializeTransformation.
		/// </summary>
		private const double SHIFT_DISTANCE_IN_METER = 5;

        /// <summary>
        /// Copies made so far, keyed by manhole index; read back to find the preceding copy.
        /// </summary>
        private readonly Dictionary<int, IPoint> m_alreadyGeneratedTransformedPoints = new Dictionary<int, IPoint>();
		
        private IFogNetworkPath m_pathSelection;

		/// <summary>
		/// Static, so its value is shared by all instances; set by InitializeTransformation and
		/// read when the bisector is built.
		/// </summary>
		private static double m_nativeShiftDistance;

		public ConsequentManholePositionTransformatorByBisector()
		{
			DuplicationOffsetDistance = SHIFT_DISTANCE_IN_METER;
		}

        private double DuplicationOffsetDistance { get; set; }

		public void InitializeTransformation(IFogNetworkPath pathSelection)
		{
			if(pathSelection == null)
			{
				throw new System.ArgumentNullException("pathSelection");
			}

			m_pathSelection = pathSelection;

			// The spatial reference of the first manhole's shape decides the unit conversion for
			// the whole path.
			IFogRow manholeRow = ((IFogRowProvider)pathSelection.Manholes[0]).Row;

			m_nativeShiftDistance = GeometryUtils.GetDistanceFromMeters(manholeRow.Shape.SpatialReference, DuplicationOffsetDistance);
		}

		public IPoint MakeTransformedCopy(IPoint manholePoint, int manholeIndex)
		{
			if(manholePoint == null)
			{
				throw new System.ArgumentNullException("manholePoint");
			}

			// Manhole i sits between pipe i-1 and pipe i, so the first and last manholes have no
			// pipe pair; only indexes 1 to Pipes.Count-1 can be used.
			IFogNetworkPathPipe incomingPipe = m_pathSelection.Pipes[manholeIndex - 1];
			IFogNetworkPathPipe outgoingPipe = m_pathSelection.Pipes[manholeIndex];

			IPoint preceedingDuplicatedPoint = null;

			// Index 1 has no preceding copy and is placed from the bisector alone; every higher
			// index needs its predecessor to be stored already, or the call throws.
			if(manholeIndex > 1 && ! m_alreadyGeneratedTransformedPoints.TryGetValue(manholeIndex - 1, out preceedingDuplicatedPoint))
			{
				throw new System.InvalidOperationException("Previous point was not generated - algorithm assumes all points will be generated consequently");
			}

			IFogRow incomingPipeRow = ((IFogRowProvider)incomingPipe).Row;
			IFogRow outgoingPipeRow = ((IFogRowProvider)outgoingPipe).Row;

			IPoint duplicatedManholePosition = GetDuplicatedManholeLocation(manholePoint, 
				incomingPipeRow.Shape as IPolyline, outgoingPipeRow.Shape as IPolyline, preceedingDuplicatedPoint);

			m_alreadyGeneratedTransformedPoints[manholeIndex] = duplicatedManholePosition;

			return duplicatedManholePosition;
		}

		private static IPoint GetDuplicatedManholeLocation(IPoint originalLocation, IPolyline incomingPipe, 
			IPolyline outgoingPipe, IPoint preceedingDuplicatedPoint)
		{
			// ReverseOrientation below acts on the results of CreateCopy, not on the row shapes
			// passed in.
			incomingPipe = GeometryUtils.CreateCopy(incomingPipe);
			outgoingPipe = GeometryUtils.CreateCopy(outgoingPipe);

			// Orients the incoming pipe so that it ends at the manhole: if its start is nearer the
			// manhole, it is reversed.
			if(GeometryUtils.GetDistanceBetweenTwoPoints(incomingPipe.FromPoint, originalLocation) < 
				GeometryUtils.GetDistanceBetweenTwoPoints(incomingPipe.ToPoint, originalLocation))
			{
				incomingPipe.ReverseOrientation();
			}
			// Orients the outgoing pipe so that it starts at the manhole: if its end is nearer, it
			// is reversed.
			if(GeometryUtils.GetDistanceBetweenTwoPoints(outgoingPipe.FromPoint, originalLocation) >
				GeometryUtils.GetDistanceBetweenTwoPoints(outgoingPipe.ToPoint, originalLocation))
			{
				outgoingPipe.ReverseOrientation();
			}

			// Find first point on the same side as the manhole should appear (along the incoming pipe)
			// This is required for the perfect match in case of non-linear incoming pipe geometry
             
			int pipePointStartIndex;

			if(preceedingDuplicatedPoint != null)
			{
				for(pipePointStartIndex = 1; pipePointStartIndex <  ((IPointCollection)incomingPipe).PointCount - 1; pipePointStartIndex ++)
				{
					IPoint preceedingPipePoint	= ((IPointCollection)incomingPipe).Point[pipePointStartIndex - 1];
					IPoint followingPipePoint	= ((IPointCollection)incomingPipe).Point[pipePointStartIndex + 1];
												
					double trialDistance	= GeometryUtils.GetDistanceBetweenTwoPoints(preceedingDuplicatedPoint, ((IPointCollection)incomingPipe).Point[pipePointStartIndex]);
					double firstDistance	= GeometryUtils.GetDistanceBetweenTwoPoints(preceedingDuplicatedPoint, preceedingPipePoint);
					double secondDistance	= GeometryUtils.GetDistanceBetweenTwoPoints(preceedingDuplicatedPoint, followingPipePoint);
                    
					if(trialDistance < firstDistance && trialDistance < secondDistance)
					{
						break;
					}
				}
			}

			// With that orientation, these are the vertices next to the manhole on each pipe, so
			// only the two segments touching the manhole set the angle.
			IPoint lastIncomingPipePoint = ((IPointCollection)incomingPipe).Point[((IPointCollection)incomingPipe).PointCount - 2];
			IPoint firstOutgoingPipePoint = ((IPointCollection)outgoingPipe).Point[1];

			IPoint duplicatedPoint = ConstructDuplicatedPointAtTheSameSideAsPreceeding(originalLocation, lastIncomingPipePoint, firstOutgoingPipePoint, preceedingDuplicatedPoint);

			return duplicatedPoint;
		}

		private static IPoint ConstructDuplicatedPointAtTheSameSideAsPreceeding(IPoint originalLocation, IPoint lastIncomingPipePoint, IPoint firstOutgoingPipePoint, IPoint preceedingDuplicatedPoint)
		{
			IConstructLine constructLine = new LineClass();

			// The bisector starts at the manhole location, given as the middle point argument, and
			// is m_nativeShiftDistance long; its end point is the candidate copy.
			constructLine.ConstructAngleBisector(firstOutgoingPipePoint, originalLocation, lastIncomingPipePoint, m_nativeShiftDistance, false);

			// Check with a 0.001 tolerance in map units: a start at (100.0005, 200) against a
			// manhole at (100, 200) passes, while a start off by 0.002 in X or Y throws.
			if(Math.Abs(((ILine)constructLine).FromPoint.X - originalLocation.X) > 0.001 ||
				Math.Abs(((ILine)constructLine).FromPoint.Y - originalLocation.Y) > 0.001)
			{
				throw new Exception("Unexpected error: Bisector is started at another point than otiginal location");		
			}

			IPoint duplicatedPoint = ((ILine)constructLine).ToPoint;

			if(preceedingDuplicatedPoint != null)
			{
				// Line given by the last incoming vertex and the manhole, used to tell which side
				// of the incoming pipe a point lies on.
				var incomingPipeExtendedLine = new GeometryLine(lastIncomingPipePoint.X, lastIncomingPipePoint.Y, 
					originalLocation.X, originalLocation.Y);

				// Duplicated point should be on the same side as it's parent point

				if(incomingPipeExtendedLine.SeparatesTwoPoints(
					duplicatedPoint.X, duplicatedPoint.Y, preceedingDuplicatedPoint.X, preceedingDuplicatedPoint.Y))
				{
					// When that line puts the candidate and the preceding copy on opposite sides,
					// the bisector is rebuilt with the two arm points in reverse order and its end
					// point is used instead; the replacement is not checked again.
					constructLine = new LineClass();

					constructLine.ConstructAngleBisector(lastIncomingPipePoint, originalLocation, firstOutgoingPipePoint, m_nativeShiftDistance, false);	
					duplicatedPoint = ((ILine)constructLine).ToPoint;
				}
			}

			return duplicatedPoint;
		}
	}
}
