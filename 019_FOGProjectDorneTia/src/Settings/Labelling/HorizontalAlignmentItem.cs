using ESRI.ArcGIS.Display;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// One entry of the horizontal alignment combo box: the caption shown and the alignment it
    /// stands for.
    /// </summary>
    public class HorizontalAlignmentItem
    {
        public HorizontalAlignmentItem(string caption, esriTextHorizontalAlignment alignment)
        {
            Caption = caption;
            Alignment = alignment;
        }

        public string Caption { get; private set; }

        public esriTextHorizontalAlignment Alignment { get; private set; }
    }
}
