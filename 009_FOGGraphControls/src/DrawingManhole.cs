/*
 * Declares a manhole drawing type whose constructor takes a template Graphics, a manhole and a
 * view port.
 */
using System.Drawing;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls
{
    public class DrawingManhole
    {
        public DrawingManhole(Graphics templateGraphics, IManholeObject manhole, IViewPort2D viewPort)
        {}
    }

}
