/*
 * Reads the Options, Times, Report, Coordinates and Vertices sections of an EPANET input file.
 * Each class declares the fields it expects, turns each text line into a dictionary of field name
 * to parsed value, passes it through the UpdateLine hook and keeps the rows in m_parsedSection.
 * The options, times and report classes then write those values into the first row of the
 * project's simulation table in ImportSection. The coordinate and vertex classes only collect
 * positions into lookups exposed as properties. The options importer needs UpdateSection to run
 * before ImportSection so that it can pick a default demand pattern.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;
    
    /// <summary>
    /// Maps Options keywords to simulation-table fields; each entry gives the target field, its
    /// value type, a default and, last, the keyword as written in the file.
    /// </summary>
    internal sealed class ImportedOptionSection : EpanetInpImportSection
    {
        public ImportedOptionSection(ICalveNia project)
            : base(project, new EpanetInpImportField[]
            {
                new EpanetInpImportField(EpanetStructureConstants.Simulation.UNITS, -1, StructureFieldType.String, "GPM", "Units"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.HEAD_LOSS, -1, StructureFieldType.String, "H-W", "Headloss"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.HYDRAULICS, -1, StructureFieldType.String, null, "Hydraulics"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.QUALITY, -1, StructureFieldType.String, "NONE", "Quality"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.VISCOSITY, -1, StructureFieldType.Double, 1.0, "Viscosity"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.DIFFUSITIVITY, -1, StructureFieldType.Double, 1.0, "Diffusivity"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.SPECIFIC_GRAVITY, -1, StructureFieldType.Double, null, "Specific Gravity"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.TRIALS, -1, StructureFieldType.Integer, 40, "Trials"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.ACCURACY, -1, StructureFieldType.Double, 0.001, "Accuracy"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.UNBALANCED, -1, StructureFieldType.String, "STOP", "Unbalanced"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.PATTERN, -1, StructureFieldType.String, null, "Pattern"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.DEMAND_MULTIPLIER, -1, StructureFieldType.Double, 1.0, "Demand Multiplier"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.EMITTER_EXPONENT, -1, StructureFieldType.Double, 0.5, "Emitter Exponent"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.TOLERANCE, -1, StructureFieldType.Double, 0.01, "Tolerance")
            })
        {
            // The options, times and report sections all target the same simulation element, so
            // each writes its own fields into that one row.
            this.FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
            this.SectionType = InputSections.Options;
        }

        /// <summary>
        /// This section reports no processor steps.
        /// </summary>
        public override int ProcessorStepsRequired
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Stays null unless UpdateSection finds a pattern with id "1"; ImportSection writes it
        /// when the file set no pattern option.
        /// </summary>
        private string m_defaultPatternId;

        /// <summary>
        /// Flattens every parsed row into one case-insensitive dictionary and ignores
        /// inputFieldName. It returns null when nothing was parsed, and an option that appears
        /// twice makes Add throw ArgumentException.
        /// </summary>
        public override IDictionary<string, object> GetValues(string inputFieldName)
        {
            IDictionary<string, object> values = null;
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                values = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                for (int i = 0; i < m_parsedSection.Count; i++)
                {
                    ParsedValuesSection section = m_parsedSection[i] as ParsedValuesSection;
                    if (section != null)
                    {
                        foreach (var kvp in section)
                        {
                            values.Add(kvp);
                        }
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Writes parsed options onto the first row of the simulation table only; any failure is
        /// passed on to the caller.
        /// </summary>
        public override void ImportSection()
        {
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                try
                {
                    IFogElement option = m_project.Structure[FogElementName];
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(option.ESRITable))
                    {
                        // When the table has no row, nothing is written and no error is raised.
                        if (cursor.GetNext())
                        {
                            IFogFields fields = option.Fields;
                            for (int i = 0; i < m_parsedSection.Count; i++)
                            {
                                ParsedValuesSection section = m_parsedSection[i] as ParsedValuesSection;
                                if (section != null)
                                {
                                    foreach (var kvp in section)
                                    {
                                        // Keys with no matching field in the element are skipped.
                                        IFogField field = fields[kvp.Key];
                                        if (field != null)
                                        {
                                            object value = kvp.Value;
                                            // Domain fields store codes, so a keyword value such
                                            // as "H-W" is looked up by its domain name before it
                                            // is written.
                                            if (value is string && !string.IsNullOrEmpty((string)value) && field.IsDomain)
                                            {
                                                value = GdbUtils.GetDomainValueByName(value.ToString(), field.ESRIDomain);
                                            }

                                            GdbUtils.SetRowValue(cursor.CurrentRow, field.ESRIIndex, value);
                                        }
                                    }
                                }
                            }
                            // IRowChanges tells whether any parsed value set the pattern field;
                            // only an unset field receives m_defaultPatternId, which may be null.
                            IRowChanges changes = (IRowChanges)cursor.CurrentRow;
                            int idPattern = fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN);
                            if (!changes.get_ValueChanged(idPattern))
                            {
                                GdbUtils.SetRowValue(cursor.CurrentRow, idPattern, m_defaultPatternId);
                            }
                            UpdateRowBuffer(cursor.CurrentRow);
                            // Values are stored only once UpdateCurrent runs on the single row.
                            cursor.UpdateCurrent();
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        protected override void ParseLine(string line)
        {
            // Whole-line comments produce no row.
            if (line.StartsWith(";"))
            {
                return;
            }
            Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
            int indexOfComment = line.IndexOf(";");
            // A ';' after the first character cuts off a trailing comment, so "Trials 40 ;max"
            // becomes "Trials 40 ".
            if (indexOfComment > 0)
            {
                line = line.Substring(0, indexOfComment);
            }
            // A null separator array splits on any whitespace, and empty tokens are dropped.
            string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 0)
            {
                string key = parts[0].Trim();
                foreach (EpanetInpImportField field in Fields)
                {
                    if (string.Equals(field.Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        // A one-word keyword takes its value from the second token, so "Trials 40"
                        // gives 40 for the trials field.
                        object objValue = field.ParseFieldValue(parts[1]);
                        if (parts.Length > 2)
                        {
                            // For a line such as Hydraulics USE "run.hyd", the stored value is the
                            // file name with its quotes removed, not the USE verb.
                            if (field.FOGFieldName == EpanetStructureConstants.Simulation.HYDRAULICS)
                            {
                                objValue = parts[2].Trim('"');
                            }
                            else if (field.FOGFieldName == EpanetStructureConstants.Simulation.QUALITY)
                            {
                                // A third token after QUALITY is the trace node when the mode is
                                // TRACE, so "Quality Trace N1" stores N1 as TRACE_NODE_ID;
                                // otherwise it is stored as the mass unit, as in "Quality Chem
                                // mg/L".
                                if (string.Equals(parts[1].Trim(), "trace", StringComparison.OrdinalIgnoreCase))
                                {
                                    row.Add(EpanetStructureConstants.Simulation.TRACE_NODE_ID, field.ParseFieldValue(parts[2]));
                                }
                                else
                                {
                                    row.Add(EpanetStructureConstants.Simulation.MASS_UNIT, field.ParseFieldValue(parts[2]));
                                }
                            }
                        }
                        row.Add(field.FOGFieldName, objValue);
                        break;
                    }
                    else if (parts.Length > 2 && string.Equals(field.Key, String.Format("{0} {1}", key, parts[1].Trim()), StringComparison.CurrentCultureIgnoreCase))
                    {
                        row.Add(field.FOGFieldName, field.ParseFieldValue(parts[2]));
                        break;
                    }
                }
                // The row is stored even when no field matched, leaving an empty dictionary.
                this.UpdateLine(row);
                m_parsedSection.Add(row);
            }
        }

        /// <summary>
        /// Looks for a pattern with id "1" in the parsed Patterns section and, if there is one,
        /// makes it the default pattern for ImportSection. Any error here is swallowed, which
        /// leaves the default null.
        /// </summary>
        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections)
        {
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                try
                {
                    EpanetInpImportSection section;
                    IDictionary<string, object> values = null;
                    if (inputSections.TryGetValue(InputSections.Patterns, out section))
                    {
                        values = section.GetValues(StructureConstants.TimeSeries.TIME_SERIES_ID);
                    }
                    if (values != null && values.ContainsKey("1"))
                    {
                        m_defaultPatternId = "1";
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
    /// <summary>
    /// Reads Times entries, which may carry a unit word or a clock format, and records a unit label
    /// next to each time value.
    /// </summary>
    internal sealed class ImportedTimeSection : EpanetInpImportSection
    {
        public ImportedTimeSection(ICalveNia project)
            : base(project, new EpanetInpImportField[]
            {
                new EpanetInpImportField(EpanetStructureConstants.Simulation.DURATION, -1, StructureFieldType.Time, 0, "Duration"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.HYDRAULIC_TIME_STEP, -1, StructureFieldType.Time, 3600, "Hydraulic Timestep"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.QUALITY_TIME_STEP, -1, StructureFieldType.Time, null, "Quality Timestep"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.RULE_TIME_STEP, -1, StructureFieldType.Time, null, "Rule Timestep"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.PATTERN_TIME_STEP, -1, StructureFieldType.Time, 3600, "Pattern Timestep"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.PATTERN_START, -1, StructureFieldType.Time, 0, "Pattern Start"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.REPORT_TIME_STEP, -1, StructureFieldType.Time, 3600, "Report Timestep"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.REPORT_START, -1, StructureFieldType.Time, 0, "Report Start"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.START_CLOCK_TIME, -1, StructureFieldType.Time, 0, "Start Clocktime"),
                new EpanetInpImportField(EpanetStructureConstants.Simulation.STATISTIC, -1, StructureFieldType.String, "NONE", "Statistic")
            })
        {
            this.FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
            this.SectionType = InputSections.Times;
            m_timeUnit.Add("sec", "Seconds");
            m_timeUnit.Add("seconds", "Seconds");
            m_timeUnit.Add("min", "Minutes");
            m_timeUnit.Add("minutes", "Minutes");
            m_timeUnit.Add("hours", "Hours");
            m_timeUnit.Add("hr", "Hours");
            m_timeUnit.Add("days", "Days");
            m_timeUnit.Add("am", "AM");
            m_timeUnit.Add("pm", "PM");
            // The empty key holds the label used for values written as hh:mm:ss.
            m_timeUnit.Add(string.Empty, "Time (hh:mm:ss)");
        }

        /// <summary>
        /// Maps a trailing unit token, ignoring case, to the label stored under
        /// "&lt;field&gt;Unit".
        /// </summary>
        private readonly IDictionary<string, string> m_timeUnit = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

        public override int ProcessorStepsRequired
        {
            get
            {
                return 0;
            }
        }

        protected override void ParseLine(string line)
        {
            if (line.StartsWith(";"))
            {
                return;
            }
            Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
            int indexOfComment = line.IndexOf(";");
            if (indexOfComment > 0)
            {
                line = line.Substring(0, indexOfComment);
            }
            string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // A line needs a keyword and at least one value token to produce a row.
            if (parts.Length > 1)
            {
                string key = parts[0].Trim();
                bool parsed = false;
                foreach (EpanetInpImportField field in Fields)
                {
                    if (string.Equals(field.Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        // All tokens after the keyword form the value, so "Duration 24 hours"
                        // passes "24 hours" to ParseFieldValue.
                        row.Add(field.FOGFieldName, field.ParseFieldValue(string.Join(" ", parts, 1, parts.Length - 1)));
                        parsed = true;
                    }
                    else if (string.Equals(field.Key, String.Format("{0} {1}", key, parts[1].Trim()), StringComparison.OrdinalIgnoreCase)
                        && parts.Length > 2)
                    {
                        row.Add(field.FOGFieldName, field.ParseFieldValue(string.Join(" ", parts, 2, parts.Length - 2)));
                        parsed = true;
                    }
                    // The statistic setting has no unit; for a time field, the last token on the
                    // line decides the unit.
                    if (parsed &&
                        field.FOGFieldName != EpanetStructureConstants.Simulation.STATISTIC)
                    {
                        // "hours" gives "Hours", "0:30" contains ':' and gives the hh:mm:ss label,
                        // and a bare "24" falls back to Hours.
                        string unitType = parts[parts.Length - 1].Trim();
                        if (m_timeUnit.ContainsKey(unitType))
                        {
                            row.Add(field.FOGFieldName + "Unit", m_timeUnit[unitType]);
                        }
                        else if (unitType.Contains(":"))
                        {
                            row.Add(field.FOGFieldName + "Unit", m_timeUnit[string.Empty]);
                        }
                        else
                        {
                            row.Add(field.FOGFieldName + "Unit", m_timeUnit["hours"]);
                        }
                        // The loop stops at the first matched time field, so one line yields one
                        // value and one unit.
                        break;
                    }
                }
                this.UpdateLine(row);
                m_parsedSection.Add(row);
            }
        }

        /// <summary>
        /// Writes the parsed time values and unit labels onto the first row of the simulation table
        /// and converts domain names to codes. Unlike the options import, it sets no default
        /// pattern and does not call UpdateRowBuffer. Failures are passed on to the caller.
        /// </summary>
        public override void ImportSection()
        {
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                try
                {
                    IFogElement time = m_project.Structure[FogElementName];
                    using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(time.ESRITable))
                    {
                        if (cursor.GetNext())
                        {
                            IFogFields fields = time.Fields;
                            for (int i = 0; i < m_parsedSection.Count; i++)
                            {
                                ParsedValuesSection section = m_parsedSection[i] as ParsedValuesSection;
                                if (section != null)
                                {
                                    foreach (var kvp in section)
                                    {
                                        IFogField field = fields[kvp.Key];
                                        if (field != null)
                                        {
                                            object value = kvp.Value;
                                            if (value is string && !string.IsNullOrEmpty((string)value) && field.IsDomain)
                                            {
                                                value = GdbUtils.GetDomainValueByName(value.ToString(), field.ESRIDomain, true);
                                            }

                                            GdbUtils.SetRowValue(cursor.CurrentRow, field.ESRIIndex, value);
                                        }
                                    }
                                }
                            }
                            cursor.UpdateCurrent();
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Flattens the rows the same way as the options section: the parameter is unused, the
        /// result is null when nothing was parsed, and a repeated key makes Add throw.
        /// </summary>
        public override IDictionary<string, object> GetValues(string inputFieldName)
        {
            IDictionary<string, object> values = null;
            if (m_parsedSection != null && m_parsedSection.Count > 0)
            {
                values = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                for (int i = 0; i < m_parsedSection.Count; i++)
                {
                    ParsedValuesSection section = m_parsedSection[i] as ParsedValuesSection;
                    if (section != null)
                    {
                        foreach (var kvp in section)
                        {
                            values.Add(kvp);
                        }
                    }
                }
            }
            return values;
        }
    }
    /// <summary>
    /// Reads Report lines as generic Key/Value pairs and maps a fixed set of keys onto simulation
    /// fields.
    /// </summary>
    internal sealed class ImportedReportSection : EpanetInpImportSection
    {
        public ImportedReportSection(ICalveNia project)
            : base(project, new EpanetInpImportField[]
            {
                new EpanetInpImportField("Key", -1, StructureFieldType.String),
                new EpanetInpImportField("Value", -1, StructureFieldType.String)
            })
        {
            this.FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
            this.SectionType = InputSections.Report;
            // Only these report keys are imported; ImportSection skips any other key.
            m_fogFieldInputFieldPairs.Add("Page", EpanetStructureConstants.Simulation.PAGE_SIZE);
            m_fogFieldInputFieldPairs.Add("File", EpanetStructureConstants.Simulation.FILE);
            m_fogFieldInputFieldPairs.Add("Status", EpanetStructureConstants.Simulation.STATUS);
            m_fogFieldInputFieldPairs.Add("Summary", EpanetStructureConstants.Simulation.SUMMARY);
            m_fogFieldInputFieldPairs.Add("Messages", EpanetStructureConstants.Simulation.MESSAGES);
            m_fogFieldInputFieldPairs.Add("Energy", EpanetStructureConstants.Simulation.ENERGY);
        }

        /// <summary>
        /// Keyword lookups ignore case, so "PAGE" and "page" both map to the page-size field.
        /// </summary>
        private readonly Dictionary<string, string> m_fogFieldInputFieldPairs =
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public override int ProcessorStepsRequired
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts a page size to an integer before the row is stored, so "Page 55" stores 55; a
        /// non-numeric value makes Convert.ToInt32 throw.
        /// </summary>
        protected override void UpdateLine(IDictionary<string, object> parsedValues)
        {
            object key;
            if (parsedValues != null &&
                parsedValues.TryGetValue("Key", out key) &&
                key != null)
            {
                if (string.Equals(key.ToString(), "page", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(key.ToString(), "pagesize", StringComparison.OrdinalIgnoreCase))
                {
                    if (parsedValues.TryGetValue("Value", out key))
                    {
                        parsedValues["Value"] = Convert.ToInt32(key);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the row unchanged when the report table has no rows; errors are passed on to the
        /// caller.
        /// </summary>
        public override void ImportSection()
        {
            if (m_parsedSection == null || m_parsedSection.Count == 0)
            {
                return;
            }
            try
            {
                IFogElement report = m_project.Structure[FogElementName];
                if (report.IsEmpty)
                {
                    return;
                }
                using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(report.ESRITable))
                {
                    // Values go only into the first row of the report element's table.
                    if (cursor.GetNext())
                    {
                        for (int i = 0; i < m_parsedSection.Count; i++)
                        {
                            ParsedValuesSection section = m_parsedSection[i] as ParsedValuesSection;
                            if (section == null || section.Count == 0)
                            {
                                continue;
                            }

                            // Rows with no Key, or with a key outside the mapping, are ignored.
                            string key = section["Key"] as string;
                            string fieldName;
                            if (string.IsNullOrEmpty(key) ||
                                !m_fogFieldInputFieldPairs.TryGetValue(key, out fieldName))
                            {
                                continue;
                            }
                           
                            // A mapped name that the element does not define gives null and is
                            // skipped.
                            IFogField field = report.Fields[fieldName];

                            if (field == null)
                            {
                                continue;
                            }

                            object value = null;
                            section.TryGetValue("Value", out value);

                            // Domain names are turned into codes, and a name the domain does not
                            // know falls back to the field's default value instead of writing
                            // null.
                            if (field.IsDomain && value != null)
                            {
                                value = GdbUtils.GetDomainValueByName(value.ToString(), field.ESRIDomain, true)
                                    ?? field.ESRIField.DefaultValue;
                            }

                            // A row with no Value writes null to the field.
                            GdbUtils.SetRowValue(cursor.CurrentRow, field.ESRIIndex, value);
                        }                    
                        // All mapped values are stored in a single update of the row.
                        cursor.UpdateCurrent();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
    /// <summary>
    /// Collects node X/Y positions by node id and exposes them through Coordinates.
    /// </summary>
    internal sealed class ImportedCoordinateSection : EpanetInpImportSection
    {
        public ImportedCoordinateSection(ICalveNia project)
            : base(project, new EpanetInpImportField[]
            {
                new EpanetInpImportField("NodeID_", 32, StructureFieldType.String),
                new EpanetInpImportField("X_", -1, StructureFieldType.Double),
                new EpanetInpImportField("Y_", -1, StructureFieldType.Double)
            })
        {
            this.SectionType = InputSections.Coordinates;
        }

        public override int ProcessorStepsRequired
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Null until ParseSection runs, and rebuilt on every parse so that earlier content does
        /// not carry over.
        /// </summary>
        private Dictionary<string, KeyValuePair<double, double>> m_coordinates;

        public IDictionary<string, KeyValuePair<double, double>> Coordinates
        {
            get
            {
                return m_coordinates;
            }
        }

        public override void ParseSection(string sectionContent)
        {
            // UpdateLine writes into this dictionary while the base parse runs, so it is created
            // first.
            m_coordinates = new Dictionary<string, KeyValuePair<double, double>>(StringComparer.CurrentCultureIgnoreCase);
            base.ParseSection(sectionContent);
        }

        protected override void UpdateLine(IDictionary<string, object> parsedValues)
        {
            object id, x, y;
            if (parsedValues != null &&
                parsedValues.Count > 0 &&
                parsedValues.TryGetValue("NodeID_", out id) &&
                !string.IsNullOrEmpty((string)id) &&
                parsedValues.TryGetValue("X_", out x) &&
                parsedValues.TryGetValue("Y_", out y) &&
                x != null &&
                y != null)
            {
                // Lines missing an id or a coordinate are skipped; a repeated node id keeps the
                // last position.
                m_coordinates[(string)id] = new KeyValuePair<double, double>(Convert.ToDouble(x), Convert.ToDouble(y));
            }
        }
    }
    /// <summary>
    /// Collects the intermediate points of links in file order and keeps the given spatial
    /// reference in UserSpatialReference.
    /// </summary>
    internal sealed class ImportedVerticesSection : EpanetInpImportSection
    {
        public ImportedVerticesSection(ICalveNia project, ISpatialReference userDefinedSpatialReference)
            : base(project, new EpanetInpImportField[]
            {
                new EpanetInpImportField("Link", 32, StructureFieldType.String),
                new EpanetInpImportField("X-Coord", -1, StructureFieldType.Double),
                new EpanetInpImportField("Y-Coord", -1, StructureFieldType.Double)
            })
        {
            this.SectionType = InputSections.Vertices;
            this.UserSpatialReference = userDefinedSpatialReference;
        }

        public override int ProcessorStepsRequired
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Null until ParseSection runs; each parse starts a fresh dictionary keyed by link id,
        /// ignoring case.
        /// </summary>
        private Dictionary<string, IList<KeyValuePair<double, double>>> m_intermediatePoints;

        public IDictionary<string, IList<KeyValuePair<double, double>>> IntermediatePoints
        {
            get
            {
                return m_intermediatePoints;
            }
        }

        public override void ParseSection(string sectionContent)
        {
            // The dictionary is created before the base parse because UpdateLine appends to it.
            m_intermediatePoints = new Dictionary<string, IList<KeyValuePair<double, double>>>(StringComparer.CurrentCultureIgnoreCase);
            base.ParseSection(sectionContent);
        }

        protected override void UpdateLine(IDictionary<string, object> parsedValues)
        {
            object id;
            // Lines without a link id or without either coordinate add nothing.
            if (parsedValues != null &&
                parsedValues.TryGetValue("Link", out id) &&
                id != null)
            {
                string strId = (string)id;
                object x, y;
                if (parsedValues.TryGetValue("X-Coord", out x) &&
                    x != null &&
                    parsedValues.TryGetValue("Y-Coord", out y) &&
                    y != null)
                {
                    IList<KeyValuePair<double, double>> points;
                    // Points for one link accumulate in file order, so "P1 10 20" followed by "P1
                    // 15 25" gives P1 the list (10,20), (15,25).
                    if (!m_intermediatePoints.TryGetValue(strId, out points))
                    {
                        points = new List<KeyValuePair<double, double>>();
                        m_intermediatePoints.Add(strId, points);
                    }
                    points.Add(new KeyValuePair<double, double>(Convert.ToDouble(x), Convert.ToDouble(y)));
                }
            }
        }
    }
}
