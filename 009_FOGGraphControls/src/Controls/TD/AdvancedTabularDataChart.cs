using System.ComponentModel;
using FOG.GraphControls.Controls.CommonControls;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls.TD
{
    /// <summary>
    /// This class is derived from <c>SimpleXyChart</c> to benefit not only from its <c>WorkArea</c> but also from its <c>Settings</c> we need not to forget
    /// </summary>
    public class AdvancedTabularDataChart : SimpleXyChart
    {
        /// <summary>
        /// Gets the currently opened tabular data item
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFogTableBasedSpecialItem TabularDataItem
        {
            get
            {
                // Null when nothing is visualized or the visualized object is not an
                // IFogTableBasedSpecialItem.
                if (ObjectToVisualize == null)
                {
                    return null;
                }

                return ObjectToVisualize.VisualizableObject as IFogTableBasedSpecialItem;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedTabularDataChart"/> class.
        /// </summary>
        public AdvancedTabularDataChart()
            : base()
        { 
        }
    }
}
