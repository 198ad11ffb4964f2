/*
 * Exports the ArcMap page layout of the current document to a PDF file through the ArcObjects PDF
 * exporter, optionally as a geospatial PDF with layers and feature attributes. Callers set
 * PdfFilePath, Overwrite and ExportDpi, then call Export or ExportToMultilayerPdf, which both feed
 * the same private routine. That routine switches the document to layout view, scales the layout's
 * export frame to the requested resolution, and draws the layout into the exporter's device
 * context. It reports progress on the application status bar through a forwarding progressor.
 */
using System;
using System.IO;
using System.Threading;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Output;

namespace FOG.Common.Utilities
{
    public class PageLayoutToPdfExporter
    {
        public const string ExportPdfProgId = "esriOutput.ExportPDF";

        /// <summary>
        /// Supplies the MxDocument and Application that the export reads.
        /// </summary>
        private ApplicationContext m_appContext;

        public PageLayoutToPdfExporter(ApplicationContext context)
        {
            m_appContext = context;
        }

        public string PdfFilePath
        { get; set; }

        public bool Overwrite
        { get; set; }

        public int ExportDpi
        { get; set; }

        public void ExportToMultilayerPdf()
        {
            Export(PdfFilePath, Overwrite, ExportDpi, true);
        }

        public void Export()
        {
            Export(PdfFilePath, Overwrite, ExportDpi, false);
        }

        /// <summary>
        /// If the file exists and Overwrite is false, the call ends silently with no export and no
        /// error; if Overwrite is true, the file is deleted first.
        /// </summary>
        private void Export(string pdfFilePath, bool overwrite, int exportDpi, bool exportWithLayers)
        {
            if (File.Exists(pdfFilePath))
            {
                if (!overwrite)
                    return;

                FileSystemContext.Default.DeleteFile(pdfFilePath);
            }

            // Instantiate PDF exporter class
            var exporter = InstantiateInternalExporter();
            IMxDocument mxDoc = m_appContext.MxDocument;
            IPageLayout pageLayout = mxDoc.PageLayout;
            var mapActiveView = (IActiveView)mxDoc.FocusMap;
            var layoutActiveView = (IActiveView)pageLayout;
            double screenDpi = mapActiveView.ScreenDisplay.DisplayTransformation.Resolution;
            // Pixel coordinates are scaled only when the export resolution exceeds the screen's;
            // e.g. a 96 dpi screen and ExportDpi 300 give 300/96 = 3.125, so a frame spanning
            // 0..1000 becomes 0..3125. At or below screen dpi the factor stays 1.
            double exportFactor = screenDpi < exportDpi ? exportDpi / screenDpi : 1;

            // Ensure Current View is Layout View
            if (pageLayout != mxDoc.ActiveView)
                mxDoc.ActiveView = (IActiveView)pageLayout;

            // Get Export Frame
            tagRECT rect = layoutActiveView.ExportFrame;
            // The same scaled rectangle is given to the exporter as PixelBounds and to Output, so
            // both work in one pixel frame.
            tagRECT rectInPixels = new tagRECT
            {
                left = (int)(rect.left * exportFactor),
                right = (int)(rect.right * exportFactor),
                top = (int)(rect.top * exportFactor),
                bottom = (int)(rect.bottom * exportFactor),
            };
            IEnvelope deviceFrame = new EnvelopeClass();
            deviceFrame.PutCoords(rectInPixels.left, rectInPixels.top, rectInPixels.right, rectInPixels.bottom);
            exporter.PixelBounds = deviceFrame;
            exporter.Resolution = exportDpi;
            exporter.ExportFileName = pdfFilePath;
            ((IExportPDF)exporter).EmbedFonts = true;
            // Only the multilayer path turns on the geospatial layers-and-attributes option; both
            // paths embed fonts.
            if (exportWithLayers)
                ((IExportPDF2)exporter).ExportPDFLayersAndFeatureAttributes = esriExportPDFLayerOptions.esriExportPDFGeospatialPDF;

            // show progress bar in status bar
            IApplication app = m_appContext.Application;
            // The progress range is the scaled frame height in pixels, stepping by 1; e.g. a
            // height of 3125 gives a range of 0..3125.
            app.StatusBar.ShowProgressBar(string.Empty, 0, (rectInPixels.bottom - rectInPixels.top), 1, true);

            // Export
            ITrackCancel trackCancel = new CancelTrackerClass();
            // With both cancel triggers off, a mouse click or key press does not stop the export
            // while Output runs.
            trackCancel.CancelOnClick = trackCancel.CancelOnKeyPress = false;
            IStepProgressor stepProgressor = app.StatusBar.ProgressBar;
            
            // wrap the esri progressor
            var stepProgressorWrapper = new ProgressorWrapper(stepProgressor);
            // The tracker reports progress through the wrapper, which forwards each call to the
            // status bar progressor.
            trackCancel.Progressor = stepProgressorWrapper;
            int hDC;
            try
            {
                // These two pauses add a fixed 2.2 seconds before the layout is drawn into the
                // exporter's device context.
                Thread.Sleep(2000);

                hDC = exporter.StartExporting();

                Thread.Sleep(200);

                layoutActiveView.Output(hDC, exportDpi, ref rectInPixels, null, trackCancel);
            }
            finally
            {
                // Finish export and cleanup (save to pdf)
                exporter.FinishExporting();
                // The finally block ensures that FinishExporting and Cleanup run even if
                // StartExporting or Output throws. Any such exception then propagates to the
                // caller before the progress bar is hidden.
                exporter.Cleanup();
            }

            // Hide Progressor bar
            stepProgressor.Position = stepProgressor.MaxRange;
            // The bar is filled to its maximum and held for 0.8 seconds before it is hidden.
            Thread.Sleep(800);
            stepProgressorWrapper.Hide();
            trackCancel.Reset();
            app.StatusBar.HideProgressBar();

            CommonUtils.ReleaseComObject(exporter);
        }

        /// <summary>
        /// Instantiates esriOutput.ExportPDF. This is a class in esriOutput.dll that implements IExport.
        /// </summary>
        /// <returns>Activated COM object</returns>
        private static IExport InstantiateInternalExporter()
        {
            return (IExport)new ExportPDFClass();
        }

        #region Nested types

        /// <summary>
        /// Forwards each IStepProgressor member to the wrapped status bar progressor; it also
        /// counts steps, resetting the count on Show.
        /// </summary>
        private sealed class ProgressorWrapper : IStepProgressor, IProgressor
        {
            private readonly IStepProgressor m_progressor;
            private int m_stepCount;

            public ProgressorWrapper(IStepProgressor progressor)
            {
                m_stepCount = 0;
                m_progressor = progressor;
            }

            #region IStepProgressor Members

            public void Hide()
            {
                m_progressor.Hide();
            }

            public string Message
            {
                get
                {
                    return m_progressor.Message;
                }
                set
                {
                    m_progressor.Message = value;
                }
            }

            public void Show()
            {
                m_stepCount = 0;
                m_progressor.Show();
            }

            public void Step()
            {
                ++m_stepCount;
                m_progressor.Step();
            }

            public int MaxRange
            {
                get
                {
                    return m_progressor.MaxRange;
                }
                set
                {
                    m_progressor.MaxRange = value;
                }
            }

            public int MinRange
            {
                get
                {
                    return m_progressor.MinRange;
                }
                set
                {
                    m_progressor.MinRange = value;
                }
            }

            public int OffsetPosition(int offsetValue)
            {
                return m_progressor.OffsetPosition(offsetValue);
            }

            public int Position
            {
                get
                {
                    return m_progressor.Position;
                }
                set
                {
                    m_progressor.Position = value;
                }
            }

            public int StepValue
            {
                get
                {
                    return m_progressor.StepValue;
                }
                set
                {
                    m_progressor.StepValue = value;
                }
            }

            #endregion
        }

        #endregion
    }
}
