/*
 * Moves a water-network model between the project geodatabase and the EPANET text input format, in
 * both directions. Export builds an ordered list of section writers. It then reads the pattern
 * time step and every time-series feature into one shared pattern dictionary, and writes each
 * non-empty section followed by an end marker. Import reads the whole file and splits it at lines
 * starting with '['. Each section parses itself into m_importedSections while the progress steps
 * are summed; only when a Coordinates section exists is the database cleared, every section
 * imported inside one edit operation, and the map zoomed to the manholes. m_startTime and
 * m_importedSections are instance state shared by these calls, so calls on one instance must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using FOG.Project.FOG4Epanet.Properties;


namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetInpFileUtils
    {
        public const  int                                MAX_ID_LENGTH         = 32;

        /// <summary>
        /// Section-name lookup, filled once by the static constructor with mixed-case names; End is
        /// the value given to its constructor.
        /// </summary>
        public static readonly FOGStringSynonymDictionary<InputSections>       InputSectionNames;
        public static readonly FOGStringSynonymDictionary<EpanetTabularDataType> TabularDataNames;

        /// <summary>
        /// Runs once before the class is first used, so both lookup tables are complete before any
        /// instance reads them. Each enum member is registered under exactly one name, and Unknown
        /// is also the tabular table's constructor argument.
        /// </summary>
        static EpanetInpFileUtils()
        {
            var tdNames = new FOGStringSynonymDictionary<EpanetTabularDataType>(EpanetTabularDataType.Unknown);
            tdNames.Add(EpanetTabularDataType.Unknown,    @"UNKNOWN");
            tdNames.Add(EpanetTabularDataType.Pump,       @"PUMP");
            tdNames.Add(EpanetTabularDataType.Efficiency, @"EFFICIENCY");
            tdNames.Add(EpanetTabularDataType.Volume,     @"VOLUME");
            tdNames.Add(EpanetTabularDataType.Headloss,   @"HEADLOSS");
            TabularDataNames = tdNames;

            var isNames = new FOGStringSynonymDictionary<InputSections>(InputSections.End);
            isNames.Add(InputSections.Title,       @"Title");
            isNames.Add(InputSections.Junctions,   @"Junctions");
            isNames.Add(InputSections.Reservoirs,  @"Reservoirs");
            isNames.Add(InputSections.Tanks,       @"Tanks");
            isNames.Add(InputSections.Pipes,       @"Pipes");
            isNames.Add(InputSections.Pumps,       @"Pumps");
            isNames.Add(InputSections.Valves,      @"Valves");
            isNames.Add(InputSections.Tag,         @"Tag");
            isNames.Add(InputSections.Emitters,    @"Emitters");
            isNames.Add(InputSections.Curves,      @"Curves");
            isNames.Add(InputSections.Patterns,    @"Patterns");
            isNames.Add(InputSections.Energy,      @"Energy");
            isNames.Add(InputSections.Status,      @"Status");
            isNames.Add(InputSections.Controls,    @"Controls");
            isNames.Add(InputSections.Rules,       @"Rules");
            isNames.Add(InputSections.Demands,     @"Demands");
            isNames.Add(InputSections.Quality,     @"Quality");
            isNames.Add(InputSections.Reactions,   @"Reactions");
            isNames.Add(InputSections.Sources,     @"Sources");
            isNames.Add(InputSections.Mixing,      @"Mixing");
            isNames.Add(InputSections.Options,     @"Options");
            isNames.Add(InputSections.Coordinates, @"Coordinates");
            isNames.Add(InputSections.Times,       @"Times");
            isNames.Add(InputSections.Report,      @"Report");
            isNames.Add(InputSections.Vertices,    @"Vertices");
            isNames.Add(InputSections.End,         @"End");
            InputSectionNames = isNames;
        }

        /// <summary>
        /// Null when the constructor receives a null project; every export and import path uses it
        /// for messages, status text and the progress bar.
        /// </summary>
        private readonly global::FOG.Common.ApplicationContext m_appContext;
        private readonly ICalveNia                  m_project;
        /// <summary>
        /// Optional factors looked up by name; only "RoughnessFactor" is read, and only by Export.
        /// </summary>
        private readonly IDictionary<string, double>  m_globalFactors;

        /// <summary>
        /// Reset at the start of Export and Import. WriteSectionsToDatabase measures the reported
        /// import duration from it, so that duration includes reading and parsing the file.
        /// </summary>
        private DateTime                              m_startTime = DateTime.Now;

        /// <summary>
        /// One parsed section per section type. ParseSectionsAndEvaluateStepCount fills it and
        /// WriteSectionsToDatabase consumes it; Import empties it at the end so the instance can
        /// import again.
        /// </summary>
        private readonly Dictionary<InputSections, EpanetInpImportSection> m_importedSections = new Dictionary<InputSections, EpanetInpImportSection>();


        /// <summary>
        /// Reading and writing use the same encoding, so a file exported here is read back with the
        /// same character mapping.
        /// </summary>
        private static readonly Encoding              DEFAULT_EPANET_READING_ENCODING = Encoding.Default;
        private static readonly Encoding              DEFAULT_EPANET_WRITING_ENCODING = Encoding.Default;

        public EpanetInpFileUtils(IDictionary<string, Double> globalFactors, ICalveNia project)
        {
            m_project = project;
            if (project != null)
                m_appContext = new global::FOG.Common.ApplicationContext(project.ConfigurationManager.Application);
            m_globalFactors = globalFactors;
            // Every import section is created with this reference, so imported geometry is built
            // in one common projected system (World Equidistant Conic) unless a caller replaces it
            // before Import.
            CommonSpatialReference = GeometryUtils.CreateSpatialReference((int)esriSRProjCSType.esriSRProjCS_World_EquidistantConic);
        }

        public ISpatialReference CommonSpatialReference
        {
            get;
            set;
        }

        /// <summary>
        /// Same as Export(fullFileName, false): no Vertices section and no completion message.
        /// </summary>
        public void Export(string fullFileName)
        {
            Export(fullFileName, false);
        }

        /// <summary>
        /// Writes the project as an EPANET input file. Errors are shown through the application
        /// context, not thrown. An empty file name returns from inside the try block, so the final
        /// garbage collection is skipped in that case.
        /// </summary>
        public void Export(string fullFileName, bool showReport)
        {
            try
            {
                m_startTime = DateTime.Now;

                if (String.IsNullOrEmpty(fullFileName))
                {
                    m_appContext.ShowErrorMessage(Resources.EXPORTED_FILE_NAME_ERROR);
                    return;
                }

                // Defaults to 1 when there are no global factors or no "RoughnessFactor" key.
                double roughness;
                if ((m_globalFactors == null) || !m_globalFactors.TryGetValue("RoughnessFactor", out roughness))
                    roughness = 1;

                // The list order is the order of sections in the written file; only the pipe
                // section receives the roughness factor.
                List<ExportedSection> expSections = new List<ExportedSection>
				{
					new ExportedTitleSection(m_project),
					new ExportedJunctionSection(m_project),
					new ExportedReservoirSection(m_project),
					new ExportedTankSection(m_project),
					new ExportedPipeSection(m_project, roughness),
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
					new ExportedCoordinateSection(m_project),
				};
                // Экспортируется только в Отчете по гидравлике
                // потребителей нет и, соответственно, формат экспортируемых данных не определен
                if (showReport)        
                    expSections.Add(new ExportedVerticesSection(m_project));

                // The wait cursor and status text stay in place until writing finishes.
                Cursor.Current = Cursors.WaitCursor;
                m_appContext.StatusBarText = String.Format(Resources.EXPORT_MESSAGE_TEMPLATE,
                                                           Path.GetFileName(fullFileName));
                // FileMode.Create truncates an existing file; FileShare.Read lets other readers
                // open it while it is being written.
                using (FileStream stream = new FileStream(fullFileName, FileMode.Create, FileAccess.Write,
                                                          FileShare.Read))
                {
                    // Shared by every section writer. IDs compare case-insensitively under the
                    // current culture, so "P1" and "p1" are one pattern and the later feature
                    // wins.
                    Dictionary<String, Pattern> patterns = new Dictionary<string, Pattern>(StringComparer.CurrentCultureIgnoreCase);
                    // Only the first simulation row is read; when the table has no rows, the time
                    // step stays 0 when patterns are interpolated.
                    double timeStep = 0;
                    IFogElement element4TimeSeries = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
                    using (var tsCursor = FOGCursor.MakeSearchCursor(element4TimeSeries.ESRITable))
                    {
                        foreach (IRow row in tsCursor.Rows)
                        {
                            timeStep =  Convert.ToDouble(GdbUtils.GetRowValue(row, element4TimeSeries.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN_TIME_STEP)));
                            break;
                        }
                    }

                    // Time-series features are read after the time step because each pattern is
                    // interpolated with it.
                    IFogElement  element = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
                    using (FOGCursor fCursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null))
                    {
                        foreach (IFeature feature in fCursor.Features)
                        {
                            // Each time-series feature becomes one pattern. Its shape's points
                            // give (X, Y) data pairs, and the Y values alone become the
                            // coefficients; e.g. points (0, 1.0) and (3600, 1.2) give coefficients
                            // {1.0, 1.2}.
                            Pattern pattern = new Pattern();
                            
                            // A failure while reading one feature is swallowed; the pattern is
                            // still stored if its ID was read before the failure.
                            try
                            {
                                pattern.ID          = (string)    GdbUtils.GetRowValue(feature, element.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID));
                                pattern.Description = (string)    GdbUtils.GetRowValue(feature, element.Fields.FindESRIIndex(StructureConstants.TimeSeries.DESCRIPTION));
                                pattern.TimeStep    = (double?)   GdbUtils.GetRowValue(feature, element.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_STEP));
                                pattern.Duration    = (double?)   GdbUtils.GetRowValue(feature, element.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_DURATION));
                                
                                if (!GeometryUtils.IsNullOrEmpty(feature.Shape))
                                {
                                    IPointCollection points = (IPointCollection)feature.Shape;
                                    int pointCount = points.PointCount;
                                    double[] coefficients = new double[pointCount];
                                    for (int i = 0; i < pointCount; i++)
                                    {
                                        IPoint point = points.get_Point(i);
                                        pattern.AddData(point.X, point.Y);
                                        coefficients[i] = point.Y;
                                    }
                                    pattern.Coefficients = coefficients;
                                }

                                pattern.SetType(GdbUtils.GetRowValue(feature, element.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE)));
                                
                                pattern.Interpolate(timeStep);
                            }
                            catch (Exception) { }
                            
                            // Patterns without an ID are dropped; a repeated ID overwrites the
                            // earlier pattern.
                            if (String.IsNullOrEmpty(pattern.ID)) continue;
                            patterns[pattern.ID] = pattern;
                        }
                    }
                    using (StreamWriter streamWriter = new StreamWriter(stream, DEFAULT_EPANET_WRITING_ENCODING))
                    {
                        // Each write goes straight through to the file stream.
                        streamWriter.AutoFlush = true;
                        foreach (ExportedSection expSection in expSections)
                        {
                            // Empty sections are left out completely, title included.
                            if (expSection.IsEmptySection)
                                continue;

                            streamWriter.WriteLine(expSection.SectionTitle);
                            if (expSection.WriteSectionCaption)
                                streamWriter.WriteLine(expSection.SectionCaption);
                            // Set before the text is requested, so every section sees the same
                            // pattern dictionary.
                            expSection.Patterns = patterns;
                            String expSectionText = expSection.GetSectionText();
                            if (!String.IsNullOrEmpty(expSectionText))
                                streamWriter.Write(expSectionText);
                            // A blank line separates each section from the next.
                            streamWriter.WriteLine();
                        }
                        // The end-of-file text follows the last section exactly once.
                        streamWriter.Write(ExportedSection.EndOfFileText);

                        // Closing the writer also closes the underlying FileStream; the outer
                        // using then disposes a stream that is already closed.
                        streamWriter.Close();
                    }
                    patterns.Clear();
                }
                // Reached only when writing succeeded; the completion message appears only when a
                // report was requested.
                Cursor.Current = Cursors.Default;
                m_appContext.StatusBarText = String.Empty;
                if (showReport)
                    m_appContext.ShowInfoMessage(String.Format(Resources.EXPORT_IS_COMPLETED_TEMPLATE, Path.GetFileName(fullFileName)));
            }
            catch (Exception e)
            {
                // The message puts the full exception text on the line after the file-name line.
                m_appContext.ShowErrorMessage(
                    String.Format(Resources.EXPORT_ERROR_TEMPLATE, Path.GetFileName(fullFileName))
                    + Environment.NewLine +
                    e);
            }

            // Same collect, finalize, collect sequence as CleanGarbageThoroughly.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Replaces the project's network with the content of an EPANET input file. A missing file
        /// returns silently with no state changed.
        /// </summary>
        public void Import(string fullFileName)
        {
            if (!File.Exists(fullFileName))
                return;

            m_startTime = DateTime.Now;
            Cursor.Current = Cursors.WaitCursor;
            m_appContext.StatusBarText = Resources.READING_FILE_PROGRESS;

            String inputFileContent;
            // The whole file is read into memory at once, because section splitting works on one
            // string.
            using (StreamReader streamReader = new StreamReader(fullFileName, DEFAULT_EPANET_READING_ENCODING))
            {
                inputFileContent = streamReader.ReadToEnd();
                streamReader.Close();
            }

            // An empty file reaches neither parsing nor the database. Because clearing happens
            // inside WriteSectionsToDatabase, a file without a Coordinates section also leaves the
            // database untouched.
            if (!String.IsNullOrEmpty(inputFileContent))
            {
                m_appContext.StatusBarText = Resources.ANALYZING_FILE_PROGRESS;
                
                // Получение строковых данных каждого типа секции и оценка работы для каждого типа секции.
                int progressorStepsRequired = ParseSectionsAndEvaluateStepCount(inputFileContent);

                // Если в файле нет секции с координатами
                if (!m_importedSections.ContainsKey(InputSections.Coordinates))
                    m_appContext.ShowErrorMessage(String.Format(Resources.ERROR_IMPORT_COORDINATE_TEMPLATE, Path.GetFileName(fullFileName)));
                else
                    WriteSectionsToDatabase(Path.GetFileName(fullFileName), progressorStepsRequired);
            }
            m_appContext.StatusBarText = String.Empty;
            // Cleared on every path after reading, so a later Import starts with no sections left
            // over from this one.
            m_importedSections.Clear();
            CleanGarbageThoroughly();
        }

        /// <summary>
        /// Clears the database, imports every parsed section in one edit operation, reports the
        /// elapsed time and zooms the map; progressorStepsRequired sets the progress bar's maximum.
        /// </summary>
        private void WriteSectionsToDatabase(string fileName, int progressorStepsRequired)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // DoEvents lets the status text repaint around the clear. A failure to clear is
                // swallowed, and the import still runs.
                Application.DoEvents();
                {
                    m_appContext.StatusBarText = Resources.DATA_BASE_CLEARING;
                    m_project.Structure.ClearDatabase();
                }
                Application.DoEvents();
            }
            catch (Exception) { }

            // All section writes happen inside this edit operation. StopEditing commits them under
            // a message naming the file, and any exception aborts the edits of every section.
            FogWorkspaceEditingOperation wsEditingOper = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
            try
            {
                wsEditingOper.StartEditing();
                m_appContext.ShowProgressBar(global::FOG.Common.Properties.Resources.DATA_IMPORTING_PROGRESS, 0, progressorStepsRequired);
                    
                foreach (EpanetInpImportSection sectionEntry in m_importedSections.Values)
                {
                    // UpdateSection receives the whole section map before ImportSection runs for
                    // that section.
                    sectionEntry.UpdateSection(m_importedSections);
                    sectionEntry.ImportSection();
                }
                wsEditingOper.StopEditing(String.Format(Resources.IMPORT_FROM_TEMPLATE, fileName));

                DateTime stopTime = DateTime.Now;
                TimeSpan timeDiff = stopTime.Subtract(m_startTime);

                StringBuilder message = new StringBuilder();
                message.Append(String.Format("{0}\r\n\r\n", global::FOG.Common.Properties.Resources.IMPORT_IS_COMPLETED));
                message.Append(String.Format("{0}: {1}\r\n", global::FOG.Common.Properties.Resources.START_TIME, m_startTime.ToString("dd.MM.yyyy HH:mm:ss")));
                message.Append(String.Format("{0}: {1}\r\n", Resources.STOP_TIME, stopTime.ToString("dd.MM.yyyy HH:mm:ss")));
                // Elapsed time prints as hh:mm:ss; e.g. 1 hour 2 minutes 5 seconds gives 01:02:05.
                message.Append(String.Format("{0}: {1}:{2}:{3}\r\n", global::FOG.Common.Properties.Resources.TOTAL_DURATION, timeDiff.Hours.ToString("00"), timeDiff.Minutes.ToString("00"), timeDiff.Seconds.ToString("00")));

                m_appContext.ShowInfoMessage(message.ToString());
            }
            catch (Exception)
            {
                wsEditingOper.AbortEditing();
                m_appContext.ShowErrorMessage(
                    String.Format(Resources.IMPORT_ERROR_MESSAGE_TEMPLATE, fileName));
            }
            // Reached after both success and failure, so the progress bar is hidden and the map
            // extent is reset either way.
            m_appContext.HideProgressBar();
            Cursor.Current = Cursors.Default;

            // Установка экстента для активной карты.
            m_appContext.StatusBarText = Resources.SET_NEW_MAP_EXTENT;
            // Null when no extent could be computed. Otherwise it is projected into the focus
            // map's reference and applied only when non-empty, while the map is refreshed in both
            // of those cases.
            IEnvelope mapExtent = NewMapExtent();
            if (mapExtent != null)
            {
                GeometryUtils.Project(mapExtent, m_appContext.FocusMap.SpatialReference);
                if (!mapExtent.IsEmpty)
                    m_appContext.DefaultMapContext.SetMapExtent(mapExtent, 0);
                m_appContext.DefaultMapContext.Refresh();
            }
        }

        /// <summary>
        /// Creates and parses an import section for each bracketed block and returns the summed
        /// progress-step count. Blocks for which the factory returns null are skipped and not
        /// counted. The content must be non-empty, since GetSections returns null for empty input.
        /// </summary>
        private int ParseSectionsAndEvaluateStepCount(string inputFileContent)
        {
            int res = 0;
            StringCollection sections = GetSections(inputFileContent);
            foreach (String sectionData in sections)
            {
                EpanetInpImportSection expSection = EpanetInpImportSection.CreateImportedSection(sectionData, m_project, CommonSpatialReference);
                if (expSection == null)
                    continue;

                expSection.ParseSection(sectionData);
                // The first section of each type is kept. A later Reactions section is merged into
                // the first one; a later section of any other type is parsed and then discarded,
                // yet its steps are still added to the total.
                if (!m_importedSections.ContainsKey(expSection.SectionType))
                {
                    m_importedSections.Add(expSection.SectionType, expSection);
                
                    // Если следующая секция с тем же типом, что и предыдущая - объединение с предыдущей. 
                    // Актуально для секций типа Reactions, если описания entity.LinkType == 0 (Bulk)
                    //        и entity.LinkType == 1 (Wall) разностны.
                } 
                // В файле могут встречаться секции с одинаковыми типами подряд
                // Например секция Reactions
                else if (expSection.SectionType == InputSections.Reactions)
                    m_importedSections[InputSections.Reactions].MergeSections(new[] { expSection });
                
                res += expSection.ProcessorStepsRequired;
            }
            sections.Clear();
            return res;
        }

        /// <summary>
        /// Collects, waits for pending finalizers, then collects again, so objects that become
        /// unreachable once their finalizers have run are also reclaimed.
        /// </summary>
        private static void CleanGarbageThoroughly()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Envelope covering every manhole feature, used as the map extent after import; any
        /// failure yields null.
        /// </summary>
        private IEnvelope NewMapExtent()
        {
            IEnvelope res = null;
            try
            {
                IFogElement manholes  = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];

                // Дополнительные фильтры запроса не требуются, 
                // так как недостаточно точная геометрия колодцев
                // Установка дополнительных фильтров не приведет к оптимизации вычислений
                IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholes, true, true),
                                                                 String.Empty);
                res = GdbUtils.GetCommonEnvelope(manholes.ESRIFeatureClass, filter);
                // The filter object is released explicitly once the envelope is computed.
                CommonUtils.ReleaseComObject(filter);
            }
            catch (Exception) { }

            return res;
        }

        /// <summary>
        /// A section runs from one '[' up to the line break that comes before the next '[' starting a line;
        /// the last section runs to the end of the content.
        /// </summary>
        private static StringCollection GetSections(String inpFileContent)
        {
            // Example: for "[A]\r\nx\r\n[B]\r\ny" the first '[' is at 0 and "\n[" is found at 7.
            // The '\r' at 6 is excluded, giving "[A]\r\nx". The search resumes at 7, finds '[' at
            // 8 and no further "\n[", so "[B]\r\ny" is the rest. Text before the first '[' is
            // never returned, and a '[' that does not start a line does not split a section.
            if (!String.IsNullOrEmpty(inpFileContent))
            {
                int sectionStart = 0;
                
                int nextSectionStart;
                StringCollection sections = new StringCollection();
                while ((nextSectionStart = inpFileContent.IndexOf(@"[", sectionStart, StringComparison.Ordinal)) != -1)
                {
                    sectionStart = inpFileContent.IndexOf("\n[", nextSectionStart + 1, StringComparison.Ordinal);
                    if (sectionStart == -1)
                    {
                        sections.Add(inpFileContent.Substring(nextSectionStart));
                        break;
                    }

                    // Drops the '\r' of a CRLF line ending, so CRLF and LF files yield the same
                    // section text.
                    int sectionEnd = inpFileContent[sectionStart - 1] == '\r' ? sectionStart - 1 : sectionStart;
                    sections.Add(inpFileContent.Substring(nextSectionStart, sectionEnd - nextSectionStart));
                }
                return sections;
            }
            // Null, not an empty collection, for null or empty content.
            return null;
        }
    }
}
