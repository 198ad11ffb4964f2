using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using stdole;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using FOG.GraphControls.Controls.Layout.Base;
using IPoint = ESRI.ArcGIS.Geometry.IPoint;
using IEnvelope = ESRI.ArcGIS.Geometry.IEnvelope;
using EnvelopeClass = ESRI.ArcGIS.Geometry.EnvelopeClass;

namespace FOG.GraphControls.Controls.Layout
{
    /// <summary>
    /// Provides a base class for <c>IElement</c> implementations to be able to draw into print context and graphical files like pdf, jpg, etc.
    /// </summary>
    /// <remarks>
    /// The most problematic part was to make the support for .PDF creation which needed the substantially large raster rendered to be divided into smaller chunks.
    /// Hints for the solution which I mostly followed
    /// http://forums.arcgis.com/threads/49411-Output-PDF-Bitmap-Elements-jaggered
    /// http://www.codeproject.com/Tips/1032871/Export-a-scalable-and-high-quality-Complex-Bitmap
    /// </remarks>
    public abstract class BaseLongitudinalProfileBitmapElement : BaseLongitudinalProfileElement
    {
        /// <summary>
        /// <c>gdi32</c> command description in visualstudio help:
        /// <para>Retrieves device-specific information for the specified device.</para>
        /// For pixels count description, visit:
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd183539(v=vs.85).aspx
        /// For object type, visit:
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd144877(v=vs.85).aspx#DC_PEN
        /// </summary>
        public const Int32 LOGPIXELSX = 88;

        /// <summary>
        /// <c>gdi32</c> command description in visualstudio help:
        /// <para>Retrieves device-specific information for the specified device.</para>
        /// For pixels count description, visit:
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd183539(v=vs.85).aspx
        /// For object type, visit:
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd144877(v=vs.85).aspx#DC_PEN
        /// </summary>
        public const Int32 LOGPIXELSY = 90;

        //http://forums.arcgis.com/threads/49411-Output-PDF-Bitmap-Elements-jaggered
        //http://www.codeproject.com/Tips/1032871/Export-a-scalable-and-high-quality-Complex-Bitmap
        //http://stackoverflow.com/questions/1999541/how-to-convert-an-ipicturedisp-object-into-an-ipicture-object
        //http://www.codeproject.com/Articles/19765/IPicture-and-C

        /// <summary>
        /// Defines maximal size which we do not need to split into smaller rectangles during rasterization
        /// </summary>
        private const Int32 NOT_BIG_DEVICE_RECTANGLE_SIZE = 500;

        /// <summary>
        /// Defines size which is critical and needs immediate splitting without really trying to create a bitmap
        /// </summary>
        private const Int32 HUGE_DEVICE_RECTANGLE_SIZE = 3000;

        /// <summary>
        /// Defines the boundary of the image added due to issue with internal boundary of the element.
        /// </summary>
        public const Double IMAGE_BOUNDARY_IN_POINTS = 42.0;
        /// <summary>
        /// Combined with the user temp folder on each load; every tile reuses this one file name,
        /// and each write is imported and deleted before the next tile.
        /// </summary>
        private const String BITMAP_FILE_PATH = "FOGBitmapTmp.bmp";

        /// <summary>
        /// Uses GDI API call to obtain device resolution, X or Y, given in the <c>nIndex</c>
        /// http://stackoverflow.com/questions/13079122/getdevicecaps-on-linux-platform-apis-doing-and-differently-work
        /// </summary>
        /// <param name="hDC">Valid HANDLE to DC</param>
        /// <param name="nIndex">Must be one of: LOGPIXELSX or LOGPIXELSY</param>
        /// <returns><c>Int32</c> representing number of pixels in X or in Y per inch. Usually both produce the same result.</returns>
        [DllImport("gdi32", SetLastError = true, ExactSpelling = true)]
        public static extern Int32 GetDeviceCaps(
            Int32 hDC, // handle to DC
            Int32 nIndex // index of capability
        );

        /// <summary>
        /// Internal element
        /// </summary>
        protected readonly IPictureElement m_internalElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLongitudinalProfileBitmapElement"/> class.
        /// </summary>
        protected BaseLongitudinalProfileBitmapElement()
            : base()
        { 
            // One picture element serves every tile. Each tile replaces its geometry and picture
            // before drawing, so tiles are drawn strictly one after another.
            m_internalElement = new BmpPictureElement();
            ((IElementProperties)m_internalElement).Name = "internal";
        }

        /// <summary>
        /// Draws the visible part of the target rectangle through the internal picture element,
        /// splitting large rasters into smaller ones when a bitmap cannot be allocated.
        /// </summary>
        /// <param name="display"><see cref="IDisplay"/></param>
        /// <param name="targetDeviceRectangle">targetDeviceRectangle</param>
        /// <param name="trackCancel">trackCancel</param>
        protected void DrawViaPictureElement(
            IDisplay display,
            Rectangle targetDeviceRectangle,
            ITrackCancel trackCancel)
        {
            // Only the part of the target inside the device clip box is rasterized; the rest of
            // the target never gets a bitmap.
            Rectangle visibleTargetDeviceRectanglePart = GetVisibleTargetDeviceRectanglePart(display, targetDeviceRectangle);

            //There must be some significant part visible, recursion ends -> we have a good enough rectangle to draw
            if (visibleTargetDeviceRectanglePart.IsEmpty)
            {
                return; //no pixels are visiblie, finalzing the recursion
            }

            // The top-level call starts with zero shifts. The shifts grow only for the second half
            // of each split.
            DrawToDevicePart(display, targetDeviceRectangle, visibleTargetDeviceRectanglePart, 0, 0, trackCancel);
        }

        /// <summary>
        /// The element's extent on the display, in device pixels.
        /// </summary>
        protected Rectangle GetTargetRectangle(IDisplay display)
        {
            int left, top, right, bottom;
            display.DisplayTransformation.FromMapPoint(m_extent.UpperLeft, out left, out top);
            display.DisplayTransformation.FromMapPoint(m_extent.LowerRight, out right, out bottom);
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// Intersection of the target with the device clip bounds, truncated to whole pixels.
        /// Rectangle.Intersect yields an empty rectangle when they do not overlap.
        /// </summary>
        static private Rectangle GetVisibleTargetDeviceRectanglePart(IDisplay display, Rectangle targetDeviceRectangle)
        { 
IntPtr hDC = new IntPtr(display.hDC);
using (Graphics graphics = Graphics.FromHdc(hDC))
{
    //Later:
    //http://support.esri.com/en/knowledgebase/techarticles/details/3265
    Rectangle displayRectangleNoBoundaries = Rectangle.FromLTRB(
        (Int32)graphics.VisibleClipBounds.Left,
        (Int32)graphics.VisibleClipBounds.Top,
        (Int32)graphics.VisibleClipBounds.Right,
        (Int32)graphics.VisibleClipBounds.Bottom);
            Rectangle visibleTargetDeviceRectanglePart = Rectangle.Intersect(targetDeviceRectangle, displayRectangleNoBoundaries);
            return visibleTargetDeviceRectanglePart;
        }
        }

        /// <summary>
        /// Rasterizes one visible part into a bitmap and draws it through the internal element.
        /// When no bitmap is obtained, the part is halved along its longer side with overlap, and
        /// each half is drawn recursively. shiftRight and shiftUp are map-unit offsets subtracted
        /// from the part's extent.
        /// </summary>
        private void DrawToDevicePart(
            IDisplay display,
            Rectangle targetDeviceRectangle,
            Rectangle visibleTargetDeviceRectanglePart,
            Double shiftRight,
            Double shiftUp,
            ITrackCancel trackCancel)
        { 
            Double displayResolutionInPoints = display.DisplayTransformation.Resolution;
            // Scale between device pixels and drawing units. For example, resolution 600 gives 6,
            // so one drawing unit covers 6 device pixels.
            Single printerDpi = (Single)(displayResolutionInPoints / 100); //increace of this value increases rectangle split rate -> still /150 was producing mistakes

            //3 Mb ~ 1000x1000 -> see also detection of full extent based on `Clip box`
            Bitmap displayRectBmp = null;

            try
            {
                // 9,000,000 is 3000 x 3000 pixels, about 36 MB in the default 32 bpp format.
                // Larger parts skip allocation and go straight to splitting.
                if (visibleTargetDeviceRectanglePart.Width * visibleTargetDeviceRectanglePart.Height < 9000000) 
                {
                    displayRectBmp = new Bitmap(visibleTargetDeviceRectanglePart.Width, visibleTargetDeviceRectanglePart.Height);                        
                }
            }
            catch
            {
                // A failed allocation is handled like an oversized part and leads to the split
                // below.
                displayRectBmp = null;
            }

            if (displayRectBmp == null)
            {
                // When no bitmap was obtained and both sides are under 500 pixels, this part is
                // left undrawn and the recursion stops here.
                if (visibleTargetDeviceRectanglePart.Width < BaseLongitudinalProfileBitmapElement.NOT_BIG_DEVICE_RECTANGLE_SIZE &&
                    visibleTargetDeviceRectanglePart.Height < BaseLongitudinalProfileBitmapElement.NOT_BIG_DEVICE_RECTANGLE_SIZE)
                {
                    return;
                }
                //there may be some allocating problems #88
                if (visibleTargetDeviceRectanglePart.Width > visibleTargetDeviceRectanglePart.Height)
                {
                    Int32 halfWidth = visibleTargetDeviceRectanglePart.Width / 2; 
                    
                    // Split points are snapped to whole drawing units and moved 15 units past the
                    // middle each way, which gives 30 units of overlap. Example: width 4000 and
                    // printerDpi 6 give halfWidth 2000, or 333 units. The left part is then 348 *
                    // 6 = 2088 px wide, and the right part starts 318 * 6 = 1908 px in and is 2092
                    // px wide, an overlap of 180 px.
                    Int32 halfWithLeftOverlapping = (Int32)(((Int32)(halfWidth / printerDpi) + 15) * printerDpi);
                    Int32 halfWithRightOverlapping = (Int32)(((Int32)(halfWidth / printerDpi) - 15) * printerDpi);

                    // The right part is drawn with shiftRight raised by IMAGE_BOUNDARY_IN_POINTS /
                    // resolution, e.g. 42 / 600 = 0.07. Shifts accumulate through nested splits.
                    Int32 rightPart_Left = visibleTargetDeviceRectanglePart.X + halfWithRightOverlapping;
                    Int32 rightPart_Width = visibleTargetDeviceRectanglePart.Width - halfWithRightOverlapping;

                    //splitting into left and right until a good enough rectangle is found
                    //от ляво
                    DrawToDevicePart(
                        display,
                        targetDeviceRectangle,
                        new Rectangle(
                            visibleTargetDeviceRectanglePart.X, 
                            visibleTargetDeviceRectanglePart.Y,
                            halfWithLeftOverlapping,
                            visibleTargetDeviceRectanglePart.Height),
                            shiftRight, shiftUp,
                            trackCancel);
                    //отдясно
                    
                    DrawToDevicePart(
                        display,
                        targetDeviceRectangle,
                        new Rectangle(
                            rightPart_Left,
                            visibleTargetDeviceRectanglePart.Y,
                            rightPart_Width,
                            visibleTargetDeviceRectanglePart.Height),
                        shiftRight + IMAGE_BOUNDARY_IN_POINTS / displayResolutionInPoints, shiftUp,
                            trackCancel);
                    return;
                }

                Int32 halfHeight = visibleTargetDeviceRectanglePart.Height / 2;
                    
                
                // Same snapping as for width: the first part is 15 units taller than the half, and
                // the second part starts 15 units before the half.
                Int32 halfHeightBottomOverlapping = (Int32)(((Int32)(halfHeight / printerDpi) + 15) * printerDpi);
                Int32 halfHeigthBottomOverlapping = (Int32)(((Int32)(halfHeight / printerDpi) - 15) * printerDpi);

                // The second part likewise adds 42 / resolution to shiftUp.
                Int32 spPart_Left = visibleTargetDeviceRectanglePart.Y + halfHeigthBottomOverlapping;
                Int32 spPart_Height = visibleTargetDeviceRectanglePart.Height - halfHeigthBottomOverlapping;

                //от долу
                DrawToDevicePart(
                    display,
                    targetDeviceRectangle,
                    new Rectangle(
                        visibleTargetDeviceRectanglePart.X,
                        visibleTargetDeviceRectanglePart.Y,
                        visibleTargetDeviceRectanglePart.Width,
                        halfHeightBottomOverlapping),
                    shiftRight, shiftUp,
                    trackCancel);
                //Отгоре
                
                DrawToDevicePart(
                    display,
                    targetDeviceRectangle,
                    new Rectangle(
                        visibleTargetDeviceRectanglePart.X,
                        spPart_Left,
                        visibleTargetDeviceRectanglePart.Width,
                        spPart_Height),
                    shiftRight, shiftUp + IMAGE_BOUNDARY_IN_POINTS / displayResolutionInPoints,
                        trackCancel);
                return; //finishing the recursion
            } 

            // use the same spatial reference for all layers in the image
            IPoint topLeft = display.DisplayTransformation.ToMapPoint(visibleTargetDeviceRectanglePart.Left, visibleTargetDeviceRectanglePart.Top); ;
            IPoint bottomRight = display.DisplayTransformation.ToMapPoint(visibleTargetDeviceRectanglePart.Right, visibleTargetDeviceRectanglePart.Bottom);
            IEnvelope extent = new EnvelopeClass
            {
                SpatialReference = Geometry.SpatialReference
            };
            // The shifts are subtracted from both corners. This moves the picture extent left and
            // down by the accumulated amount without changing its size.
            extent.PutCoords(topLeft.X - shiftRight, topLeft.Y - shiftUp, bottomRight.X - shiftRight, bottomRight.Y - shiftUp);
            ((IElement)m_internalElement).Geometry = extent;

            //Pixel offset is passed to be considered when transmitting based on offset
            Rectangle drawingDestinationRectangle = Rectangle.FromLTRB(
                0, 0,
                (Int32)(targetDeviceRectangle.Width / printerDpi),
                (Int32)(targetDeviceRectangle.Height / printerDpi));

            //IMPORTANT: INSTEAD OF MULTIPLYING THE MATRIX BY
            //global displayTransformation.Transform(ref matrixElements, esriTransformDirection.esriTransformReverse);
            //THE MATRIX IS MULTIPLIED BY THIS millimeterRelatedResolution.
            using (Graphics memoryRectMapper = Graphics.FromImage(displayRectBmp))
            {
                // With this scale, a rectangle given in drawing units covers printerDpi times as
                // many bitmap pixels. The destination size is the whole target divided by
                // printerDpi, e.g. 6000 px / 6 = 1000 units.
                memoryRectMapper.ScaleTransform(printerDpi, printerDpi);
                // This is the origin of the whole target relative to this part, in drawing units.
                // For example, target X 100 and part X 2188 give (100 - 2188) / 6 = -348, so the
                // bitmap holds only the slice of the target under this part.
                drawingDestinationRectangle.X = (Int32)((targetDeviceRectangle.X - visibleTargetDeviceRectanglePart.X) / printerDpi);
                drawingDestinationRectangle.Y = (Int32)((targetDeviceRectangle.Y - visibleTargetDeviceRectanglePart.Y) / printerDpi);
                // false: symbols are not scaled on this path.
                DrawToCustomRectangle(memoryRectMapper, drawingDestinationRectangle, false);
            }
                
            // LoadBitmapToInternalElement disposes displayRectBmp, so it must not be used after
            // this line.
            LoadBitmapToInternalElement(displayRectBmp);
            ((IElement)m_internalElement).Draw(display, trackCancel);
        }

        /// <summary>
        /// Takes ownership of drawingBuffer and disposes it after saving. The picture passes
        /// through a temporary BMP file, which is deleted once imported.
        /// </summary>
        private void LoadBitmapToInternalElement(Image drawingBuffer)
        {
            //not to load ESRI image name causing recursive drawing in block #74, #76
            m_internalElement.SavePictureInDocument = false; //when drawing to drawableElement

            String tmpFile = Path.Combine(Path.GetTempPath(), BaseLongitudinalProfileBitmapElement.BITMAP_FILE_PATH);
            drawingBuffer.Save(tmpFile, ImageFormat.Bmp);
            drawingBuffer.Dispose();
            m_internalElement.ImportPictureFromFile(tmpFile);
            File.Delete(tmpFile);
        }

        /// <summary>
        /// No one uses this method. After some tests it is obvious it produces no better result than virtual image drawing.
        /// </summary>
        /// <param name="display">display</param>
        /// <param name="rectangleToDrawInto">rectangleToDrawInto</param>
        /// <param name="trackCancel">trackCancel</param>
        private void DrawDirect(IDisplay display, Rectangle rectangleToDrawInto, ITrackCancel trackCancel)
        {
            //Scalable device context devices supports dpi::
            //http://social.msdn.microsoft.com/Forums/en-US/bca8403f-4112-483c-9256-779eb2db5a5e/scalingbestfit-to-page-in-printing-solution;
            //http://social.msdn.microsoft.com/Forums/en-US/55c75b8a-5199-4173-9dd0-8adb3c1c448f/graphic-devicecxt-scalability-printing-solution?forum=winappswithcsharp
            //http://stackoverflow.com/questions/2565405/printing-dpi-issue/5187642#5187642.
            Double displayResolutionInPoints = display.DisplayTransformation.Resolution;
            Single drawingResolution = (Single)(displayResolutionInPoints / 150); //increace of this value increases rectangle split rate
            if (drawingResolution < 1)
            {
                drawingResolution = 1;
            }

            Rectangle drawingDestinationRectangle = Rectangle.FromLTRB(0, 0, (Int32)(rectangleToDrawInto.Width / drawingResolution), (Int32)(rectangleToDrawInto.Height / drawingResolution));

            IntPtr hDC = new IntPtr(display.hDC);
            using (Graphics graphics = Graphics.FromHdc(hDC))
            {
                //Later:
//http://support.esri.com/en/knowledgebase/techarticles/details/3265
Rectangle displayRectangleNoBoundaries = Rectangle.FromLTRB(
    (Int32)graphics.VisibleClipBounds.Left,
    (Int32)graphics.VisibleClipBounds.Top,
    (Int32)graphics.VisibleClipBounds.Right,
    (Int32)graphics.VisibleClipBounds.Bottom);
                Rectangle visibleRTDCissoidPart = Rectangle.Intersect(rectangleToDrawInto, displayRectangleNoBoundaries);
                Bitmap displayRectBmp = new Bitmap(visibleRTDCissoidPart.Width, visibleRTDCissoidPart.Height, graphics);
                using (Graphics memoryRectMapper = Graphics.FromImage(displayRectBmp))
                {
                    memoryRectMapper.ScaleTransform(drawingResolution, drawingResolution);
                    drawingDestinationRectangle.X = (Int32)((rectangleToDrawInto.X - visibleRTDCissoidPart.X) / drawingResolution);
                    drawingDestinationRectangle.Y = (Int32)((rectangleToDrawInto.Y - visibleRTDCissoidPart.Y) / drawingResolution);
                    DrawToCustomRectangle(memoryRectMapper, drawingDestinationRectangle, true);
                }
                graphics.DrawImage(displayRectBmp, visibleRTDCissoidPart);
                displayRectBmp.Dispose();
            }          
        }

        /// <summary>
        /// This class does the trick to convert a <c>Bitmap</c> into a <c>IPictureDisp</c> for the element
        /// </summary>
        protected sealed class ConvertImage : AxHost
        {
            /// <summary>
            /// Constructor prevents instanciation
            /// </summary>
            private ConvertImage()
                : base(null)
            { }

            /// <summary>
            /// Converts an <c>Image</c> into a <c>IPictureDisp</c> object
            /// </summary>
            /// <param name="image">image to be converted</param>
            /// <returns>converted picture object</returns>
            public static IPictureDisp Convert(Image image)
            {
                // GetIPictureDispFromPicture is a protected static member of AxHost and is
                // reachable here only because ConvertImage derives from it.
                return (IPictureDisp)GetIPictureDispFromPicture(image);
            }
        }

        /// <summary>
        /// Draws the method which derived classes implement to allow autogenerated virtual bitmap buffer
        /// </summary>
        /// <param name="graphics">Graphics context</param>
        /// <param name="fontScaledTargetDeviceRectangle">Drawing rectangle in the appropriately scaled units after possible GDI API font scaling</param>
        /// <param name="scaleSymbols">Indicates whether symbols should be scaled</param>
        protected abstract void DrawToCustomRectangle(Graphics graphics, Rectangle fontScaledTargetDeviceRectangle, Boolean scaleSymbols);
    }
}
