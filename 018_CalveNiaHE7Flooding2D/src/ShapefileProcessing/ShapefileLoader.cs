/*
 * Loads 2D flood model and result data into the ArcMap focus map as styled group layers, and turns
 * timestep layers into PNG frames and an AVI movie. Both loaders follow the same path: a modal
 * dialog picks a name, a folder under the 2D workspace is resolved, a file geodatabase is tried
 * before a shapefile, a projection from polyg.xml is applied, and class-break renderers are set.
 * Result loading also reads config.xml to name one layer per WL_ field. Making a movie takes two
 * calls in order: ExportImagesForMovie writes zero-padded timestep_ PNGs, then MakeMovieFromImages
 * infers the digit width from a file name and runs ffmpeg.exe.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using FOG.Common;
using FOG.Common.ProgressBars;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Output;

using CalveNia.HE7Flooding2D.Utilities;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.ShapefileProcessing
{
    public class ShapefileLoader
    {
        /// <summary>
        /// Map context of the map that had focus when the loader was built; group layers are
        /// searched for and added here even if the user later focuses another map.
        /// </summary>
        private readonly MapContext m_mapContext;
        private readonly ApplicationContext m_appContext;

        /// <summary>
        /// Outline flag passed to the renderer helpers; each loader sets it before styling layers,
        /// so a value from an earlier call is never used.
        /// </summary>
        private bool m_outlineEnabled { get; set; }
                
        /// <summary>
        /// The focus map is read once here, so one loader instance always targets the map that was
        /// active at construction.
        /// </summary>
        public ShapefileLoader()
        {
            m_outlineEnabled = true;
            IMxDocument doc = (IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document;
            IMap currentMap = doc.FocusMap;

            m_appContext = new ApplicationContext(Fog2DStructureContext.Instance.Structure.Application);
            m_mapContext = m_appContext.GetMapContext(currentMap);
        }

        /// <summary>
        /// Opens the model dialog with no preset name.
        /// </summary>
        public void LoadModelShapefileToGroupLayer()
        {
            LoadModelShapefileToGroupLayer(null);
        }

        /// <summary>
        /// Adds one model layer, coloured by equal-interval class breaks on field Z, to the shared
        /// models group. A null or empty name opens a blank dialog, otherwise the dialog is
        /// prefilled; cancelling leaves the map unchanged.
        /// </summary>
        public void LoadModelShapefileToGroupLayer(string modelName)
        {
            // Show modal dialog to get input from user
            LoadModelShapefileForm shapefileForm;
            if (string.IsNullOrEmpty(modelName))
            {
                shapefileForm = new LoadModelShapefileForm();
            }
            else
            {
                shapefileForm = new LoadModelShapefileForm(modelName);
            }

            if (shapefileForm.ShowDialog(m_appContext.ApplicationWnd) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The dialog's name replaces the argument, so the user may have changed the preset
            // name.
            modelName = shapefileForm.ModelName;
            int numberOfClasses = shapefileForm.NumberOfClasses;

            shapefileForm.Close();

            // The model folder is <Workspace2D>\<model name><dir extension>; the geodatabase,
            // shapefile and polyg.xml are all looked up inside it.
            string modelSubdirectory = modelName + Resources.MODEL_DIR_EXTENSION;
            string modelInputDirectory = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, modelSubdirectory);

            string modelGroupLayerName = Resources.GROUP_LAYER_2D_MODELS;

            // Add model to map as group layer
            IMxDocument doc = (IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document;
            // The group is reused by name, so repeated loads collect all models under one group.
            IGroupLayer modelGroupLayer = AddLayerGroupToViewIfNotExists(modelGroupLayerName);

            IFeatureClass modelFeatureClass = null;
            // Model layers are always drawn with outlines; only result loading lets the user
            // switch them off.
            m_outlineEnabled = true;

            // try to load from file geodatabase
            string gdbPath = Path.Combine(modelInputDirectory, "Model2D.gdb");
            // An exception, a null workspace or a missing Topo feature class all lead to the
            // shapefile fallback below.
            bool succeeded = true;
            try
            {
                IWorkspace inputWorkspace = FOG.Common.GdbUtils.OpenWorkspaceFromFile(gdbPath, WorkspaceType.FileGdbWorkspace);
                if (inputWorkspace != null)
                {
                    modelFeatureClass = GdbUtils.OpenFeatureClassFromWorkspace(inputWorkspace, "Topo");
                }
            }
            catch (Exception)
            {
                succeeded = false;
            }

            // if could not load grom gdb try shapefile input
            if (modelFeatureClass == null || !succeeded)
            {
                // The shapefile is <model name><shapefile postfix> in the same folder. An
                // exception here shows its message and ends the load; a null result without an
                // exception is caught by the check below.
                string modelShapefileName = modelName + Resources.MODEL_SHAPEFILE_POSTFIX;

                try
                {
                    modelFeatureClass = GdbUtils.OpenFeatureClassFromShapefile(modelInputDirectory, modelShapefileName);
                }
                catch (Exception e)
                {
                    m_appContext.ShowErrorMessage(e.Message);
                    return;
                }
            }

            // Reached with null when the shapefile helper returns nothing without throwing.
            if (modelFeatureClass == null)
            {
                m_appContext.ShowErrorMessage(String.Format(Resources.ERROR_COULD_NOT_LOAD_MODEL_FROM_DIRECTORY, modelInputDirectory));
                return;
            }

            // load projection from polyg.xml control file
            string polygFilePath = Path.Combine(modelInputDirectory, "polyg.xml");
            // A missing or malformed polyg.xml gives an unknown coordinate system with a warning,
            // and the feature class then keeps its stored reference.
            ISpatialReference spatialReference = GetSpatialReferenceFromPolygFile(polygFilePath);
            // When polyg.xml names a different valid projection, the dataset's stored reference is
            // rewritten on disk before the layer is made.
            AlterSpatialReference(modelFeatureClass, spatialReference);

            // The layer takes the model name as its display name.
            IFeatureLayer modelLayer = CartoUtils.CreateFeatureLayer(modelName, modelFeatureClass);
            if (modelLayer != null)
            {
                // Set color for class breaks renderer, colors are interpolated 
                IRgbColor startColor = new RgbColor();
                IRgbColor endColor = new RgbColor();

                // Class colours are interpolated between these two RGB values, the first class
                // getting the start colour and the last the end colour.
                startColor.Red = 255;
                startColor.Green = 255;
                startColor.Blue = 0;
                endColor.Red = 150;
                endColor.Green = 40;
                endColor.Blue = 0;

                // Create a simple class breaks renderer with equal spacing
                try
                {
                    // Passed by ref so the helper can replace the layer object. A failure only
                    // warns, and the layer is still added without the class breaks.
                    GraphicalUtils.AssignEqualClassBreaksToLayer(ref modelLayer, "Z", numberOfClasses, startColor, endColor, m_outlineEnabled);
                }
                catch (Exception e)
                {
                    m_appContext.ShowWarningMessage(Resources.ERROR_COULD_NOT_ASSIGN_CLASS_BREAKS + " " +
                        Resources.QUESTION_IS_2D_MODEL_DIR + "\n\n" + e.Message);
                }

                // If no layer could be created, nothing is added, but the group is still expanded
                // and the view refreshed.
                modelGroupLayer.Add(modelLayer);
            }

            // expand grouplayer and update view
            modelGroupLayer.Expanded = true;
            // UpdateContents refreshes the table of contents; Refresh then redraws the map so the
            // new layer shows.
            doc.UpdateContents();
            doc.ActivatedView.Refresh();
        }

        public void LoadResultShapefileToGroupLayer()
        {
            LoadResultShapefileToGroupLayer(null);
        }

        /// <summary>
        /// Builds, under the shared results group, a group named after the result folder that holds
        /// a maximum water level layer and a nested group with one layer per output timestep. All
        /// of these layers share the user's legend mapping, so colours mean the same water level in
        /// every timestep.
        /// </summary>
        public void LoadResultShapefileToGroupLayer(string resultName)
        {
            // Show modal dialog to get input from user
            LoadResultShapefileForm resultForm;
            if (string.IsNullOrEmpty(resultName))
            {
                resultForm = new LoadResultShapefileForm();
            }
            else
            {
                resultForm = new LoadResultShapefileForm(resultName);
            }

            if (resultForm.ShowDialog(m_appContext.ApplicationWnd) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // The chosen result folder name is also used below as the name of this result's group
            // layer.
            resultName = resultForm.ResultDirectory;
            ClassBreakColorMapping legendMapping = resultForm.LegendMapping;
            // Unlike model loading, the outline setting comes from the dialog here.
            m_outlineEnabled = resultForm.OutlineEnabled;

            resultForm.Close();

            string resultSubdirectory = resultName + Resources.RESULT_DIR_EXTENSION;
            string resultInputDirectory = Path.Combine(
                Fog2DStructureContext.Instance.Workspace2D,
                resultSubdirectory);

            // read control file and determine start date
            DateTime simulationStart;
            double printInterval;
            string configFilePath = Path.Combine(resultInputDirectory, "config.xml");
            // False when config.xml is missing, cannot be parsed or lacks the start time or print
            // interval; timestep layers are then named by index instead of by time.
            bool useControlfile = GetSimulationStartAndPrintIntervalFromControlFile(configFilePath, out simulationStart, out printInterval);

            string resultName2D = Resources.GROUP_LAYER_2D_RESULTS;

            // Add results to map as group layer
            IMxDocument doc = (IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document;

            // Shared results group, reused by name across loads.
            IGroupLayer sixxLayer = AddLayerGroupToViewIfNotExists(resultName2D);

            IFeatureClass resultFeatureClass = null;

            // try to load from file geodatabase
            string gdbPath = Path.Combine(resultInputDirectory, "Result2D.gdb");
            bool succeeded = true;
            try
            {
                IWorkspace inputWorkspace = FOG.Common.GdbUtils.OpenWorkspaceFromFile(gdbPath, WorkspaceType.FileGdbWorkspace);
                if (inputWorkspace != null)
                {
                    // Results are read from the Topo_decimated feature class in Result2D.gdb.
                    resultFeatureClass = GdbUtils.OpenFeatureClassFromWorkspace(inputWorkspace, "Topo_decimated");                    
                }
            }
            catch (Exception)
            {
                succeeded = false;
            }

            // if could not load from gdb try shapefile input
            if (resultFeatureClass == null || !succeeded)
            {
                // Same shapefile fallback as for models, using <result folder><result postfix> in
                // the result folder.
                string resultShapefileName = resultForm.ResultDirectory + Resources.RESULT_SHAPEFILE_POSTFIX;

                try
                {
                    resultFeatureClass = GdbUtils.OpenFeatureClassFromShapefile(resultInputDirectory, resultShapefileName);
                }
                catch (Exception e)
                {
                    m_appContext.ShowErrorMessage(e.Message);
                    return;
                }
            }
            
            if (resultFeatureClass == null)
            {
                m_appContext.ShowErrorMessage(String.Format(Resources.ERROR_COULD_NOT_LOAD_RESULTS_FROM_DIRECTORY, resultInputDirectory));
                return;
            }

            // load projection from polyg.xml control file
            string polygFilePath = Path.Combine(resultInputDirectory, "polyg.xml");
            ISpatialReference spatialReference = GetSpatialReferenceFromPolygFile(polygFilePath);
            AlterSpatialReference(resultFeatureClass, spatialReference);

            // The timestep group is filled completely before it is nested and added to the map.
            GroupLayer timeStepsGroupLayer = new GroupLayerClass();
            timeStepsGroupLayer.Name = Resources.GROUPLAYER_NAME_TIMESTEPS;

            // Counts consecutive WL_0, WL_1, ... fields; when there are none, the loop below
            // creates no layers and the timestep group stays empty.
            int numberOfTimeSteps = GetNumberOfTimesteps(resultFeatureClass);

            // create a map layer for each output timestep
            using (ArcMapProgressDialogProgressBar progressBar = new ArcMapProgressDialogProgressBar(Fog2DStructureContext.Instance.GetHystemExtran7Structure().Application.hWnd)) 
            {
                progressBar.Initialize(Resources.PROGRESS_LOADING_RESULT_LAYERS, numberOfTimeSteps);
                for (int i = 0; i < numberOfTimeSteps; i++)
                {
                    IFeatureLayer timeStepLayer = CartoUtils.CreateFeatureLayer(resultFeatureClass);

                    if (useControlfile)
                    {
                        // Layer time is start plus i print intervals: a start of 12:00:00 with a
                        // print interval of 300 seconds gives 12:10:00 for i = 2.
                        DateTime time = simulationStart.AddSeconds(i * printInterval);
                        // Both parts use the current culture's formats.
                        timeStepLayer.Name = time.ToShortDateString() + " " + time.ToLongTimeString();

                    }
                    else
                    {
                        // Fallback name is the localized timestep label followed by the zero-based
                        // index.
                        timeStepLayer.Name = String.Format("{0} {1}", Resources.OUTPUT_TIMESTEP, i);
                    }

                    const string resultAttributeNameBase = "WL_";
                    string resultAttributeName = String.Format("{0}{1}", resultAttributeNameBase, i);
                    // Field WL_i matches the naming that GetNumberOfTimesteps counted, so every
                    // index in the loop has a field.
                    GraphicalUtils.AssignDefinedClassBreaksToLayer(ref timeStepLayer, resultAttributeName, legendMapping, m_outlineEnabled);

                    // Make only the last timestep visible
                    if (i < numberOfTimeSteps - 1)
                    {
                        // With three timesteps, layers 0 and 1 are hidden and layer 2 stays
                        // visible; the whole timestep group is hidden further down anyway.
                        timeStepLayer.Visible = false;
                    }

                    timeStepsGroupLayer.Add(timeStepLayer);
                    // One step per layer, matching the count given to Initialize.
                    progressBar.Step();
                }
            }
            // Make a layer for the Max Waterlevel 
            GroupLayer maxGroupLayer = new GroupLayerClass();
            // Named after the result folder, so loading several results gives one group for each
            // result under the shared results group.
            maxGroupLayer.Name = resultName;

            IFeatureLayer maxLayer = CartoUtils.CreateFeatureLayer(resultFeatureClass);
            if (maxLayer != null)
            {
                maxLayer.Name = Resources.MAX_WATERLEVEL;
                // WLevelMax holds the maximum water level; it is styled with the same legend
                // mapping as the timesteps and starts hidden.
                GraphicalUtils.AssignDefinedClassBreaksToLayer(ref maxLayer, "WLevelMax", legendMapping, m_outlineEnabled);
                maxLayer.Visible = false;
                maxGroupLayer.Add(maxLayer);
            }

            // With both the timestep group and the maximum layer hidden, nothing from this result
            // is drawn until the user switches a layer on.
            timeStepsGroupLayer.Visible = false;
            // Resulting nesting: results group, then the result folder group, then the maximum
            // layer and the timestep group.
            maxGroupLayer.Add(timeStepsGroupLayer);


            sixxLayer.Add(maxGroupLayer);

            // set expanded to expand groups in map
            timeStepsGroupLayer.Expanded = true;
            // Expanding the groups only opens them in the table of contents; visibility is not
            // changed.
            sixxLayer.Expanded = true;
            // update view and notify arcmap of changes 
            doc.UpdateContents();
            doc.ActivatedView.Refresh();
        }

        /// <summary>
        /// Returns the group with this name from the loader's map, or creates one, adds it to that
        /// map and returns it.
        /// </summary>
        private IGroupLayer AddLayerGroupToViewIfNotExists(string layerName)
        {
            // if group layer already exists, use it

            IGroupLayer layer = m_mapContext.FindGroupLayer(layerName);

            if (layer == null)
            {
                layer = CartoUtils.CreateGroupLayer(layerName, true, true);
                m_mapContext.Map.AddLayer(layer);
            }

            return layer;
        }

        /// <summary>
        /// Probes WL_0, WL_1, ... and stops at the first missing field, so a gap ends the count:
        /// fields WL_0, WL_1 and WL_3 give 2, and no WL_0 gives 0.
        /// </summary>
        private static int GetNumberOfTimesteps(IFeatureClass resultFeatureClass)
        {
            int nFrame = 0;
            while (true)
            {
                string fieldName = "WL_" + nFrame;
                int index = resultFeatureClass.FindField(fieldName);

                if (index < 0)
                {
                    break;
                }
                nFrame++;
            }
            return nFrame;
        }

        /// <summary>
        /// Writes the active view to a PNG whose pixel size is the view's export frame scaled from
        /// the exporter's default resolution to outputResolution. A null file name returns without
        /// exporting.
        /// </summary>
        private static void ExportViewToPng(string filename, int outputResolution)
        {
            if (filename == null)
            {
                return;
            }

            IMxDocument doc = (IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document;

            IActiveView activeView = doc.ActiveView;

            IExport exporter = new ExportPNGClass();
            // The exporter's resolution before it is changed below is the baseline for scaling the
            // frame size.
            int dpi = (int)exporter.Resolution;

            // Output
            tagRECT rect = new tagRECT();

            rect.left = 0;
            // The scale factor outputResolution / dpi is computed in floating point: with dpi 96,
            // an outputResolution of 300 gives 3.125 and 150 gives 1.5625.
            rect.right = (int)Math.Round(activeView.ExportFrame.right * (outputResolution / (double)dpi));
            // For a frame 1000 pixels wide, dpi 96 and outputResolution 300, the image is 3125
            // pixels wide.
            rect.bottom = (int)Math.Round(activeView.ExportFrame.bottom * (outputResolution / (double)dpi));
            rect.top = 0;

            EnvelopeClass env = new EnvelopeClass();
            // The pixel bounds come from the same scaled rectangle that is passed to Output below.
            env.PutCoords(rect.left, rect.bottom, rect.right, rect.top);

            exporter.ExportFileName = filename;
            exporter.Resolution = outputResolution;
            exporter.PixelBounds = env;

            // StartExporting returns the device context handle that Output draws into;
            // FinishExporting writes the file and Cleanup releases the exporter, so this order
            // must be kept.
            int hDC = exporter.StartExporting();
			
            activeView.Output(hDC, (short)outputResolution, ref rect, null, null);
            exporter.FinishExporting();
            exporter.Cleanup();
        }

        /// <summary>
        /// Runs ffmpeg.exe from the plugin folder to join &lt;imageDirectory&gt;\timestep_NNN.png
        /// frames into &lt;outputDirectory&gt;\&lt;prefix&gt;.avi, with -y overwriting an existing
        /// file. The tool's stderr goes to &lt;prefix&gt;_ffmpeg_log.txt. Returns true only on exit
        /// code 0.
        /// </summary>
        private static bool MakeMovieUsingFfmpeg(string outputDirectory, string imageDirectory, string filename_prefix, int fps, int lengthOfNumbers, string options)
        {
            const string extension = ".avi";
            string filename = filename_prefix + extension;
            string outfileName = System.IO.Path.Combine(outputDirectory, filename);

            const string logName = "_ffmpeg_log.txt";
            string logPath = System.IO.Path.Combine(outputDirectory, filename_prefix + logName);
            const string basename = "timestep_";
            string imageFile = System.IO.Path.Combine(imageDirectory, basename);

            // With fps 10 and lengthOfNumbers 3, the input is "timestep_%03d.png", which matches
            // timestep_000.png onward. User options are placed between the input and the output
            // file.
            string argsStr =
                "-y -f image2 -pattern_type sequence -r " + fps + " -i " +
                "\"" + imageFile + "%0" + lengthOfNumbers + "d.png\" " + options +
                " \"" + outfileName + "\"";

            // ffmpeg.exe must be located next to the assembly that contains the plugin type.
            string assemblyPath = System.Reflection.Assembly.GetAssembly(typeof(FogHe7Flooding2DPlugin)).Location;

            string directory = System.IO.Path.GetDirectoryName(assemblyPath);

            // could not retrieve assembly directory
            if (directory == null)
            {
                return false;
            }

            string programPath = System.IO.Path.Combine(directory, "ffmpeg.exe");

            try
            {
                System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo(programPath, argsStr);
                si.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                si.UseShellExecute = false;
                // Standard error is redirected so the tool's messages can be written to the log.
                si.RedirectStandardError = true;
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo = si;

                // start program process
                if (false == process.Start())
                {
                    return false;
                }

                // save program output
                System.IO.StreamWriter log = new System.IO.StreamWriter(logPath);
                // The first log line records the full command, which makes a failed run repeatable
                // by hand.
                log.WriteLine("\"" + programPath + "\" " + argsStr);
                // Standard error is read to its end before WaitForExit, so the child cannot block
                // on a full pipe while this method waits for it.
                string line = process.StandardError.ReadLine();

                // Reading stops only at end of stream; empty lines are logged as well.
                while (line != null)
                {
                    log.WriteLine(line);
                    line = process.StandardError.ReadLine();
                }
                
                log.Flush();

                process.WaitForExit();

                int exitCode = process.ExitCode;
                process.Close();

                return (exitCode == 0);
            }
            catch (Exception e)
            {
                // Any exception, for example when ffmpeg.exe is missing, is shown here and
                // reported as false, so the caller then shows its generic failure message as well.
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Shows each child layer of the group on its own and exports one PNG per child into
        /// &lt;outputDirectory&gt;\&lt;outputFilename&gt;_images. The group's visibility and each
        /// child's visibility are saved first and restored at the end.
        /// </summary>
        private static void ExportImagesForMovie(IGroupLayer timestepGroupLayer, string outputDirectory, string outputFilename, int resolution)
        {
            ICompositeLayer timestepCompositeLayer = (ICompositeLayer) timestepGroupLayer;

            if (timestepCompositeLayer == null)
            {
                return;
            }

            bool originalStateGroupLayer = timestepGroupLayer.Visible;
            timestepGroupLayer.Visible = true;

            IMxDocument doc = (IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document;
            IActiveView activeView = doc.ActiveView;

            // One saved visibility flag per child, indexed like the layers, so the restore loop
            // can put each back.
            bool[] originalState = new bool[timestepCompositeLayer.Count];

            // save original state of layers and set all layer invisible
            for (int i = 0; i < timestepCompositeLayer.Count; i++)
            {
                originalState[i] = timestepCompositeLayer.get_Layer(i).Visible;

                timestepCompositeLayer.get_Layer(i).Visible = false;
            }            

            activeView.Refresh();

            // Must match the folder that the public overload checked before asking about
            // overwriting.
            string imageDirectoryName = outputFilename + "_images";
            string imageDirectory = System.IO.Path.Combine(outputDirectory, imageDirectoryName);

            // Existing files in the folder are deleted, but subfolders are left in place.
            if (System.IO.Directory.Exists(imageDirectory))
            {
                // delete old image files and reuse the directory
                Array.ForEach(System.IO.Directory.GetFiles(imageDirectory), System.IO.File.Delete);
            }
            else
            {                
                FOG.Common.FileSystemContext.Default.CreateDirectoryIfNecessary(imageDirectory);
            }  

            // determine number of digits
            int digits = (int)System.Math.Floor(System.Math.Log10(timestepCompositeLayer.Count)) + 1;

            using (ArcMapProgressDialogProgressBar progressBar = new ArcMapProgressDialogProgressBar(Fog2DStructureContext.Instance.GetHystemExtran7Structure().Application.hWnd))
            {
                progressBar.Initialize(Resources.PROGRESS_EXPORTING_IMAGES, timestepCompositeLayer.Count);
                // "D" plus the width pads with zeros: with 12 layers the names run from
                // timestep_00.png to timestep_11.png. MakeMovieFromImages reads this width back
                // from the file name length.
                string formatStr = "D" + digits;
                for (int i = 0; i < timestepCompositeLayer.Count; i++)
                {
                    ILayer l = timestepCompositeLayer.get_Layer(i);
                    l.Visible = true;

                    // Refresh the layer (as can displays select set..)
                    doc.UpdateContents();
                    activeView.ContentsChanged();
                    activeView.PartialRefresh(esriViewDrawPhase.esriViewGeography, l, null);

                    // In layout view, legends inside frame elements are refreshed so each frame's
                    // legend reflects the current layer.
                    if (activeView is IPageLayout)
                    {
                        IGraphicsContainer gc = activeView as IGraphicsContainer;

                        if (gc != null)
                        {
                            gc.Reset();
                            IElement ele = gc.Next();
                            while (ele != null)
                            {
                                if (ele is IFrameElement)
                                {
                                    IFrameElement fe = ele as IFrameElement;
                                    if (fe.Object is ILegend)
                                    {
                                        ILegend legend = (fe.Object as ILegend);
                                        legend.Refresh();
                                    }
                                }
                                ele = gc.Next();
                            }
                        }
                    }

                    // The timestep_ prefix is the same one that MakeMovieUsingFfmpeg and
                    // MakeMovieFromImages expect.
                    string imageFilename = "timestep_" + i.ToString(formatStr) + ".png";
                    string imagePath = System.IO.Path.Combine(imageDirectory, imageFilename);

                    ExportViewToPng(imagePath, resolution);

                    // The layer is hidden again before the next one is shown, so at most one child
                    // is drawn in each image.
                    l.Visible = false;
                    activeView.PartialRefresh(esriViewDrawPhase.esriViewGeography, l, null);
                    progressBar.Step();
                }

                // restore original state of layers
                for (int i = 0; i < timestepCompositeLayer.Count; i++)
                {
                    // Restoring happens only after every image was exported; an exception in the
                    // loop above skips it.
                    timestepCompositeLayer.get_Layer(i).Visible = originalState[i];
                }

                timestepGroupLayer.Visible = originalStateGroupLayer;
            }
        }

        /// <summary>
        /// Asks for a group layer, resolution, file name and output folder, then exports the frame
        /// images. If the image folder already exists, answering No cancels; Yes lets the export
        /// delete the old files in it.
        /// </summary>
        public static void ExportImagesForMovie()
        {
            CreateMovieForm movieForm = new CreateMovieForm();
            if (movieForm.ShowDialog(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            IGroupLayer selectedGroupLayer = (IGroupLayer) movieForm.SelectedLayer;

            if (selectedGroupLayer == null)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(Resources.NO_GROUP_LAYER_CHOSEN);
                return;
            }

            int resolution = movieForm.Resolution;
            string filename = movieForm.Filename;
            string outputDirectory = movieForm.OutputDirectory;

            movieForm.Close();

            string fullOutputDir = System.IO.Path.Combine(outputDirectory, filename + "_images");
            if ((System.IO.Directory.Exists(fullOutputDir)))
            {
                System.Windows.Forms.DialogResult result = Fog2DStructureContext.Instance.GetApplicationContext().ShowMessage(
                    String.Format(Resources.QUESTION_DIRECTORY_EXISTS_OVERWRITE, fullOutputDir),
                    FOG.Common.Properties.Resources.WARNING_CAPTION,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);

                if (result == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }

            ExportImagesForMovie(selectedGroupLayer, outputDirectory, filename, resolution);
        }

        /// <summary>
        /// Asks for an image folder, frame rate, ffmpeg options and output name, then writes
        /// &lt;name&gt;.avi into the parent of the image folder. An existing file triggers a Yes/No
        /// prompt, and No cancels.
        /// </summary>
        public static void MakeMovieFromImages()
        {
            GenerateAnimationForm animationForm = new GenerateAnimationForm();
            if (animationForm.ShowDialog(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            int framesPerSecond = animationForm.FrameRate;
            string options = animationForm.Options;
            string directoryWithImages = animationForm.InputDirectory;
            string outputFilename = animationForm.OutputFileName;

            animationForm.Close();

            // check input

            if (!System.IO.Directory.Exists(directoryWithImages))
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(
                    String.Format(Resources.DIRECTORY_DOES_NOT_EXIST, "\"" + directoryWithImages + "\""));
                return;
            }

            // For folders made by ExportImagesForMovie, the parent is the output folder chosen
            // there, so the movie sits beside the _images folder.
            string basePath = System.IO.Directory.GetParent(directoryWithImages).FullName;
            string filePath = System.IO.Path.Combine(basePath, outputFilename + ".avi");
            
            if(System.IO.File.Exists(filePath))
            {
                System.Windows.Forms.DialogResult result = Fog2DStructureContext.Instance.GetApplicationContext().ShowMessage(
                    string.Format(Resources.QUESTION_FILE_EXISTS_OVERWRITE, filePath),
                    FOG.Common.Properties.Resources.WARNING_CAPTION,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);

                if (result == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }

            // assume all files have the same length

            string[] allfiles = System.IO.Directory.GetFiles(directoryWithImages, "timestep_*.png");

            if (allfiles.Length < 1)
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage("No images found in specified directory with pattern timpestep_*.png");
                return;
            }

            string first = System.IO.Path.GetFileName(allfiles[0]);

            const int startLength = 9;
            const int endLength = 4;
            // The prefix timestep_ has 9 characters and .png has 4, so timestep_007.png, 16
            // characters long, gives 3 digits.
            int lengthOfNumbers = first.Length - (startLength + endLength);          
            // call program 

            if (!MakeMovieUsingFfmpeg(basePath, directoryWithImages, outputFilename, framesPerSecond, lengthOfNumbers, options))
            {
                Fog2DStructureContext.Instance.GetApplicationContext().ShowErrorMessage(Resources.ERROR_MOVIE_GENERATION_FAILED);
            }
        }

        /// <summary>
        /// Reads STARTTIME in the form day.month.year hour:minute:second[.fraction] and
        /// PrintInterval from the engine section, then adds the module delay. Returns false for an
        /// unreadable file, a missing start time, a missing space or date part, or a missing
        /// interval. Number conversion errors, too few time parts and invalid dates are not caught
        /// and reach the caller.
        /// </summary>
        private bool GetSimulationStartAndPrintIntervalFromControlFile(string controlFilePath, out DateTime simulationStart, out double printInterval)
        {
            simulationStart = new DateTime();
            printInterval = 0.0;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched.
            doc.XmlResolver = null;

            try
            {
                doc.Load(controlFilePath);
            }
            catch
            {
                return false;
            }

            XPathNavigator nav = doc.CreateNavigator();
            nav.MoveToRoot();

            // read start time
            string simulationStartStr = XmlTools.GetSingleStringFromPath(nav, "/RISURSIM/ENGINE/STARTTIME");
            if(simulationStartStr == null)
            {
                return false;
            }

            // Splitting on a space expects exactly one space between the date and the time; any
            // extra parts are ignored.
            string[] strParts = simulationStartStr.Split(' ');
            if (strParts.GetLength(0) < 2)
            {
                return false;
            }

            string dateStr = strParts[0];
            string timeStr = strParts[1];

            string[] dateStrParts = dateStr.Split('.');
            if (dateStrParts.GetLength(0) < 3)
            {
                return false;
            }

            int day = Convert.ToInt32(dateStrParts[0]);
            int month = Convert.ToInt32(dateStrParts[1]);
            int year = Convert.ToInt32(dateStrParts[2]);

            string[] timeStrParts = timeStr.Split(':');
            int hour = Convert.ToInt32(timeStrParts[0]);
            int minute = Convert.ToInt32(timeStrParts[1]);

            // The fraction after the seconds is taken as a whole number of milliseconds:
            // 14:30:15.250 gives 15 s and 250 ms, while 15.5 gives 5 ms.
            string[] secondsStrParts = timeStrParts[2].Split('.');
            int seconds = 0;
            if (secondsStrParts.Length > 0)
            {
                seconds = Convert.ToInt32(secondsStrParts[0]);
            }

            int milliseconds = 0;
            if (secondsStrParts.Length > 1)
            {
                milliseconds = Convert.ToInt32(secondsStrParts[1]);
            }

            // The constructor throws if any part is out of range, for example month 13 or 1000 or
            // more milliseconds.
            simulationStart = new DateTime(year, month, day, hour, minute, seconds, milliseconds);


            // read print interval
            double? printIntervalDouble = XmlTools.GetSingleDoubleValueFromPath(nav, "/RISURSIM/ENGINE/PrintInterval");
            if (printIntervalDouble != null)
            {
                printInterval = (double)printIntervalDouble;
            }
            else
            {
                return false;
            }


            // offset is shifting the starttime in the resultfile, so the delay has to be added here
            double? delay = XmlTools.GetSingleDoubleValueFromPath(nav, "/RISURSIM/modules/RisoSurfModule/delay");
            // A missing or zero delay leaves the start unchanged and still returns true; a
            // negative delay moves the start earlier.
            if (delay != null)
            {
                if ((double)delay != 0)
                {
                    simulationStart = simulationStart.AddSeconds((double)delay);
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the reference read from polyg.xml to the feature class, unless the dataset is
        /// not a geodataset. A failed change is shown as an info message and loading carries on
        /// with the stored reference.
        /// </summary>
        private void AlterSpatialReference(IFeatureClass featureClass, ISpatialReference spatialReference)
        {
            IGeoDataset ds = featureClass as IGeoDataset;
            if (ds == null)
            {
                return;
            }

            // If the two references are equal, or an unknown coordinate system is passed in,
            // nothing is rewritten. Otherwise the dataset's stored reference is changed on disk.
            if (spatialReference is IUnknownCoordinateSystem)
            {
                return;
            }

            if (((IClone)ds.SpatialReference).IsEqual((IClone)spatialReference))
            {
                // if feature class has same spatial reference then do nothing
                return;
            }

            try
            {
                IGeoDatasetSchemaEdit geoEdit = ds as IGeoDatasetSchemaEdit;
                // This changes the dataset's stored schema, not just how the current layer is
                // displayed.
                geoEdit.AlterSpatialReference(spatialReference);
            }
            catch (Exception e)
            {
                m_appContext.ShowInfoMessage(e.Message);
            }
        }

        /// <summary>
        /// Reads the integer spatial_reference_code from polyg.xml and builds a projected
        /// coordinate system from it. An unreadable file, a missing code or a code the factory
        /// rejects gives an unknown system with a warning. A code of 0 gives an unknown system with
        /// no warning, so the data keeps its own reference.
        /// </summary>
        private ISpatialReference GetSpatialReferenceFromPolygFile(string polygFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(polygFilePath);
            }
            catch
            {
                m_appContext.ShowWarningMessage(string.Format(Resources.COORDINATE_SYSTEM_NOT_SPECIFIED, polygFilePath));
                return new UnknownCoordinateSystemClass();
            }
            XPathNavigator nav = doc.CreateNavigator();
            nav.MoveToRoot();

            int? spatialCodeInt = XmlTools.GetSingleIntValueFromPath(nav, "/RISURSIM/spatial_reference_code");

            if (spatialCodeInt == null)
            {
                m_appContext.ShowWarningMessage(string.Format(Resources.COORDINATE_SYSTEM_NOT_SPECIFIED, polygFilePath));
                return new UnknownCoordinateSystemClass();
            }
            else
            {
                int spatialCode = (int)spatialCodeInt;

                if (spatialCode == 0)
                {
                    return new UnknownCoordinateSystemClass();
                }

                // The code is passed directly to the factory as a projected coordinate system
                // code.
                ISpatialReferenceFactory spatialReferenceFactory = new SpatialReferenceEnvironmentClass();
                try
                {
                    return spatialReferenceFactory.CreateProjectedCoordinateSystem(spatialCode);
                }
                catch
                {
                    m_appContext.ShowWarningMessage(string.Format(Resources.COORDINATE_SYSTEM_NOT_VALID, polygFilePath));
                    return new UnknownCoordinateSystemClass();
                }
            }
        }
    }
}
