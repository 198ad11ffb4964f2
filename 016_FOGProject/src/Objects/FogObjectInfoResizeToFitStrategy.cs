/*
 * Sizes a form so that the first control in the current tab's FlowLayoutPanel fits, together with
 * the window border and the tab margins. Window and TabContainer must be set first, and each tab
 * is expected to hold a single FlowLayoutPanel. The computed size becomes the minimum size and the
 * current size. When the panel holds more than one control, the form stays resizable with a size
 * grip and extra room for a scroll bar. Otherwise its maximum size is pinned to the minimum.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FOG.Project.Objects {
    internal class FogObjectInfoResizeToFitStrategy {

        #region Properties

        /// <summary>
        /// This fallback, 80 wide by 120 high, is used when neither the current tab nor the first
        /// tab gives a control size.
        /// </summary>
        private static readonly Size DEFAULT_CONTROL_SIZE = new Size(80, 120);

        public Form Window { get; set; }
        
        public TabControl TabContainer { get; set; }

        public int MinClientWidth { get; set; }

        #endregion

        public void ResizeToFitControlsOnCurrentTab() {

            TabPage selectedTabPage = TabContainer.SelectedTab;

            // The method leaves the window unchanged unless the tab has exactly one child. A
            // single child that is not a FlowLayoutPanel makes the cast below throw
            // InvalidCastException.
            if (selectedTabPage.Controls.Count != 1) {
                return;
            }

            Size defaultControlSize = GetDefaultControlSize(selectedTabPage);

            FlowLayoutPanel flp = (FlowLayoutPanel)selectedTabPage.Controls[0];
            
            //----------------------------------------------------------------------------
            // Calculate horizontal margins

            int widthBorderLeft = selectedTabPage.PointToScreen(flp.Location).X - Window.Location.X;   // Border + TabControl margin on left 

            // This is the screen distance from the tab page's right edge to the window's right
            // edge.
            int widthBorderAndMarginRight = Window.Right - TabContainer.RectangleToScreen(selectedTabPage.Bounds).Right;  // Border + TabControl margin on right
            
            if (flp.Controls.Count > 1) {
                // With more than one control the panel can scroll, so the width of a vertical
                // scroll bar is reserved.
                widthBorderAndMarginRight += SystemInformation.VerticalScrollBarWidth;
            }

            //----------------------------------------------------------------------------
            // Calculate vertical margins

            int heightBorderTop = selectedTabPage.PointToScreen(flp.Location).Y - Window.Location.Y;    // Border + TabControl margin on top

            int heightBorderAndMarginBottom = Window.Bottom - TabContainer.RectangleToScreen(selectedTabPage.Bounds).Bottom; // Border + TabControl margin on Bottom
            
            //----------------------------------------------------------------------------
            // Resize the window.

            Size minimumWindowSize = new Size(
                defaultControlSize.Width + widthBorderLeft + widthBorderAndMarginRight + flp.Location.X + flp.Margin.Horizontal,
                defaultControlSize.Height + heightBorderTop + heightBorderAndMarginBottom + flp.Location.Y + flp.Margin.Vertical
                );

            // This converts the client width limit to a window width by adding the non-client
            // width. For example, MinClientWidth 250 in a window 316 wide with a client area 300
            // wide gives 266.
            int minWindowWidth = MinClientWidth + (Window.Width - Window.ClientSize.Width);
            
            if (minimumWindowSize.Width < minWindowWidth) {
                minimumWindowSize.Width = minWindowWidth;
            }

            Window.MinimumSize = minimumWindowSize;
            
            // BoundsSpecified.Size applies only width and height, so the 0, 0 location is ignored
            // and the window keeps its position.
            Window.SetBounds(0, 0, Window.MinimumSize.Width, Window.MinimumSize.Height, BoundsSpecified.Size);
            
            // Size.Empty removes any maximum when the content can scroll. With one control the
            // window can't grow past its minimum.
            Window.MaximumSize = flp.Controls.Count > 1 ? Size.Empty : Window.MinimumSize;

            Window.SizeGripStyle = flp.Controls.Count > 1 ? SizeGripStyle.Show : SizeGripStyle.Hide;
            

        }

        /// <summary>
        /// The size is looked up in order: first the selected tab, then tab 0 (tried only when a
        /// later tab is selected), then the constant.
        /// </summary>
        private Size GetDefaultControlSize(TabPage tabPage) {

            Size defaultControlSize = GetControlSizeInTab(tabPage);
            
            if(defaultControlSize.IsEmpty && TabContainer.SelectedIndex > 0) {
                defaultControlSize = GetControlSizeInTab(TabContainer.TabPages[0]);
            }

            if(defaultControlSize.IsEmpty) {
                defaultControlSize = DEFAULT_CONTROL_SIZE;
            }

            return defaultControlSize;
        }

        /// <summary>
        /// Returns Size.Empty when the tab does not have exactly one child or the panel is empty;
        /// only the panel's first control is measured.
        /// </summary>
        private Size GetControlSizeInTab(TabPage tabPage) {

            if(tabPage.Controls.Count != 1) {
                return Size.Empty;
            }

            FlowLayoutPanel flp = (FlowLayoutPanel)tabPage.Controls[0];

            if(flp.Controls.Count == 0) {
                return Size.Empty;
            }

            return flp.Controls[0].Size;
        }

    }
}
