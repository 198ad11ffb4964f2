/*
 * Fills a horizontal-alignment combo box with centre, left and right entries captioned from
 * resources. The binding shows each item's Caption and makes SelectedValue its
 * esriTextHorizontalAlignment. InitializeControl does nothing until HorizontalAlignmentCombobox is
 * assigned.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class LabelingFormatControlMediator
    {
        #region public
        public ComboBox HorizontalAlignmentCombobox {get; set;}

        public LabelingFormatControlMediator()
        {
        }

        public void InitializeControl()
        {
            if (HorizontalAlignmentCombobox != null)
            {
                // Centre is listed first, ahead of left and right.
                List<HorizontalAlignmentItem> horzAlignItems =
                    new List<HorizontalAlignmentItem>
                        {
                            new HorizontalAlignmentItem(
                                Resources.TEXT_HORIZONTAL_ALIGN_CENTER,
                                esriTextHorizontalAlignment.esriTHACenter),
                            new HorizontalAlignmentItem(
                                Resources.TEXT_HORIZONTAL_ALIGN_LEFT,
                                esriTextHorizontalAlignment.esriTHALeft),
                            new HorizontalAlignmentItem(
                                Resources.TEXT_HORIZONTAL_ALIGN_RIGHT,
                                esriTextHorizontalAlignment.esriTHARight)
                        };

                HorizontalAlignmentCombobox.DataSource = horzAlignItems;
                // These member names must match HorizontalAlignmentItem's property names for the
                // binding to resolve.
                HorizontalAlignmentCombobox.DisplayMember = "Caption";
                HorizontalAlignmentCombobox.ValueMember = "Alignment";
            }
        }

        #endregion
    }
}
