// Plain stand-in for ComponentOne C1Sizer: a container panel; the grid of rows and columns the C1
// control lays its children out in is not kept, the children keep their own bounds and anchors.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Sizer
{
    public class C1Sizer : Panel, ISupportInitialize
    {
        /// <summary>The designer's serialized grid definition; kept as text.</summary>
        public string GridDefinition { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
