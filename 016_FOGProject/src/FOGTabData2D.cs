/*
 * A captioned 2D data table with a unit, a settings name, a visibility flag and a line setting,
 * holding rows as double arrays. Index-checked members return null or false for a bad index
 * instead of throwing, and the indexer setter appends when the index is out of range. Rows are
 * stored by reference, so Copy and Add(IFOGTabData2D) share arrays with their source.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project
{
	/// <summary>
	/// Implementation of IFOGTabData2D.
	/// </summary>
	public sealed class FOGTabData2D : IFOGTabData2D
	{
		#region attributes
		private string m_caption;
		private string m_unit;
		private string m_nameSettings;
		private	bool m_isVisible;

		private	IFOGLineSetting m_lineSetting;

		/// <summary>
		/// Rows are kept as given, with no length check and no copying.
		/// </summary>
		private List<double[]> m_table = new List<double[]>();
		#endregion attributes

		#region construction/destruction
		public FOGTabData2D()
		{ }

		public FOGTabData2D(IFOGLineSetting lineSetting)
		{
			m_lineSetting = lineSetting;
		}
		#endregion construction/destruction

		#region implement IFOGTabData2D
		public string Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				m_caption = value;
			}
		}

		public string Unit
		{
			get
			{
				return m_unit;
			}
			set
			{
				m_unit = value;
			}
		}

		public string NameSettings
		{
			get
			{
				return m_nameSettings;
			}
			set
			{
				m_nameSettings = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return m_isVisible;
			}
			set
			{
				m_isVisible = value;
			}
		}

		/// <summary>
		/// Count treats a null list as empty.
		/// </summary>
		public Int32 Count
		{
			get
			{
				return m_table == null ? 0 : m_table.Count;
			}
		}

		/// <summary>
		/// Returns null for an out-of-range index.
		/// </summary>
		public	double[] Get(int index)
		{
			if (IsIndexValid(index))
			{
				return m_table[index];
			}

			return null;
		}


		/// <summary>
		/// Returns false and leaves the table unchanged for an invalid index.
		/// </summary>
		public	bool Set(int index, double[] item)
		{
			bool result = IsIndexValid(index);

			if (result)
			{
				m_table[index] = item;
			}

			return result;
		}

		/// <summary>
		/// Accepts any item, including null, and returns the index of the new row.
		/// </summary>
		public Int32 Add(double[] item)
		{
			m_table.Add(item);

			return this.Count - 1;
		}

		/// <summary>
		/// Appends every row of item by reference. The return value is -1 in every case, not an
		/// index.
		/// </summary>
		public Int32 Add(IFOGTabData2D item)
		{
			Int32 index = -1;
			
			if (item != null)
			{
				for (int i = 0; i < item.Count; i++)
				{
					this.Add(item.Get(i));
				}
			}

			return index;
		}

		public	bool Delete(int index)
		{
			bool result = IsIndexValid(index);

			if (result)
			{
				m_table.RemoveAt(index);
			}

			return result;
		}

		/// <summary>
		/// Only the rows are carried over, by reference; caption, unit, settings name, visibility
		/// and line setting start unset in the copy.
		/// </summary>
		public	IFOGTabData2D Copy()
		{
			IFOGTabData2D data = new FOGTabData2D();
			
			for (int i = 0; i < this.Count; i++)
			{
				data.Add(this.Get(i));
			}

			return data;
		}

		public	void Clear()
		{
			m_table.Clear();
		}

		public double[] this[Int32 index]
		{
			get
			{
				return Get ( index );
			}
			set
			{
				// An out-of-range index appends the value, so its final position is Count - 1
				// rather than index.
				if ( !IsIndexValid ( index ) )
					Add ( value );
				else
					Set ( index, value );
			}
		}

		public IFOGLineSetting LineSetting
		{
			get
			{
				return m_lineSetting;
			}
			set
			{
				m_lineSetting = value;
			}
		}
		#endregion implement IFOGTabData2D

		#region private helper methods
		/// <summary>
		/// Test if index is valid
		/// </summary>
		/// <param name="index">index to test validity</param>
		/// <returns><see langword="true"/> if index is valid, <see langword="false"/> otherwise</returns>
		private bool IsIndexValid(int index)
		{
			// Valid indexes run from 0 to Count - 1.
			return index >= 0 && index < this.Count;
		}

		#endregion private helper methods
	}
}
