/*
 * Moves an EPANET network between a text input file and the project's geodatabase. Export reads
 * time-series patterns from the database into a case-insensitive dictionary. It hands that
 * dictionary to a fixed list of section writers and writes each non-empty section as a title, an
 * optional caption and a body, then an end marker. Import reads the whole file and splits it into
 * section texts that start with a bracket. A parser for each recognized section reads its text and
 * counts progress steps; only when a Coordinates section is present does Import clear the
 * database, import the parsed sections in one edit operation and zoom the map to the manholes. The
 * parsed sections live in a per-instance map that Import empties at its end, and both directions
 * finish by forcing garbage collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Structure;
using System.Collections.Specialized;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Provides routines to import or export data from and to EPANET input file.
    /// </summary>
    internal sealed class FOGEpanetInpUtils
    {
        public static readonly int MAX_ID_LENGTH = 32;

        /// <summary>
        /// Pairs each InputSections value with a section name string; the static constructor fills
        /// it once, before any instance or caller can use it.
        /// </summary>
        public static readonly FOGStringSynonymDictionary<InputSections> InputSectionNames;
        /// <summary>
        /// Same kind of table for EpanetTabularDataType, whose names are upper-case keywords such
        /// as PUMP and HEADLOSS.
        /// </summary>
        public static readonly FOGStringSynonymDictionary<EpanetTabularDataType> TabularDataNames;

        /// <summary>
        /// Encoding used to read EPANET input files.
        /// </summary>
        private static readonly Encoding DEFAULT_EPANET_READING_ENCODING = Encoding.Default;

        /// <summary>
        /// Be careful with encoding. This parameter should not conflict with the code page 
        /// which is used by ArcMap. Otherwise Arc Map will shown broken text in its tables
        /// and report windows.
        /// </summary>
        private static readonly Encoding DEFAULT_EPANET_WRITING_ENCODING = Encoding.Default;

        /// <summary>
        /// Used for the status bar, messages, the progress bar and the focus map; it stays null
        /// when the constructor receives a null project.
        /// </summary>
        private readonly ApplicationContext m_appContext;
        private readonly ICalveNia m_project;
        /// <summary>
        /// Optional named multipliers; Export reads only the RoughnessFactor entry and falls back
        /// to 1 when the dictionary is null or lacks that key.
        /// </summary>
        private readonly IDictionary<string, double> m_globalFactors;

        /// <summary>
        /// Gets or sets the common spatial reference.
        /// </summary>
        /// <value>The common spatial reference.</value>
        public ISpatialReference CommonSpatialReference { get; set; }

        static FOGEpanetInpUtils()
        {
            // Both tables are built here, so they are complete before the first access to either
            // static field.
            TabularDataNames = new FOGStringSynonymDictionary<EpanetTabularDataType>(EpanetTabularDataType.Unknown)
            {
                {EpanetTabularDataType.Unknown, "UNKNOWN"},
                {EpanetTabularDataType.Pump, "PUMP"},
                {EpanetTabularDataType.Efficiency, "EFFICIENCY"},
                {EpanetTabularDataType.Volume, "VOLUME"},
                {EpanetTabularDataType.HeadLoss, "HEADLOSS"}
            };

            InputSectionNames = new FOGStringSynonymDictionary<InputSections>(InputSections.End)
            {
                { InputSections.Title, "Title" },
                { InputSections.Junctions, "Junctions" },
                { InputSections.Reservoirs, "Reservoirs" },
                { InputSections.Tanks, "Tanks" },
                { InputSections.Pipes, "Pipes" },
                { InputSections.Pumps, "Pumps" },
                { InputSections.Valves, "Valves" },
                { InputSections.Tag, "Tag" },
                { InputSections.Emitters, "Emitters" },
                { InputSections.Curves, "Curves" },
                { InputSections.Patterns, "Patterns" },
                { InputSections.Energy, "Energy" },
                { InputSections.Status, "Status" },
                { InputSections.Controls, "Controls" },
                { InputSections.Rules, "Rules" },
                { InputSections.Demands, "Demands" },
                { InputSections.Quality, "Quality" },
                { InputSections.Reactions, "Reactions" },
                { InputSections.Sources, "Sources" },
                { InputSections.Mixing, "Mixing" },
                { InputSections.Options, "Options" },
                { InputSections.Coordinates, "Coordinates" },
                { InputSections.Times, "Times" },
                { InputSections.Report, "Report" },
                { InputSections.Vertices, "Vertices" },
                { InputSections.End, "End" },
            };
        }

        /// <summary>
        /// Start of the current import or export; both reset it, and the import summary subtracts
        /// it from the stop time to show the elapsed time.
        /// </summary>
        private DateTime m_startTime = DateTime.Now;
        /// <summary>
        /// Parsed sections of the file being imported, at most one per section type;
        /// ParseSectionsAndEvaluateStepCount fills it, WriteSectionsToDatabase reads it and Import
        /// clears it at the end.
        /// </summary>
        private readonly Dictionary<InputSections, EpanetInpImportSection> m_importedSections =
            new Dictionary<InputSections, EpanetInpImportSection>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FOGEpanetInpUtils"/> class.
        /// </summary>
        /// <param name="globalFactors">The global factors.</param>
        public FOGEpanetInpUtils(IDictionary<string, double> globalFactors, ICalveNia project)
        {
            m_project = project;
            if (project!=null)
            {
                // Export and Import show their messages through this context, so both need an
                // instance built with a non-null project.
                m_appContext = new ApplicationContext(project.ConfigurationManager.Application);
            }
            m_globalFactors = globalFactors;
            // Every import section parser receives this spatial reference; callers can replace it
            // through the property before importing.
            CommonSpatialReference = GeometryUtils.CreateSpatialReference(54027);
        }

        /// <summary>
        /// Exports the specified file name.
        /// </summary>
        /// <param name="fullFileName">Full name of the file.</param>
        public void Export(string fullFileName)
        {
            // Exports without the completion message and without the Vertices section.
            Export(fullFileName, false);
        }

        /// <summary>
        /// Exports the specified file name.
        /// </summary>
        /// <param name="fullFileName">Full name of the file.</param>
        /// <param name="showReport">if set to <c>true</c> [show report].</param>
        public void Export(string fullFileName, bool showReport)
        {
            try
            {
                m_startTime = DateTime.Now;
                // An empty name is reported to the user and nothing is written.
                if (string.IsNullOrEmpty(fullFileName))
                {
                    m_appContext.ShowErrorMessage(Properties.Resources.EXPORTED_FILE_NAME_ERROR);
                    return;
                }

                double roughnessFactor;
                // If the factors contain RoughnessFactor = 0.5, the pipe section receives 0.5; a
                // null map or a missing key gives pipes a factor of 1.
                if (m_globalFactors == null || !m_globalFactors.TryGetValue("RoughnessFactor", out roughnessFactor))
                {
                    roughnessFactor = 1;
                }

                // The list order is the order in which sections appear in the written file; each
                // writer gets the project and decides itself whether it has content.
                List<ExportedSection> sections = new List<ExportedSection>
                {
                    new ExportedTitleSection(m_project),
                    new ExportedJunctionSection(m_project),
                    new ExportedReservoirSection(m_project),
                    new ExportedTankSection(m_project), 
                    new ExportedPipeSection(m_project, roughnessFactor),
                    new ExportedPumpSection(m_project),
                    new ExportedValveSection(m_project),
                    new ExportedDemandSection(m_project),
                    new ExportedStatusSection(m_project),
                    new ExportedPatternSection(m_project),
                    new ExportedCurveSection(m_project),
                    new ExportedControlSection(m_project),
                    new ExportedRulesSection(m_project), 
                    new ExportedEnergySection(m_project),
                    new ExportedEmitterSection(m_project),
                    new ExportedQualitySection(m_project),
                    new ExportedSourceSection(m_project),
                    new ExportedReactionsSection(m_project), 
                    new ExportedMixingSection(m_project),
                    new ExportedTimeSection(m_project),
                    new ExportedReportSection(m_project),
                    new ExportedOptionSection(m_project),
                    new ExportedCoordinateSection(m_project)
                };

                if (showReport)
                {
                    // Vertices are appended after Coordinates, and only when showReport is true.
                    sections.Add(new ExportedVerticesSection(m_project));
                }

                Cursor.Current = Cursors.WaitCursor;
                m_appContext.StatusBarText = string.Format(Properties.Resources.EXPORT_MESSAGE_TEMPLATE, Path.GetFileName(fullFileName));
                // FileMode.Create truncates an existing file, and FileShare.Read lets other
                // processes read it while it is being written.
                using (FileStream stream = new FileStream(fullFileName, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // Pattern lookup shared by all section writers, keyed by time-series ID and
                    // ignoring case, so IDs that differ only by case collapse into one entry, the
                    // later row winning.
                    var dict = new Dictionary<string, Pattern>(StringComparer.CurrentCultureIgnoreCase);

                    // Stays 0 when the simulation table has no rows.
                    double patternStep = 0;
                    {
                        IFogElement simulation = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(simulation.ESRITable, null, true))
                        {
                            foreach (IRow row in cursor.Rows)
                            {
                                patternStep = Convert.ToDouble((object)GdbUtils.GetRowValue(row, 
                                    simulation.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN_TIME_STEP)));
                                // Only the first simulation row supplies the pattern time step;
                                // the loop exits after reading it.
                                break;
                            }                            
                        }
                    }

                    {
                        IFogElement timeSeries = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];

                        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(timeSeries.ESRIFeatureClass, null, true))
                        {
                            foreach (IFeature row in cursor.Features)
                            {
                                // Each time-series feature becomes one Pattern.
                                Pattern item = new Pattern();
                                // Any failure while reading a row is swallowed; the partly filled
                                // pattern is still stored if it has a non-empty ID by then.
                                try
                                {
                                    item.ID = (string)GdbUtils.GetRowValue(row, timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID));
                                    item.Description = (string)GdbUtils.GetRowValue(row, timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.DESCRIPTION));
                                    item.TimeStep = (double?)GdbUtils.GetRowValue(row, timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_STEP));
                                    item.Duration = (double?)GdbUtils.GetRowValue(row, timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_DURATION));
                                    
                                    // For a non-empty shape, each vertex adds its X,Y pair as data
                                    // and its Y alone as a coefficient; for example, vertices (0,
                                    // 1.2) and (3600, 0.8) give coefficients [1.2, 0.8].
                                    if (!row.Shape.IsNullOrEmpty())
                                    {
                                        IPointCollection pointCollection = (IPointCollection)row.Shape;
                                        int countPath = pointCollection.PointCount;

                                        double[] dbls = new double[countPath];
                                        for (int i = 0; i < countPath; i++)
                                        {
                                            IPoint point = pointCollection.get_Point(i);
                                            item.AddData(point.X, point.Y);
                                            dbls[i] = point.Y;
                                        }
                                        item.Coefficients = dbls;
                                    }

                                    item.SetType(GdbUtils.GetRowValue(row, timeSeries.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE)));
                                    // The type is set before interpolation, which uses the
                                    // simulation's pattern step, or 0 when no simulation row
                                    // exists.
                                    item.Interpolate(patternStep);
                                }
                                catch(Exception)
                                {
                                }
                                
                                if (!string.IsNullOrEmpty(item.ID))
                                {
                                    dict[item.ID] = item;
                                }  
                            }
                        }
                    }

                    using (StreamWriter sw = new StreamWriter(stream, DEFAULT_EPANET_WRITING_ENCODING))
                    {
                        // AutoFlush pushes each write straight to the file stream instead of
                        // holding it in the writer's buffer.
                        sw.AutoFlush = true;

                        foreach (ExportedSection section in sections)
                        {
                            // An empty section gets no title, caption or separating blank line.
                            if (section.IsEmptySection)
                            {
                                continue;
                            }

                            sw.WriteLine(section.SectionTitle);
                            if (section.WriteSectionCaption)
                            {
                                sw.WriteLine(section.SectionCaption);
                            }
                            // The pattern dictionary is assigned just before GetSectionText, so
                            // every written section sees the same patterns.
                            section.Patterns = dict;
                            string text = section.GetSectionText();
                            if (!string.IsNullOrEmpty(text))
                            {
                                sw.Write(text);
                            }
                            // A blank line separates each section from the next.
                            sw.WriteLine();
                        }
                        // The end marker follows the last written section, even when every section
                        // was empty.
                        sw.Write(ExportedSection.EndOfFileText);
                        sw.Close();
                    }
                    dict.Clear();

                    Cursor.Current = Cursors.Default;
                    m_appContext.StatusBarText = string.Empty;
                    // The completion message appears only in report mode, while errors are shown
                    // in either mode.
                    if (showReport)
                        m_appContext.ShowInfoMessage(string.Format(Properties.Resources.EXPORT_IS_COMPLETED_TEMPLATE, Path.GetFileName(fullFileName)));
                }
            }
            catch(Exception)
            {
                // Any exception, including one from opening the file or reading the tables, ends
                // the export with one error message naming the file.
                m_appContext.ShowErrorMessage(string.Format(Properties.Resources.EXPORT_ERROR_TEMPLATE, Path.GetFileName(fullFileName)));
            }
            // Collect, wait for finalizers, then collect again, so that objects released by
            // finalizers are reclaimed in the same pass.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            
        }

        /// <summary>
        /// Imports the specified file name.
        /// </summary>
        /// <param name="fullFileName">Full name of the file.</param>
        public void Import(string fullFileName)
        {
            // A missing file returns silently, without status text or a message.
            if (!File.Exists(fullFileName))
            {
                return;
            }

            m_startTime = DateTime.Now;
            Cursor.Current = Cursors.WaitCursor;
            m_appContext.StatusBarText = Resources.READING_FILE_PROGRESS;
            string inputFileContent;
            // Reading and writing both use the system default code page.
            using (StreamReader sr = new StreamReader(fullFileName, DEFAULT_EPANET_READING_ENCODING))
            {
                // The whole file is read into memory before any parsing starts.
                inputFileContent = sr.ReadToEnd();
                sr.Close();
            }

            if (!string.IsNullOrEmpty(inputFileContent))
            {
                m_appContext.StatusBarText = Resources.ANALYZING_FILE_PROGRESS;
                // Parsing finishes before the database is touched, so a file without a Coordinates
                // section leaves the existing data unchanged.
                int progressorStepsRequired = ParseSectionsAndEvaluateStepCount(inputFileContent);
                if(!m_importedSections.ContainsKey(InputSections.Coordinates))
                {
                    m_appContext.ShowErrorMessage(string.Format(Resources.ERROR_IMPORT_COORDINATE_TEMPLATE, Path.GetFileName(fullFileName)));
                }
                else
                {
                    WriteSectionsToDatabase(Path.GetFileName(fullFileName), progressorStepsRequired);
                }
            }

            m_appContext.StatusBarText = string.Empty;
            // Clearing the parsed sections lets the same instance import another file.
            m_importedSections.Clear();

            CleanGarbageThoroughly();
        }

        private void WriteSectionsToDatabase(string fileName, int progressorStepsRequired)
        {
            Cursor.Current = Cursors.WaitCursor;
           
            try
            {
                // DoEvents lets the status bar text repaint before and after the database is
                // cleared.
                Application.DoEvents();
                m_appContext.StatusBarText = Resources.DATA_BASE_CLEARING;
                // Existing data are removed before importing; a failure here is ignored and the
                // import continues.
                m_project.Structure.ClearDatabase();
                Application.DoEvents();
            }
            catch(Exception)
            {
            }

            FogWorkspaceEditingOperation editor = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
            try
            {
                // All section imports run inside one edit operation, so an exception from any of
                // them aborts the whole set of edits.
                editor.StartEditing();

                m_appContext.ShowProgressBar(Common.Properties.Resources.DATA_IMPORTING_PROGRESS, 0, progressorStepsRequired);
                foreach (EpanetInpImportSection section in m_importedSections.Values)
                {
                    // Each section receives the full map of parsed sections before its own import,
                    // so it can reach data held by other sections.
                    section.UpdateSection(m_importedSections);
                    section.ImportSection();
                }

                // The edit operation is stopped with a description that names the imported file.
                editor.StopEditing(string.Format(Resources.IMPORT_FROM_TEMPLATE, fileName));
                {
                    string dateTimePattern = "dd.MM.yyyy HH:mm:ss";
                    DateTime stopTime = DateTime.Now;
                    {
                        TimeSpan timeSpan = stopTime.Subtract(m_startTime);
                        {

                            StringBuilder message = new StringBuilder();
                            message.Append(string.Format("{0}\r\n\r\n", Common.Properties.Resources.IMPORT_IS_COMPLETED));
                            message.Append(string.Format("{0}: {1}\r\n", Common.Properties.Resources.START_TIME, m_startTime.ToString(dateTimePattern)));
                            message.Append(string.Format("{0}: {1}\r\n", Resources.STOP_TIME, stopTime.ToString(dateTimePattern)));
                            // For example, a start at 10:00:00 and a stop at 10:02:05 are shown as
                            // 00:02:05.
                            message.Append(string.Format("{0}: {1}:{2}:{3}\r\n", Common.Properties.Resources.TOTAL_DURATION, timeSpan.Hours.ToString("00"), timeSpan.Minutes.ToString("00"), timeSpan.Seconds.ToString("00")));
                            m_appContext.ShowInfoMessage(message.ToString());
                        }
                    }
                }
            }
            catch(Exception)
            {
                // Aborting discards the edits made since StartEditing, and the user sees an error
                // naming the file.
                editor.AbortEditing();
                m_appContext.ShowErrorMessage(string.Format(Properties.Resources.IMPORT_ERROR_MESSAGE_TEMPLATE, fileName));
            }

            // The progress bar is hidden after both success and failure.
            m_appContext.HideProgressBar();

            Cursor.Current = Cursors.Default;

            m_appContext.StatusBarText = Resources.SET_NEW_MAP_EXTENT;
            {
                // The extent comes from the manhole features and is projected into the focus map's
                // spatial reference; it is applied only when non-empty, but the map is refreshed
                // whenever an envelope was found.
                IEnvelope envelope = NewMapExtent();
                if (envelope != null)
                {
                    GeometryUtils.Project(envelope, m_appContext.FocusMap.SpatialReference);
                    if (!envelope.IsEmpty)
                    {
                        m_appContext.DefaultMapContext.SetMapExtent(
                            envelope,
                            MapExtentType.PartialExtent);
                    }
                    m_appContext.DefaultMapContext.Refresh();
                }
            }
        }

        private int ParseSectionsAndEvaluateStepCount(string inputFileContent)
        {
            int progressorStepsRequired = 0;
            // Each string starts at a section's opening bracket; any text before the first bracket
            // is not returned.
            StringCollection sections = GetSections(inputFileContent);
            foreach (string sectionText in sections)
            {
                // CreateImportedSection returns null for text it does not handle; such sections
                // are skipped and add no steps.
                EpanetInpImportSection parser = EpanetInpImportSection.CreateImportedSection(sectionText, m_project, CommonSpatialReference);
                if (parser != null)
                {
                    parser.ParseSection(sectionText);
                    // For a repeated section type the first parser is kept; a later Reactions
                    // parser is merged into it, and other repeats are parsed and then discarded.
                    if (!m_importedSections.ContainsKey(parser.SectionType))
                    {
                        m_importedSections.Add(parser.SectionType, parser);
                    }
                    else if (
                        parser.SectionType == InputSections.Reactions)
                    {
                        // The REACTIONS section may be repeated in a file.
                        // The data from the repeated sections are merged into one.
                        m_importedSections[InputSections.Reactions].MergeSections(parser);
                    }
                    // Steps of every non-null parser count, including merged and discarded
                    // repeats; for example, two REACTIONS sections needing 3 and 5 steps add 8.
                    progressorStepsRequired += parser.ProcessorStepsRequired;
                }
            }
            sections.Clear();
            return progressorStepsRequired;
        }

        private static void CleanGarbageThoroughly()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Gets the new map extent.
        /// </summary>
        private IEnvelope NewMapExtent()
        {
            IEnvelope result = null;
            try
            {
                // Manhole features define the extent; any failure leaves the result null, and the
                // caller then leaves the map extent unchanged.
                IFogElement structureManager = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(structureManager, true, true), string.Empty);
                result = GdbUtils.GetCommonEnvelope(structureManager.ESRIFeatureClass, filter);
                // The COM query filter is released as soon as the envelope has been computed.
                CommonUtils.ReleaseComObject(filter);
                filter = null;

            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Gets all the sections.
        /// </summary>
        /// <returns>The texts of the sections.</returns>
        private static StringCollection GetSections(string inpFileContent)
        {
            // Null or empty content gives null rather than an empty collection; Import only calls
            // this method with non-empty content.
            if (!string.IsNullOrEmpty(inpFileContent))
            {
                int nPos = 0;
                int pos;
                StringCollection result = new StringCollection();

                // A section begins at a bracket and ends just before the line break that precedes
                // the next bracket starting a line; the last section runs to the end of the content.
                while ((pos = inpFileContent.IndexOf("[", nPos)) != -1)
                {
                    // Trace: for "[TITLE]\r\nNet\r\n[JUNCTIONS]", the bracket is at 0 and "\n[" is
                    // found at 13, so the method strips the '\r' at 12 and returns
                    // "[TITLE]\r\nNet". The next search for "[" then resumes at 13.
                    nPos = inpFileContent.IndexOf("\n[", pos + 1);
                    if (nPos == -1)
                    {
                        // With no later line-start bracket, the last section runs to the end of
                        // the content, including any trailing line breaks.
                        result.Add(inpFileContent.Substring(pos));
                        break;
                    }

                    int end = nPos;
                    // A Windows line ending leaves a '\r' before the '\n'; stepping back keeps it
                    // out of the section text.
                    if (inpFileContent[end - 1] == '\r')
                        end--;
                    result.Add(inpFileContent.Substring(pos, end - pos));
                }

                return result;
            }
            
            // Null is returned only for null or empty input.
            return null;
        }
    }
}
