/*
 * Wraps a System.Drawing Bitmap together with a native GDI bitmap handle that is created only when
 * first asked for, so callers can draw through GDI+ or pass on a handle. The Bitmap setter
 * replaces the held image, disposing the previous image and handle first and optionally keying out
 * the color of its top-left pixel. The CreateBitmap overloads clamp the size, reuse an image of
 * equal size and clear it, and fall back to a 1 by 1 transparent image on failure. The resource
 * helpers load an image from a type's assembly or its base type's assembly.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace FOG.Common
{
    public sealed class FogBitmap : IFogBitmap
    {
        /// <summary>
        /// Width and height are accepted from 1 up to these maxima; CreateBitmap replaces any
        /// dimension outside that range with the default of 1, each axis on its own.
        /// </summary>
        public const int MAX_BITMAP_X_SIZE = 30000;
        public const int MAX_BITMAP_Y_SIZE = 30000;
        public const int DEFAULT_BITMAP_X_SIZE = 1;
        public const int DEFAULT_BITMAP_Y_SIZE = 1;
        /// <summary>
        /// Native handle made from m_bitmap by GetHbitmap on demand; zero means none yet, and a
        /// non-zero handle is freed with DeleteObject.
        /// </summary>
        private IntPtr m_hBitmap = IntPtr.Zero;
        private Bitmap m_bitmap;
        /// <summary>
        /// Read only when an image is assigned, so it must be set before Bitmap to take effect;
        /// changing it later leaves the current image as it is.
        /// </summary>
        private bool m_transparentBackground;

        public FogBitmap()
        {
        }
        public FogBitmap(Bitmap bitmap)
        {
            this.Bitmap = bitmap;
        }

        #region IFogBitmap Members

        public Bitmap Bitmap
        {
            get { return m_bitmap; }
            set
            {
                // Assigning the image already held does nothing, which lets CreateBitmap reuse its
                // image without disposing it; any other value first releases the old image and
                // handle.
                if (m_bitmap == null || !m_bitmap.Equals(value))
                {
                    Dispose();
                    m_bitmap = value;
                    if (m_transparentBackground && m_bitmap != null)
                    {
                        // The top-left pixel's color becomes transparent throughout the image.
                        m_bitmap.MakeTransparent(m_bitmap.GetPixel(0, 0));
                    }
                }
            }
        }
        public bool IsTransparentBackground
        {
            get { return m_transparentBackground; }
            set { m_transparentBackground = value; }
        }

        #endregion

        /// <summary>
        /// Returns null when no image is held; the caller must dispose the returned Graphics.
        /// </summary>
        public Graphics MakeGraphics()
        {
            if (m_bitmap != null)
            {
                return Graphics.FromImage(Bitmap);
            }

            return null;
        }
        /// <summary>
        /// Leaves the object reusable with no image: both resources are released, then the fields
        /// are reset, and errors are only traced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (m_bitmap != null)
                    m_bitmap.Dispose();

                if (m_hBitmap.ToInt32() != 0)
                    DeleteObject(m_hBitmap);

                m_bitmap = null;
                m_hBitmap = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Creates the handle on first read and returns the cached one afterwards; gives 0 when no
        /// image is held.
        /// </summary>
        public int Hbitmap
        {
            get
            {
                if (m_bitmap == null)
                    return 0;

                if (m_hBitmap.ToInt32() == 0)
                    UpdateHBitmap();

                return m_hBitmap.ToInt32();
            }
        }
        /// <summary>
        /// Changes the held image in place, then makes a new handle from it so the handle shows the
        /// transparency.
        /// </summary>
        public void MakeTransparent(int xPixel, int yPixel)
        {
            if (m_bitmap != null)
                m_bitmap.MakeTransparent(m_bitmap.GetPixel(xPixel, yPixel));
            UpdateHBitmap();
        }
        public void CreateBitmap(Size size, Color color)
        {
            this.CreateBitmap(size, color, null);
        }
        /// <summary>
        /// Example: a size of 0 by 500 yields a 1 by 500 image, and 40000 by 40000 yields 1 by 1.
        /// When graphics is given, a new image takes that surface's resolution. Any exception falls
        /// back to a 1 by 1 transparent image.
        /// </summary>
        public void CreateBitmap(Size size, Color color, Graphics graphics)
        {
            try
            {
                int bitmapWidth = size.Width;
                int bitmapHeight = size.Height;

                if (bitmapWidth <= 0 || bitmapWidth > MAX_BITMAP_X_SIZE)
                    bitmapWidth = DEFAULT_BITMAP_X_SIZE;

                if (bitmapHeight <= 0 || bitmapHeight > MAX_BITMAP_Y_SIZE)
                    bitmapHeight = DEFAULT_BITMAP_Y_SIZE;

                Bitmap bitmap;

                // An existing bitmap of the same size is reused and only cleared, keeping the
                // object; its cached handle is released and created again on the next read.
                if (m_bitmap != null && m_bitmap.Size.Width == bitmapWidth &&
                    m_bitmap.Size.Height == bitmapHeight)
                {
                    bitmap = m_bitmap;
                    if (m_hBitmap != IntPtr.Zero)
                    {
                        DeleteObject(m_hBitmap);
                        m_hBitmap = IntPtr.Zero;
                    }
                }
                else
                {
                    if (graphics != null)
                    {
                        bitmap = new Bitmap(bitmapWidth, bitmapHeight, graphics);
                    }
                    else
                    {
                        bitmap = new Bitmap(bitmapWidth, bitmapHeight);
                    }
                }

                using (Graphics drawGraphics = Graphics.FromImage(bitmap))
                {
                    drawGraphics.Clear(color);
                }

                // Goes through the setter, so a newly made image replaces and disposes the old one
                // while a reused image is kept.
                Bitmap = bitmap;
            }
            catch (Exception)
            {
                CreateDefaultBitmap(null);
            }
        }
        public void CreateTransparentBitmap(Size size)
        {
            this.CreateBitmap(size, Color.Transparent);
        }
        public void CreateTransparentBitmap(Size size, Graphics graphics)
        {
            this.CreateBitmap(size, Color.Transparent, graphics);
        }
        public void CreateDefaultBitmap()
        {
            this.CreateDefaultBitmap(null);
        }
        /// <summary>
        /// Makes a 1 by 1 image cleared to transparent, taking the resolution from graphics when
        /// one is given.
        /// </summary>
        public void CreateDefaultBitmap(Graphics graphics)
        {
            if (graphics == null)
            {
                this.CreateBitmap(new Size(DEFAULT_BITMAP_X_SIZE, DEFAULT_BITMAP_Y_SIZE), Color.Transparent);
            }
            else
            {
                this.CreateBitmap(new Size(DEFAULT_BITMAP_X_SIZE, DEFAULT_BITMAP_Y_SIZE), Color.Transparent, graphics);
            }
        }
        /// <summary>
        /// False when no image is held, whatever size is asked for.
        /// </summary>
        public bool IsSameSize(int width, int height)
        {
            if (m_bitmap == null)
                return false;

            return m_bitmap.Width == width && m_bitmap.Height == height;
        }
        /// <summary>
        /// Frees a GDI object handle, such as the one GetHbitmap returns.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);
        private void UpdateHBitmap()
        {
            m_hBitmap = m_bitmap == null ? IntPtr.Zero : m_bitmap.GetHbitmap();
        }
        /// <summary>
        /// Wraps the bitmap in a new FogBitmap, whose Dispose will dispose that bitmap.
        /// </summary>
        public static implicit operator FogBitmap(Bitmap bitmap)
        {
            return new FogBitmap(bitmap);
        }
        /// <summary>
        /// Yields the held image, or null when none is held.
        /// </summary>
        public static implicit operator Bitmap(FogBitmap fogBitmap)
        {
            return fogBitmap.Bitmap;
        }
        #region Helpers

        /// <summary>
        /// Replaces the held image with the named manifest resource; an empty name or a missing
        /// resource assigns null, which still disposes the previous image.
        /// </summary>
        public void LoadFromAssemblyHierarchy(Type type, string bitmapName)
        {
            this.Bitmap = ReadBitmapFromAssemblyHierarchy(type, bitmapName);
        }
        /// <summary>
        /// The name must match a manifest resource name exactly. Only the type's own assembly is
        /// searched, then its direct base type's assembly.
        /// </summary>
        private Bitmap ReadBitmapFromAssemblyHierarchy(Type type, string bitmapName)
        {
            if (string.IsNullOrEmpty(bitmapName))
                return null;

            Bitmap bitampRet = ReadBitmapFromAssembly(type.Assembly, bitmapName);
            if (bitampRet == null && type.BaseType != null)
            {
                bitampRet = ReadBitmapFromAssembly(type.BaseType.Assembly, bitmapName);
            }

            return bitampRet;
        }
        private Bitmap ReadBitmapFromAssembly(Assembly assembly, string bitmapName)
        {
            using (Stream resourceStream = assembly.GetManifestResourceStream(bitmapName))
            {
                if (resourceStream == null)
                    return null;

                // A Bitmap read from a stream may depend on it staying open, so an independent
                // copy is returned before this stream is closed.
                using (Bitmap loaded = new Bitmap(resourceStream))
                {
                    return new Bitmap(loaded);
                }
            }
        }

        #endregion
    }
}
