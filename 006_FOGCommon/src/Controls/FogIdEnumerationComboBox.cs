/*
 * A drop-down list of string ids in which each item's shown name and value are the same id. It can
 * optionally start with a null item labelled with NullValue. Setting Ids, CanNullValue or
 * NullValue rebuilds the whole list through FillValues, and SelectedId reads and selects by value
 * through the base key-value combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common.Properties;

namespace FOG.Common.Controls
{
    /// <summary>
    /// Комбо-бокс для вывода перечислений Foga
    /// </summary>
    public class FogIdEnumerationComboBox : FOGKeyValueCombobox
    {
        private bool m_canNull;

        private IEnumerable<string> m_ids;
        private string m_nullValue;

        /// <summary>
        /// Setting NullValue already runs FillValues. With CanNullValue false and Ids null, that
        /// only empties the list.
        /// </summary>
        public FogIdEnumerationComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            NullValue = Resources.NULL_TEXT;
        }

        /// <summary>
        /// Typenames
        /// </summary>
        public IEnumerable<string> Ids
        {
            get { return m_ids; }
            set
            {
                m_ids = value;
                FillValues();
            }
        }

        /// <summary>
        /// Разрешена ли пустота
        /// </summary>
        [DefaultValue(false)]
        public bool CanNullValue
        {
            get { return m_canNull; }
            set
            {
                m_canNull = value;
                FillValues();
            }
        }
        
        public string NullValue
        {
            get { return m_nullValue; }
            set
            {
                m_nullValue = value;
                FillValues();
            }
        }
        
        /// <summary>
        /// The list is cleared and refilled between BeginUpdate and EndUpdate, and EndUpdate runs
        /// in finally even when filling throws.
        /// </summary>
        public void FillValues()
        {
            BeginUpdate();
            try
            {
                Items.Clear();
                if (CanNullValue)
                    AddNamedItem(NullValue, null);
                if (Ids != null)
                {
                    foreach (string id in Ids)
                    {
                        AddNamedItem(id, id);
                    }
                    try
                    {
                        // A failure while resizing to fit the items is ignored, so the filled
                        // items stay in place.
                        AutoAdjustSizeToFit();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // If showing the error through CommonUtils also fails, a plain message box with
                // only the exception message is shown instead.
                try
                {
                    CommonUtils.ShowErrorMessage(this, ex.ToString());
                }
                catch
                {
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedId
        {
            // Gives null when the null item or nothing is selected. Setting an id that is not in
            // the list selects the first item instead.
            get { return GetSelectedValue() as string; }
            set { SelectItemByValue(value); }
        }
    }
}
