/*
 * A numeric table that stores rows as double arrays alongside a column count. Rows that are added
 * or inserted are padded with zeros to the column count. Most mutations raise IsUpdate, which this
 * class never clears. Many members catch exceptions and return null, false or a result built only
 * from the rows processed before the failure.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
    public class FOGSpecificObjectTable : IFOGSpecificObjectTable
    {
        protected readonly IList<double[]> m_table = new List<double[]>();
        /// <summary>
        /// Tables built with the parameterless constructor have two columns.
        /// </summary>
        private int m_columnCount = 2;

        public FOGSpecificObjectTable()
        {
        }

        public FOGSpecificObjectTable(int columnCount)
        {
            ColumnCount = columnCount;
        }

		/// <summary>
		/// Set to true by mutating members and never reset here, so the caller must clear it.
		/// </summary>
		public bool IsUpdate { get; set; }

		public bool IsEmpty => m_table.Count == 0;

		#region Private helper methods

		/// <summary>
		/// The result is never shorter than the input. For example, a row [a,b] with newLength 4
		/// becomes [a,b,0,0]. A null row, or one already of the requested length, is returned
		/// unchanged.
		/// </summary>
		protected double[] ResizeArrayWithDefaultFillingIfNecessary(double[] row, int newLength)
		{
			double[] result;
			try
			{
                if (row == null || row.Length == newLength)
                    result = row;
				else
				{
					int oldLength = Math.Min(row.Length, newLength);
					int adaptedNewLength = Math.Max(row.Length, newLength);
					double[] adaptedRow = new double[adaptedNewLength];

					for (int i = 0; i < oldLength; i++)
					{
						adaptedRow[i] = row[i];
					}

					for (int i = oldLength; i < adaptedNewLength; i++)
					{
						adaptedRow[i] = 0.0;
					}

					result = adaptedRow;
				}
			}
			catch (Exception)
			{
				result = null;
			}

			return result;
		}

		#endregion

		#region IFOGSpecificObjectTable Members

		/// <summary>
		/// Copies ColumnCount values per row. A stored row shorter than that throws, the exception
		/// is caught, and the clone keeps only the rows copied so far. The clone's IsUpdate ends up
		/// true because of its own Add calls.
		/// </summary>
		public IFOGSpecificObjectTable Clone()
        {
            FOGSpecificObjectTable clone = new FOGSpecificObjectTable();

            try
            {
				clone.ColumnCount = ColumnCount;

				for (int rowIndex = 0; rowIndex < RowCount; rowIndex++)
				{
					double[] row = Get(rowIndex);
					double[] copiedRow = new double[ColumnCount];

					for (int i = 0; i < ColumnCount; i++)
					{
						copiedRow[i] = row[i];
					}

					clone.Add(copiedRow);
				}
            }
            catch (Exception)
            { }

            return clone;
        }

    	public int RowCount => m_table.Count;

    	/// <summary>
    	/// Changing the count also resizes every existing row through Set, which raises IsUpdate
    	/// whenever rows exist.
    	/// </summary>
    	public int ColumnCount
		{
			get { return m_columnCount; }
			set
			{
				m_columnCount = value;

				for (int i = 0; i < RowCount; i++)
				{
					Set(i, this.ResizeArrayWithDefaultFillingIfNecessary(Get(i), value));
				}
			}
		}

		/// <summary>
		/// IsUpdate is raised only if rows were actually removed.
		/// </summary>
		public void Clear()
		{
			if (!this.IsEmpty)
			{
				m_table.Clear();

				IsUpdate = true;
			}
		}

        public double[] this[int index]
        {
            get { return Get(index); }
            set
            {
				// An out-of-range index appends the value instead of throwing; for example, in a
				// 3-row table, this[7] = v adds v as row 3. IsUpdate is raised even when Add
				// ignores a null or empty value.
				if (index < 0 || index >= RowCount)
					this.Add(value);
                else
                    Set(index, value);

				IsUpdate = true;
			}
        }

		/// <summary>
		/// Returns null for an out-of-range index.
		/// </summary>
		public double[] Get(int index)
		{
			double[] row = null;
			try
			{
                if (index >= 0 && index < RowCount)
                {
                    row = m_table[index];
                }
            }
            catch (Exception)
            { }

            return row;
        }

    	/// <summary>
    	/// Builds one [col1, col2] pair per row. A row too short for either index stops the loop,
    	/// and only the pairs gathered so far are returned.
    	/// </summary>
    	public IList<double[]> GetRowValuesForColumns(int index1, int index2)
		{
			IList<double[]> rowValues4Columns = new List<double[]>();
			try
			{
				for (int rowIndex = 0; rowIndex < RowCount; rowIndex++)
				{
					double[] twoValuesForColumns = new double[2];
					double[] row = Get(rowIndex);

					twoValuesForColumns[0] = row[index1];
					twoValuesForColumns[1] = row[index2];

					rowValues4Columns.Add(twoValuesForColumns);
				}
			}
			catch (Exception)
			{ }

			return rowValues4Columns;
		}

		public IList<double[]> GetRowValuesForFirstColumns()
		{
			return this.GetRowValuesForColumns(0, 1);
		}

    	/// <summary>
    	/// Out-of-range indexes are ignored. The value is stored without padding, so a row may then
    	/// differ in length from ColumnCount.
    	/// </summary>
    	public void Set(int index, double[] value)
        {
			if (index >= 0 && index < RowCount)
			{
				m_table[index] = value;

	        	IsUpdate = true;
			}
        }

        /// <summary>
        /// Null or empty arrays are ignored, and nothing is flagged.
        /// </summary>
        public virtual void Add(double[] values)
        {
			if( values != null && values.Length > 0 )
			{
				m_table.Add(this.ResizeArrayWithDefaultFillingIfNecessary(values, ColumnCount));

				IsUpdate = true;
			}
        }

        /// <summary>
        /// Adopts the source's column count first, which resizes the existing rows. Each source row
        /// is copied with Array.Clone, so this table does not share arrays with the source.
        /// </summary>
        public void Add(IFOGSpecificObjectTable table)
        {
        	this.ColumnCount = table.ColumnCount;

			for (int rowIndex = 0; rowIndex < table.RowCount; rowIndex++)
			{
				this.Add((double[]) table.Get(rowIndex).Clone());
			}

			IsUpdate = true;
		}

        public virtual void Insert(int index, double[] values)
        {
        	try
			{
				if( values != null && values.Length > 0 )
				{
					// An invalid index throws ArgumentOutOfRangeException, which is caught, and
					// nothing is inserted.
					m_table.Insert(index, this.ResizeArrayWithDefaultFillingIfNecessary(values, ColumnCount));

					IsUpdate = true;
				}
			}
			catch (Exception)
            { }
        }

    	public virtual void MoveUp(int index)
        {
            // Index 0 has no row above it, so the call does nothing.
            if (index > 0 && index < RowCount)
            {   
                double[] swapup = this.Get( index - 1 );
                this.Set( index - 1 ,this.Get( index ) );
                this.Set( index, swapup );

                IsUpdate = true;
            }
        }

    	public virtual void MoveDown(int index)
        {
            // The last row has no row below it, so the call does nothing.
            if (index < this.RowCount - 1 && index >= 0)
            {   
                double[] swapdown = this.Get( index + 1 );
                this.Set( index + 1 ,this.Get( index ) );
                this.Set( index, swapdown );

                IsUpdate = true;
            }
        }

        /// <summary>
        /// Returns false for an invalid index instead of throwing.
        /// </summary>
        public virtual bool Delete(int index)
        {
			try
			{
				m_table.RemoveAt(index);

		        IsUpdate = true;

		        return true;
			}
			catch (Exception)
			{}

            return false;
        }
		#endregion

		/// <summary>
		/// Always true here; derived tables override it to add checks.
		/// </summary>
		public virtual bool Validate()
		{
			return true;
		}
    }
}
