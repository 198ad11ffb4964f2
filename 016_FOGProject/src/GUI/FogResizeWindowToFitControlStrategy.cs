using System;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Drawing;

namespace FOG.Project.GUI
{
    /// <summary>
    /// Common resizing strategy for window forms. Can adapt window form to content
    /// </summary>
    public class FogResizeWindowToFitControlStrategy
    {
        /// <summary>
        /// Current window
        /// </summary>
        public Form Window { get; set; }
        /// <summary>
        /// Supposedly a control that represents origin size of the window
        /// Must belong to the window
        /// </summary>
        public Control Placeholder { get; set; }
        /// <summary>
        /// Control content that is bigger then the origin size
        /// Must belong to the window
        /// </summary>
        public Control Placetaker { get; set; }

        /// <summary>
        /// Default method that resizes the window to fit Placetaker
        /// </summary>
        public void ResizeToFitControl()
        {
            // check arguments
            if(this.Placeholder == null)
            {
                // The placeholder is required, but Window is not checked and must be set before
                // this call.
                throw new InvalidOperationException("Place holder must be specified");
            }
            // With no content to fit, the window is left unchanged.
            if (this.Placetaker == null)
            {
                return;
            }

            // calculate the size difference
            int dW = Placetaker.Width - Placeholder.ClientSize.Width;
            // Growth is measured against the placeholder's client area. For example, a 500x300
            // content in a 400x250 placeholder adds 100 to the window's width and 50 to its
            // height.
            int dH = Placetaker.Height - Placeholder.ClientSize.Height;

            // increase window height and width
            Size newWindowSize = new Size(Window.Width + dW, Window.Height + dH);
            // set minimum size
            Window.MinimumSize = newWindowSize;
            // resize
            Window.SetBounds(0, 0, newWindowSize.Width, newWindowSize.Height, BoundsSpecified.Size);
        }
    }
   
}
