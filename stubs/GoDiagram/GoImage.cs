// Plain stand-in for GoDiagram (Northwoods.Go): a picture drawn into its bounds.
using System.Drawing;
using System.Windows.Forms;

namespace Northwoods.Go
{
    public class GoImage : GoObject
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; Changed(); }
        }

        public ImageList ImageList { get; set; }

        public int Index
        {
            get { return ImageList == null || image == null ? -1 : ImageList.Images.IndexOf(image); }
            set { Image = ImageList != null && value >= 0 && value < ImageList.Images.Count ? ImageList.Images[value] : null; }
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (image != null)
            {
                g.DrawImage(image, Bounds);
            }
        }
    }
}
