/*
 * Holds the device positions of an axis's minor marks in a growable list that any IAxisMarkArray
 * can be appended from, read by index or cleared.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.GraphControls.AxisArea
{
	/// <summary>
	/// Device positions of the plain (minor) marks of an axis.
	/// </summary>
	internal sealed class AxisMarkArray : IAxisMarkArray
	{
		private readonly List<int> m_marks = new List<int>();

		public int Count { get { return m_marks.Count; } }

		public void Add(int point)
		{ m_marks.Add(point); }

		public void Add(int[] points)
		{ m_marks.AddRange(points); }

		/// <summary>
		/// Copies the values one by one, so later changes to the source array are not seen here.
		/// </summary>
		public void Add(IAxisMarkArray points)
		{
			for (int i = 0; i < points.Count; i++)
				m_marks.Add(points[i]);
		}

		public int Get(int index)
		{ return m_marks[index]; }

		public void Clear()
		{ m_marks.Clear(); }

		public int this[int index]
		{
			get { return m_marks[index]; }
			set { m_marks[index] = value; }
		}
	}
}
