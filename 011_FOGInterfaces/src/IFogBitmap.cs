/*
 * Wraps a System.Drawing Bitmap. Creation methods cover a given size and color, a default bitmap
 * or a transparent background, each with an overload that takes a Graphics. It also exposes an
 * integer bitmap handle, a size comparison, a Graphics factory, a transparency call that takes
 * pixel coordinates, and Dispose.
 */
using System.Drawing;

namespace FOG.Interfaces
{
    public interface IFogBitmap
    {
        Bitmap Bitmap { get; set; }

        void CreateBitmap(Size size, Color color);
        void CreateBitmap(Size size, Color color, Graphics graphics);
        void CreateDefaultBitmap();
        void CreateDefaultBitmap(Graphics graphics);
        void CreateTransparentBitmap(Size size, Graphics graphics);
        void CreateTransparentBitmap(Size size);
        void Dispose();
        int Hbitmap { get; }
        bool IsSameSize(int width, int height);
        bool IsTransparentBackground { get; set; }
        Graphics MakeGraphics();
        void MakeTransparent(int xPixel, int yPixel);
    }
}
