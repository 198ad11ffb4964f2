using System.Drawing;
using System.Windows.Forms;

namespace FOG.Common
{
    public class FOGBaseCombobox : ComboBox
    {
        #region Class members

        private bool m_internalChange;

        #endregion

        /// <summary>
        /// Use this procedure to do all things together
        /// </summary>
        /// <param name="autosize"> Use autosize procedure </param>
        /// <param name="showWholeList"> Extend height of the list by using number of items</param>
        /// <param name="selectFirstItem"> Autoselecting of first item in the list (just cosmetic brush) </param>
        public void AutoAdjustControl(bool autosize = true, bool showWholeList = true, bool selectFirstItem = true)
        {
            if (autosize)
            {
                this.AutoAdjustSizeToFit();
            }

            if (showWholeList)
            {
                this.SetShowWholeList();
            }

            if (selectFirstItem)
            {
                this.SelectFirstItem();
            }
        }

        /// <summary>
        /// Use this procedure to set basic attributes for control in a form
        /// </summary>
        /// <param name="name"> Text name </param>
        /// <param name="x"> X position </param>
        /// <param name="y"> Y position </param>
        /// <param name="width"> Width of a combobox </param>
        /// <param name="height"> Height of a combobox (use 7 as minimum) </param>
        /// <param name="style"> Interaction of the control </param>
        /// <param name="visible"> Default visibility of the control</param>
        public void SetMainAttributes(string name, int x, int y, int width, int height,
                                      ComboBoxStyle style, bool visible)
        {
            this.Name = name;
            this.Location = new Point(x, y);
            this.Size = new Size(width, height);
            this.DropDownStyle = style;
            this.Visible = visible;
        }

        /// <summary>
        /// This procedure will set the best fit to the width of a combobox.
        /// </summary>
        public void AutoAdjustSizeToFit()
        {
            if (this.Items.Count == 0)
            {
                return;
            }

            // The control width is the starting floor, so the list is never narrower than the
            // control.
            int maxItemWidth = this.Width;
            using (Graphics g = this.CreateGraphics())
            {
                Font font = this.Font;
                foreach (object item in this.Items)
                {
                    // MeasureString returns a float that is truncated here; the 5% margin below
                    // covers the lost fraction.
                    int itemWidth = (int)g.MeasureString(this.GetItemText(item), font).Width;
                    if (itemWidth > maxItemWidth)
                    {
                        maxItemWidth = itemWidth;
                    }
                }
            }

            // A scroll bar shows only when there are more items than fit, so its width is added
            // only in that case.
            if (this.Items.Count > this.MaxDropDownItems)
            {
                maxItemWidth = maxItemWidth + SystemInformation.VerticalScrollBarWidth;
            }

            //Adjust using 5%
            this.DropDownWidth = (int)System.Math.Round(maxItemWidth * 1.05);
        }

        /// <summary>
        /// This procedure will set the number of visible item in a drop down list so
        /// you can see all items but do not need to use scroll bar.
        /// </summary>
        public void SetShowWholeList()
        {
            if (this.Items.Count == 0)
            {
                return;
            }

            // A list with zero items is skipped, since a MaxDropDownItems of zero is not a valid
            // value.
            this.MaxDropDownItems = System.Math.Min(this.Items.Count, 100);
        }

        /// <summary>
        /// Indicates whether the SelectedIndexChanged event is consequence of the <see cref="SelectFirstItem"/> method. The property is False by default and is valid only for duration of the <see cref="SelectFirstItem"/> method.
        /// </summary>
        public bool IsInternalChange
        {
            get { return this.m_internalChange; }
        }

        /// <summary>
        /// This procedure will select the first item in combobox (Cosmetic brush)
        /// </summary>
        public void SelectFirstItem()
        {
            // The flag is set before the index changes, so SelectedIndexChanged handlers see it as
            // true during this call.
            m_internalChange = true;

            if (this.Items.Count > 0)
            {
                this.SelectedIndex = 0;
            }
            
            // This reset is not in a finally block, so an exception from a handler leaves the flag
            // true.
            m_internalChange = false;
        }
    }
}
