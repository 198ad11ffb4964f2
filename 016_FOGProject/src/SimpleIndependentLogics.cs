/*
 * Base logic classes for grid and row editing. A nested disposable token raises a protected
 * design-mode flag while it is alive, and a helper reduces a grid's selected cells to their lowest
 * and highest row index. The row-level subclass reads and writes a row's ID through the element's
 * ID field, and it asks the user for a new ID in a modal dialog owned by the window given to its
 * constructor.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Common.ArcGisSystem;

namespace FOG.Project
{
    #region Abstract Controls and Logics

    public abstract class SimpleIndependentLogics
    {

        #region Private Classes

        /// <summary>
        /// Sets the flag when constructed and clears it on Dispose, so the flag is true only for
        /// the lifetime of a using block. There is no counting: disposing any token clears the
        /// flag, even while another token is still open.
        /// </summary>
        private class DesignModeToken : IDisposable
        {
            SimpleIndependentLogics m_parent;

            public DesignModeToken(SimpleIndependentLogics parent)
            {
                m_parent = parent;
                m_parent.IsDesignMode = true;
            }

            public void Dispose()
            {
                m_parent.IsDesignMode = false;
            }
        }
        #endregion



        #region Public Properties

        protected bool IsDesignMode { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Callers wrap work in using (RequestDesignMode()) { ... }, and IsDesignMode stays true
        /// until the block exits, even if the block throws.
        /// </summary>
        public IDisposable RequestDesignMode()
        {
            return new DesignModeToken(this);
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Returns {min, max} over the RowIndex of every selected cell, or {-1, -1} when no cell is
        /// selected. Example: selected cells in rows 4, 2 and 7 give {2, 7}.
        /// </summary>
        protected int[] FindDataGridSelectionMinAndMaxRowIndices(DataGridView dataGrid)
        {
            int minIndex = int.MaxValue;
            int maxIndex = -1;
            if (dataGrid.SelectedCells.Count > 0)
            {
                for (int i = 0, n2 = dataGrid.SelectedCells.Count; i < n2; i++)
                {
                    int q = dataGrid.SelectedCells[i].RowIndex;
                    if (minIndex > q)
                        minIndex = q;
                }
                if (minIndex == int.MaxValue)
                    minIndex = -1;
                // The maximum search starts from the minimum, so a single selected row gives min
                // == max.
                maxIndex = minIndex;
                if (minIndex >= 0)
                {
                    for (int i = 0, n2 = dataGrid.SelectedCells.Count; i < n2; i++)
                    {
                        int q = dataGrid.SelectedCells[i].RowIndex;
                        if (maxIndex < q)
                            maxIndex = q;
                    }
                }
            }
            else
            {
                minIndex = -1;
            }
            // Keeps the pair consistent: a missing minimum always forces the maximum to -1 as
            // well.
            if (minIndex < 0)
                maxIndex = -1;
            return new []{minIndex, maxIndex};
        }
        #endregion
    }

    public abstract class SimpleIndependentRowLogics : SimpleIndependentLogics
    {
        protected IWin32Window m_parentWindow;

        public SimpleIndependentRowLogics(IWin32Window parentWindow)
        {
            m_parentWindow = parentWindow;
        }

        /// <summary>
        /// Casting to Object makes the null test a plain reference comparison that bypasses any
        /// overloaded == on the row type. Returns an empty string for a null row or when the
        /// element has no ID field.
        /// </summary>
        protected string GetIDFromRow(IFogRow row)
        {
            if ((Object)row == null)
                return string.Empty;
            int spotIDIndex = row.Element.Fields.FindESRIIndex(row.Element.Fields.IDFieldName);
            if (spotIDIndex < 0)
                return string.Empty;
            return row[spotIDIndex].ToString();
        }

        /// <summary>
        /// Does nothing for a null row or a missing ID field, so callers get no signal that the
        /// write was skipped.
        /// </summary>
        protected void SetIDToRow(IFogRow row, string id)
        {
            if ((Object)row == null)
                return;
            int spotIDIndex = row.Element.Fields.FindESRIIndex(row.Element.Fields.IDFieldName);
            if (spotIDIndex >= 0)
                row[spotIDIndex] = id;
        }

        /// <summary>
        /// Returns the trimmed text on OK and null on any other result, so callers can tell a
        /// cancel (null) from a blank entry (empty string).
        /// </summary>
        protected string RequestNewRowId(Control parentControl)
        {
            using (var form = new EnterStringValueForm(Common.Properties.Resources.SPECIFY_NEW_ID, parentControl))
            {
                if (form.ShowDialog(m_parentWindow) == DialogResult.OK)
                    return form.valueTextBox.Text.Trim();
            }
            return null;
        }

        #region Protected Types
        protected delegate void RowProcessor(IFogRow row);

        #endregion
    }
    #endregion
}
