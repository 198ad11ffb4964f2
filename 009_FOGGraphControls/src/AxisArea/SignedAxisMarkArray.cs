/*
 * Keeps the labelled marks of an axis in the order they are added and measures the widest and
 * tallest label, so the axis can reserve room for its text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FOG.Interfaces;

namespace FOG.GraphControls.AxisArea
{
	/// <summary>
	/// Labelled (major) marks of an axis, in device positions.
	/// </summary>
	internal sealed class SignedAxisMarkArray : ISignedAxisMarkArray
	{
		private readonly List<ISignedMark> m_marks = new List<ISignedMark>();

		public int Count { get { return m_marks.Count; } }

		public void Add(int point, string label)
		{ m_marks.Add(new SignedMark(point, label)); }

		public void Add(ISignedMark signedMark)
		{ m_marks.Add(signedMark); }

		/// <summary>
		/// Appends the other array's marks in their order, after those already held.
		/// </summary>
		public void Add(ISignedAxisMarkArray signedMarks)
		{
			for (int i = 0; i < signedMarks.Count; i++)
				m_marks.Add(signedMarks[i]);
		}

		public ISignedMark Get(int index)
		{ return m_marks[index]; }

		public void Clear()
		{ m_marks.Clear(); }

		/// <summary>
		/// The largest width and the largest height of the labels drawn with the font.
		/// </summary>
		public Size GetMaxSignedGabarite(Font font, Graphics templateGraphics)
		{
			// Width and height are maximised separately, so they may come from two different
			// labels; with no labelled marks the result stays Size.Empty.
			Size result = Size.Empty;
			foreach (ISignedMark mark in m_marks)
			{
				if (string.IsNullOrEmpty(mark.Label))
					continue;
				SizeF size = templateGraphics.MeasureString(mark.Label, font);
				// Rounds up so a label is never clipped, for example 12.3 becomes 13.
				result.Width = Math.Max(result.Width, (int)Math.Ceiling(size.Width));
				result.Height = Math.Max(result.Height, (int)Math.Ceiling(size.Height));
			}
			return result;
		}

		public ISignedMark this[int index]
		{
			get { return m_marks[index]; }
			set { m_marks[index] = value; }
		}
	}
}
