/*
 * Keeps an ordered list of 2D data tables together with one line setting. Assigning LineSetting
 * stores it and pushes it to every table held at that moment, but tables added later do not
 * receive it automatically. Index-based members pass straight to the list, so an invalid index
 * throws.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Implementation of IFOGSetOfTabData2D.
	/// </summary>
	public sealed class FOGSetOfTabData2D : IFOGSetOfTabData2D 
	{
		#region private attributes
		private List<IFOGTabData2D> m_table = new List<IFOGTabData2D>();
		private FOG.Interfaces.Settings.IFOGLineSetting	m_lineSetting;
		#endregion private attributes

		#region construction/destruction

		public FOGSetOfTabData2D()
		{
		}
		#endregion

		#region IFOGSetOfTabData2D Members
		public int Count
		{
			get
			{
				return m_table.Count;
			}
		}

		/// <summary>
		/// Keys are list positions and values are captions; a null entry in the list throws when
		/// its Caption is read.
		/// </summary>
		public IDictionary <Int32,String> GetListName ()
		{
			IDictionary <Int32,String> table = new Dictionary <Int32,String>();

			for ( int i = 0 ; i < this.Count ; i++ )
				table.Add( i, this.Get( i ).Caption );

			return table;
		}

		public IFOGTabData2D Get(int index)
		{
			return m_table [index];
		}

        /// <summary>
        /// An invalid index throws ArgumentOutOfRangeException; otherwise the result is always
        /// true.
        /// </summary>
        public bool Set(int index, IFOGTabData2D item)
		{
			m_table[index] = item;
			return true;
		}

		/// <summary>
		/// Returns the position of the newly appended table.
		/// </summary>
		public Int32 Add(IFOGTabData2D item)
		{
			m_table.Add(item);

			return this.Count - 1;
		}

		public bool Delete(int index)
		{
			m_table.RemoveAt(index);

			return true;
		}

		public void Clear()
		{
			m_table.Clear();
		}
		#endregion

		#region IFOGSetOfTabData2D Members

		public FOG.Interfaces.Settings.IFOGLineSetting LineSetting
		{
			get
			{
				return m_lineSetting;
			}
			set
			{
				m_lineSetting = value;

				// Overwrites each held table's own setting with the shared one.
				foreach (IFOGTabData2D fogTabData2D in m_table)
				{
					fogTabData2D.LineSetting = value;
				}
			}
		}
		#endregion
	}
}
