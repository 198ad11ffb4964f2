/*
 * Keeps the points that lie on each of the four sides of a rectangular extent, each side's list
 * sorted along that side. Add files each point into one or two side lists through the sorted
 * InsertPoint helper. GetBoundaryEdgeVertices then walks those lists to the next stored point in a
 * clockwise or counter-clockwise direction, adding extent corners as it goes. BuildEdges chains
 * the resulting vertices into line edges. Points must be added before the walk, because the walk
 * only reads the lists; Clear empties all four lists so the same extent can be reused.
 */
using System.Collections.Generic;
using Thiessen.Core.Linear.AddAlgorithm;

namespace Thiessen.Core.Linear.Diagrams {
	internal class BoundaryPoints
	{
		public BoundaryPoints(Rectangle2D rectangle)
		{
			m_extent = rectangle;
			TopBoundaryPoints = new List<SimpleVector>();
			BottomBoundaryPoints = new List<SimpleVector>();
			RightBoundaryPoints = new List<SimpleVector>();
			LeftBoundaryPoints = new List<SimpleVector>();
		}

		public List<SimpleVector> TopBoundaryPoints { get; private set; }
		public List<SimpleVector> BottomBoundaryPoints { get; private set; }
		public List<SimpleVector> RightBoundaryPoints { get; private set; }
		public List<SimpleVector> LeftBoundaryPoints { get; private set; }

		protected Rectangle2D m_extent;

		/// <summary>
		/// A point at a corner matches both an X test and a Y test, so it is stored in two lists;
		/// points that fail m_extent.CrossesPoint are dropped.
		/// </summary>
		public void Add(SimpleVector point)
		{
			if (point == null)
				return;

			if (m_extent.CrossesPoint(point)) 
			{
				if (point.X == m_extent.XMin) 
				{
					// InsertPoint's loop does nothing on an empty list, so the first point of each
					// side must be added directly.
					if (LeftBoundaryPoints.Count == 0)
						LeftBoundaryPoints.Add(point);
					else
						InsertPoint(LeftBoundaryPoints, point, false);
				} 
				else if (point.X == m_extent.XMax) 
				{
					if (RightBoundaryPoints.Count == 0)
						RightBoundaryPoints.Add(point);
					else
						InsertPoint(RightBoundaryPoints, point, false);
				}
				
				// This is a separate if rather than an else, so that corners also reach the YMin
				// or YMax list.
				if (point.Y == m_extent.YMin) 
				{
					if (TopBoundaryPoints.Count == 0)
						TopBoundaryPoints.Add(point);
					else
						InsertPoint(TopBoundaryPoints, point, true);
				}
				else if (point.Y == m_extent.YMax) 
				{
					if (BottomBoundaryPoints.Count == 0) 
						BottomBoundaryPoints.Add(point);
					else 
						InsertPoint(BottomBoundaryPoints, point, true);
				}
			}
		}

		public void Clear() 
		{
			TopBoundaryPoints.Clear();
			BottomBoundaryPoints.Clear();
			RightBoundaryPoints.Clear();
			LeftBoundaryPoints.Clear();
		}

		/// <summary> Constructs the vertices that form the clipping edge that goes
		/// from the specified point around the boundary points of the extent and then
		/// terminates at the specified bounding point. Inner boundary verticies
		/// are inserted into the existing list of boundary points so that the method
		/// behaves correctly across a traversal of the extent. </summary>
		/// <param name="boundaryPoint"> The boundary point to connect to </param>
		/// <param name="isRight"> Specifies if the path around the extent should go in a clock-wise direction </param>
		public SimpleVector[] GetBoundaryEdgeVertices(SimpleVector boundaryPoint, bool isRight)
		{
			if (boundaryPoint == null)
				throw new System.ArgumentNullException("boundaryPoint");
			if (!m_extent.CrossesPoint(boundaryPoint))
				return null;

			var vertices = new List<SimpleVector>();

			bool onTopOfBoundary = boundaryPoint.Y == m_extent.YMin;
			bool onLeftOfBoundary = boundaryPoint.X == m_extent.XMin;
			bool onBottomOfBoundary = boundaryPoint.Y == m_extent.YMax;
			bool onRightOfBoundary = boundaryPoint.X == m_extent.XMax;

			// Sides are numbered 1 = YMin (Top), 2 = XMin (Left), 3 = YMax (Bottom), 4 = XMax
			// (Right). A corner belongs to two sides, so isRight chooses the side the walk leaves
			// along. For example, the (XMin, YMin) corner takes side 1 when isRight is true and
			// side 2 when it is false.
			int boundaryCase = 0;
			if (onTopOfBoundary && onLeftOfBoundary)
				boundaryCase = isRight ? 1 : 2;
			else if (onLeftOfBoundary && onBottomOfBoundary)
				boundaryCase = isRight ? 2 : 3;
			else if (onBottomOfBoundary && onRightOfBoundary)
				boundaryCase = isRight ? 3 : 4;
			else if (onRightOfBoundary && onTopOfBoundary)
				boundaryCase = isRight ? 4 : 1;
			else if (onTopOfBoundary)
				boundaryCase = 1;
			else if (onLeftOfBoundary)
				boundaryCase = 2;
			else if (onBottomOfBoundary)
				boundaryCase = 3;
			else if (onRightOfBoundary)
				boundaryCase = 4;

			List<SimpleVector> boundaryList = new List<SimpleVector>();
			if (boundaryCase == 1) 
				boundaryList = TopBoundaryPoints;
			else if (boundaryCase == 2) 
				boundaryList = LeftBoundaryPoints;
			else if (boundaryCase == 3) 
				boundaryList = BottomBoundaryPoints;
			else if (boundaryCase == 4) 
				boundaryList = RightBoundaryPoints;
			
			// A known point steps to its neighbour. With isRight the walk goes up X on YMin, up Y
			// on XMax, down X on YMax and down Y on XMin. An unknown point starts at the end of
			// the list that this direction reaches first.
			int indexOfPoint = boundaryList.IndexOf(boundaryPoint);
			if (indexOfPoint >= 0) 
			{
				if (boundaryCase == 1) 
					indexOfPoint += isRight ? 1 : -1;
				else if (boundaryCase == 2) 
					indexOfPoint += isRight ? -1 : 1;
				else if (boundaryCase == 3) 
					indexOfPoint += isRight ? -1 : 1;
				else if (boundaryCase == 4) 
					indexOfPoint += isRight ? 1 : -1;
			}
			else if (boundaryCase == 1) 
				indexOfPoint = isRight ? 0 : boundaryList.Count - 1;
			else if (boundaryCase == 2) 
				indexOfPoint = isRight ? boundaryList.Count - 1 : 0;
			else if (boundaryCase == 3) 
				indexOfPoint = isRight ? boundaryList.Count - 1 : 0;
			else if (boundaryCase == 4) 
				indexOfPoint = isRight ? 0 : boundaryList.Count - 1;

			// The walk ran off the low end of the side. It adds the corner at that end and
			// recurses from it, and the corner's case then moves onto the adjacent side. Example:
			// isRight on side 2 goes below index 0, adds (XMin, YMin), and the recursion continues
			// on side 1.
			if (indexOfPoint == -1) 
			{
				SimpleVector nextPoint = null;
				if (boundaryCase == 1) 
					nextPoint = new SimpleVector(m_extent.XMin, m_extent.YMin);
				else if (boundaryCase == 2) 
					nextPoint = new SimpleVector(m_extent.XMin, m_extent.YMin);
				else if (boundaryCase == 3) 
					nextPoint = new SimpleVector(m_extent.XMin, m_extent.YMax);
				else if (boundaryCase == 4) 
					nextPoint = new SimpleVector(m_extent.XMax, m_extent.YMin);
				
				vertices.Add(nextPoint);
				vertices.AddRange(GetBoundaryEdgeVertices(nextPoint, isRight));
			} 
			else if (indexOfPoint == boundaryList.Count || (indexOfPoint == 0 && boundaryList.Count == 0)) 
			{
				// The walk ran off the high end, or the list is empty and the start index is 0.
				// Example: with isRight on side 1 and no Top points, it adds (XMax, YMin) and
				// continues on side 4 from index 0. The result holds every corner passed plus the
				// first stored point reached.
				SimpleVector nextPoint = null;
				if (boundaryCase == 1) 
					nextPoint = new SimpleVector(m_extent.XMax, m_extent.YMin);
				else if (boundaryCase == 2) 
					nextPoint = new SimpleVector(m_extent.XMin, m_extent.YMax);
				else if (boundaryCase == 3) 
					nextPoint = new SimpleVector(m_extent.XMax, m_extent.YMax);
				else if (boundaryCase == 4) 
					nextPoint = new SimpleVector(m_extent.XMax, m_extent.YMax);
				
				vertices.Add(nextPoint);
				vertices.AddRange(GetBoundaryEdgeVertices(nextPoint, isRight));
			} 
			else 
				vertices.Add(boundaryList[indexOfPoint]);

			return vertices.ToArray();
		}

		/// <summary> Constructs the edges that form the clipping edge that goes
		/// from the specified point and then around the additional points until
		/// it terminates at the termination point. </summary>
		/// <param name="firstPoint"> The first point </param>
		/// <param name="additionalPoints"> The additional points </param>
		public SimpleLineEdge[] BuildEdges(SimpleVector firstPoint, SimpleVector[] additionalPoints)
		{
			if (firstPoint == null)
				throw new System.ArgumentNullException("firstPoint");
			if (additionalPoints == null)
				throw new System.ArgumentNullException("additionalPoints");
			if (additionalPoints.Length == 0)
				return null;

			// Example: firstPoint P with additionalPoints [A, B] gives the edges P→A and A→B; an
			// empty array returns null.
			var edges = new List<SimpleLineEdge>();
			for (int i = 0; i < additionalPoints.Length; i++) 
			{
				SimpleLineEdge edge = new SimpleLineEdge();
				edge.VVertexA = (i == 0) ? firstPoint : additionalPoints[i - 1];
				edge.VVertexB = additionalPoints[i];
				edges.Add(edge);
			}
			return edges.ToArray();
		}
		
		/// <summary>
		/// Keeps the list ascending by X or by Y and skips a candidate whose coordinate equals an
		/// existing one. Example: X values [2, 5] with 3 inserted gives [2, 3, 5]; 7 is appended
		/// when the last index is reached.
		/// </summary>
		protected void InsertPoint(List<SimpleVector> existentPoints, SimpleVector candidatePoint, bool compareByX)
		{
			int count = existentPoints.Count;
			for (int i = 0; i < count; i++) 
			{
				if (compareByX) 
				{
					double x = existentPoints[i].X;
					if (candidatePoint.X == x)
						break;
					if (candidatePoint.X < x) 
					{
						existentPoints.Insert(i, candidatePoint);
						break;
					}
					else if ((i + 1) == count)
						existentPoints.Add(candidatePoint);
				} 
				else 
				{
					double y = existentPoints[i].Y;
					if (candidatePoint.Y == y)
						break;
					if (candidatePoint.Y < y) 
					{
						existentPoints.Insert(i, candidatePoint);
						break;
					}
					else if ((i + 1) == count)
						existentPoints.Add(candidatePoint);
				}
			}
		}
	}
}
