/*
 * Parses one bracketed section of a text input file and writes its entries as rows or features of
 * a target project element. CreateImportedSection reads the section name and builds the matching
 * subclass. ParseSection splits the text into lines, and ParseLine maps each line's
 * whitespace-separated tokens onto Fields by position, storing a name-to-value dictionary in
 * m_parsedSection. ImportSection later inserts one row per stored dictionary, building geometry
 * from a Points entry for feature classes. Subclasses adjust behaviour through the virtual hooks,
 * and the Get helpers and MergeSections let sections share parsed entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet.ExportImport.InpFile
{
    /// <summary>
    /// Base for the section importers; parsing must run before ImportSection, which does nothing
    /// while m_parsedSection is empty.
    /// </summary>
    internal abstract class EpanetInpImportSection
    {
        #region Protected Fields

        protected ICalveNia m_project;
        /// <summary>
        /// When set, CreateGeometry turns a multi-point line into its midpoint, so line-shaped
        /// input lands in a point feature class.
        /// </summary>
        protected bool m_isCentralGeometry;
        /// <summary>
        /// When set, features get an empty point shape and are still inserted by ImportSection even
        /// though they carry no coordinates.
        /// </summary>
        protected bool m_createEmptyGeometry;
        /// <summary>
        /// Target name for text after a ; on a data line; left null, inline comments are discarded.
        /// </summary>
        protected string m_commentFOGFieldName;

        /// <summary>
        /// Parsed entries in file order, one per data line; ParseLine adds dictionaries and text
        /// sections add strings, and readers pick entries by casting to ParsedValuesSection or
        /// ParsedTextSection.
        /// </summary>
        protected ParsedImportSections m_parsedSection = new ParsedImportSections();

        #endregion Protected Fields

        protected EpanetInpImportSection(ICalveNia project, params EpanetInpImportField[] inputFields)
        {
            m_project = project;
            // Context supplies the progress bar that ImportSection steps per entry.
            this.Context = new ApplicationContext(project.ConfigurationManager.Application);
            if (inputFields != null)
                Fields = new List<EpanetInpImportField>(inputFields);
        }

        #region Public Properties

        /// <summary>
        /// Position in this list is the token position on a data line: Fields[0] receives the first
        /// token.
        /// </summary>
        public IList<EpanetInpImportField> Fields { get; private set; }

        /// <summary>
        /// Taken from the bracketed header line with the brackets stripped, so [PIPES] gives PIPES.
        /// </summary>
        public string SectionName { get; private set; }

        public InputSections SectionType { get; protected set; }
        public ESRI.ArcGIS.Geometry.ISpatialReference UserSpatialReference { get; protected set; }
        protected ApplicationContext Context { get; private set; }
        #endregion Public properties

        #region Protected Properties

        /// <summary>
        /// Gets the name of the FOG element, the imported input section data is directed to
        /// </summary>
        public string FogElementName { get; protected set; }

        #endregion Protected properties

        /// <summary>
        /// Counts every parsed entry, including lines whose features are later skipped for lacking
        /// geometry.
        /// </summary>
        public int FeatureCount { get { return m_parsedSection.Count; } }

        /// <summary>
        /// Sets the progress range; ImportSection steps the bar once for each value entry it
        /// processes.
        /// </summary>
        public virtual int ProcessorStepsRequired { get { return FeatureCount; } }

        #region Protected Methods

        #region Virtual

        /// <summary>
        /// Called just before a row or feature is inserted, after all parsed values and the shape
        /// are set, so overrides can fill or correct columns.
        /// </summary>
        protected virtual void UpdateRowBuffer(IRowBuffer rowBuffer)
        {
        }

        #endregion Virtual

        #endregion Protected Methods

        #region Protected Indexers

        /// <summary>
        /// Linear search with case-sensitive comparison; returns the first match, or null for an
        /// empty name or no match.
        /// </summary>
        protected EpanetInpImportField this[string fogFieldName]
        {
            get
            {
                if (!String.IsNullOrEmpty(fogFieldName))
                    foreach (EpanetInpImportField field in Fields)
                        if (field.FOGFieldName == fogFieldName)
                            return field;

                return null;
            }
        }

        #endregion Private Indexers

        #region Public Methods

        /// <summary>
        /// Parses the supplied section content by parsing it line by line using LineParser.
        /// </summary>
        /// <param name="sectionContent">The section content.</param>
        public virtual void ParseSection(string sectionContent)
        {
            if (String.IsNullOrEmpty(sectionContent))
                return;

            // Splitting on both CR and LF with empty entries removed handles either line ending
            // without producing blank lines.
            string[] sectionLines = sectionContent.Split(Environment.NewLine.ToCharArray(),
                                              StringSplitOptions.RemoveEmptyEntries);
            foreach (string sectionLine in sectionLines)
            {
                string line = (sectionLine ?? String.Empty).Trim();

                if (line.Length == 0) continue; //we do not process empty lines at all

                // A header line sets SectionName and SectionType; every other line is cut to its
                // first 255 characters before ParseLine sees it.
                if (line.StartsWith("[") && line.EndsWith("]")) //section name is always the first line in the section content string
                {
                    SectionName = line.Trim('[', ']');

                    try
                    {
                        // A name the lookup cannot resolve leaves SectionType unchanged instead of
                        // failing the parse.
                        SectionType = EpanetInpFileUtils.InputSectionNames.GetByStringSynonym(SectionName);
                    }
                    catch (Exception) {/* ignore */}
                }
                else
                    ParseLine(line.Length > 255 ? line.Substring(0, 255) : line);
            }
        }

        /// <summary>
        /// Hook called with all parsed sections keyed by type, letting a section pull data from
        /// others before import; the base does nothing.
        /// </summary>
        public virtual void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections)
        {
        }

        /// <summary>
        /// Returns without error when nothing was parsed or no target element is set.
        /// </summary>
        public virtual void ImportSection()
        {
            if (m_parsedSection == null || m_parsedSection.Count <= 0 || String.IsNullOrEmpty(FogElementName))
                return; //silently do nothing

            try
            {
                // Any exception from here on is passed on to the caller; a failure part way
                // through leaves the rows already inserted.
                IFogElement sourceElement = m_project.Structure[FogElementName];

                // One insert cursor serves the whole section and is disposed even if an insert
                // throws.
                using (FOGCursor cursor = FOGCursor.MakeInsertCursor(sourceElement.ESRITable))
                {
                    foreach (var parsedSection in m_parsedSection)
                    {
                        var values = parsedSection as ParsedImportSections.ParsedValuesSection;
                        if (values == null) continue;
                        // Text entries and empty dictionaries add nothing and do not step the
                        // progress bar.
                        if (values.ValuesByName == null || values.Count <= 0) continue;

                        IRowBuffer rowBuffer = sourceElement.IsFeatureClass
                                                   ? GdbUtils.CreateFeatureBuffer(sourceElement.ESRIFeatureClass)
                                                   : GdbUtils.CreateRowBuffer(sourceElement.ESRITable);
                        foreach (var itemValue in values.ValuesByName)
                        {
                            // Parsed names with no matching field in the element are skipped, so
                            // helper entries such as Points are not written as columns.
                            IFogField field = sourceElement.Fields[itemValue.Key];
                            if (field == null) continue;

                            object value = itemValue.Value;
                            // A domain field receives the coded value whose name matches the
                            // parsed text; with no match it gets the field's default instead of
                            // the raw text.
                            if (value != null && field.IsDomain && !String.IsNullOrEmpty(value as string))
                            {
                                //try to assign a domain index
                                value = GdbUtils.GetDomainValueByName(value as string,
                                                                      field.ESRIDomain,
                                                                      true) ?? field.ESRIField.DefaultValue;
                            }

                            // Text longer than the column is cut to the column length, so an
                            // over-long value is shortened rather than rejected by the insert.
                            if (value != null && field.ESRIFieldType == esriFieldType.esriFieldTypeString)
                            {
                                int length = field.ESRIField.Length;

                                if (((string)value).Length > length)
                                {
                                    value = ((string)value).Substring(0, length);
                                }
                            }

                            GdbUtils.SetRowValue(rowBuffer,
                                                 field.ESRIIndex,
                                                 value);
                        }

                        if (sourceElement.IsFeatureClass)
                        {
                            var featureBuffer = rowBuffer as IFeatureBuffer;
                            // The Points entry must be a list of x/y pairs or absent. A feature is
                            // inserted only when a shape was built and is non-empty, or when empty
                            // shapes are allowed; otherwise the row is dropped but the progress
                            // bar still steps.
                            featureBuffer.Shape =
                                CreateGeometry((IList<KeyValuePair<double, double>>)(values.ContainsKey("Points")
                                    ? values["Points"]
                                    : null),
                                    this.UserSpatialReference,
                                    sourceElement.ESRISpatialReference);
                            //do not import features without geometry -- because no XY info is available (e.g. [OPTIONS]). [MapPoints] and [MapDimensions] commands are not supported
                            if (featureBuffer.Shape != null && (featureBuffer.Shape.IsEmpty == false || m_createEmptyGeometry))
                            {
                                // UpdateRowBuffer runs before OnCreatingFeature, so any values it
                                // sets are already present when the project's feature-creation
                                // handler sees the buffer.
                                UpdateRowBuffer(rowBuffer);

                                m_project.Structure.ObjectGroupFactory.OnCreatingFeature(featureBuffer, sourceElement.ESRIFeatureClass);

                                cursor.InsertFeature(featureBuffer);
                            }
                        }
                        else
                        {
                            UpdateRowBuffer(rowBuffer);

                            cursor.InsertRow(rowBuffer);
                        }
                        this.Context.StepProgressBar();
                    }
                }

                if (sourceElement.IsFeatureClass)
                {
                    // The extent is refreshed once after all inserts so the new features fall
                    // inside the feature class bounds.
                    GdbUtils.UpdateFeatureClassExtent(sourceElement.ESRIFeatureClass);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Builds, per node ID, the largest inner diameter among all parsed entries that name that
        /// node as from or to node. Example: A from N1 to N2 with 100 and B from N2 to N3 with 150
        /// give N1=100, N2=150, N3=150.
        /// </summary>
        public void GetManholeMaxDiameters(IDictionary<string, object> maxInnerDiameters,
                                           string fromNodeIDInputFieldName,
                                           string toNodeIDInputFieldName,
                                           string innerDiameterInputFieldName)
        {
            if (String.IsNullOrEmpty(fromNodeIDInputFieldName) || String.IsNullOrEmpty(toNodeIDInputFieldName) ||
                String.IsNullOrEmpty(innerDiameterInputFieldName)) return;
            if (maxInnerDiameters == null)
                maxInnerDiameters = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

            foreach (var parsedSection in m_parsedSection)
            {
                var values = parsedSection as ParsedImportSections.ParsedValuesSection;
                if (values == null) continue;

                string fromNodeID =
                    (string)(values.ContainsKey(fromNodeIDInputFieldName)
                        ? values[fromNodeIDInputFieldName]
                        : null);
                string toNodeID =
                    (string)(values.ContainsKey(toNodeIDInputFieldName) ? values[toNodeIDInputFieldName] : null);
                // The diameter value must be a double or absent; any other stored type fails this
                // cast.
                double? innerDiameter = (double?)(values.ContainsKey(innerDiameterInputFieldName)
                                            ? values[innerDiameterInputFieldName]
                                            : null);

                if (String.IsNullOrEmpty(fromNodeID) == false)
                {
                    if (maxInnerDiameters.ContainsKey(fromNodeID) == false)
                    {
                        // A node first seen with no diameter is stored as null and replaced once
                        // an entry with a diameter touches it.
                        maxInnerDiameters.Add(fromNodeID, innerDiameter.HasValue ? (object)innerDiameter.Value : null);
                    }
                    else
                    {
                        double? val = (double?)maxInnerDiameters[fromNodeID];
                        // An existing value is never lowered, and a missing new diameter leaves
                        // the stored value as it is.
                        if (val.HasValue && innerDiameter.HasValue)
                        {
                            maxInnerDiameters[fromNodeID] = Math.Max(innerDiameter.Value, val.Value);
                        }
                        else if (val.HasValue == false && innerDiameter.HasValue)
                        {
                            maxInnerDiameters[fromNodeID] = innerDiameter.Value;
                        }
                        //original will be used in else case
                    }
                }

                if (String.IsNullOrEmpty(toNodeID) == false)
                {
                    if (maxInnerDiameters.ContainsKey(toNodeID) == false)
                    {
                        maxInnerDiameters.Add(toNodeID, innerDiameter.HasValue ? (object)innerDiameter.Value : null);
                    }
                    else
                    {
                        double? val = (double?)maxInnerDiameters[toNodeID];
                        if (val.HasValue && innerDiameter.HasValue)
                        {
                            maxInnerDiameters[toNodeID] = Math.Max(innerDiameter.Value, val.Value);
                        }
                        else if (val.HasValue == false && innerDiameter.HasValue)
                        {
                            maxInnerDiameters[toNodeID] = innerDiameter.Value;
                        }
                        //original will be used in else case
                    }
                }
            }
        }

        /// <summary>
        /// Fills the caller's dictionary with node ID to elevation, using the first parsed entry
        /// per ID that has an elevation; IDs already present are left untouched, so values added
        /// earlier win.
        /// </summary>
        public void GetNodeElevation(IDictionary<string, object> nodeIDElevation,
                                     string nodeIDInputFieldName,
                                     string nodeElevationInputFieldName)
        {
            if (m_parsedSection == null || nodeIDElevation == null || String.IsNullOrEmpty(nodeIDInputFieldName) ||
                String.IsNullOrEmpty(nodeElevationInputFieldName)) return;


            for (int i = 0; i < m_parsedSection.Count; i++)
            {
                var values = m_parsedSection[i] as ParsedImportSections.ParsedValuesSection;
                if (values == null || values.ContainsKey(nodeIDInputFieldName) == false) continue;

                string nodeID = values[nodeIDInputFieldName] as String;

                if (String.IsNullOrEmpty(nodeID)) continue;
                // Entries lacking the elevation key add nothing, so a later entry for the same ID
                // can still supply it.
                if (nodeIDElevation.ContainsKey(nodeID) == false && values.ContainsKey(nodeElevationInputFieldName))
                {
                    nodeIDElevation.Add(nodeID, values[nodeElevationInputFieldName]);
                }
            }
        }

        #endregion Public methods

        #region Protected Methods

        /// <summary>
        /// Turns one data line into a dictionary keyed by field name, stores it in m_parsedSection,
        /// and wraps any per-token error in InpFileParsingException.
        /// </summary>
        protected virtual void ParseLine(string line)
        {
            //comments are too important, so process them before any check for empty lines
            if (line.StartsWith(";"))
            {
                // Full-line comments never become entries; only subclasses overriding ParseComment
                // act on them.
                ParseComment(line);
                return;
            }
            // Case-insensitive keys let later lookups such as Points or node ID names match
            // regardless of case.
            var currentParsedValues = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

            //load _comment values too
            int commentPos = line.IndexOf(";");
            // Position 0 cannot occur here since such lines went to ParseComment; for J1 10 ;main
            // the text main is stored and the line becomes J1 10.
            if (commentPos > 0)
            {
                if (String.IsNullOrEmpty(m_commentFOGFieldName) == false
                    && currentParsedValues.ContainsKey(m_commentFOGFieldName) == false)
                {
                    string commentLine = line.Substring(commentPos + 1).Trim();
                    if (commentLine.Length > 0)
                        currentParsedValues.Add(m_commentFOGFieldName, commentLine);
                }
                line = line.Substring(0, commentPos);
            }

            // Splitting on null splits at any whitespace, so tabs and repeated spaces separate
            // tokens equally.
            string[] fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

            for (int fieldIndex = 0; fieldIndex < fields.Length; fieldIndex++)
            {
                string fText = fields[fieldIndex];
                try
                {
                    // Tokens beyond the defined Fields are skipped.
                    if (Fields == null || Fields.Count <= fieldIndex) continue;
                    EpanetInpImportField field = Fields[fieldIndex];

                    if (field.HasEmbeddedFields)
                    {
                        // A field with embedded fields consumes all remaining tokens as
                        // keyword-value pairs; tokens that match no keyword are passed over.
                        for (; fieldIndex < fields.Length; fieldIndex++)
                        {
                            fText = fields[fieldIndex];
                            foreach (KeyValuePair<string, EpanetInpImportField> embeddedField in
                                field.EmbeddedFields)
                            {
                                string fieldName = embeddedField.Key;
                                EpanetInpImportField eInpField = embeddedField.Value;

                                // The keyword must match ignoring case and be followed by another
                                // token; that token is parsed by the embedded field and stored
                                // under the embedded field's name, and a repeated keyword
                                // overwrites the earlier value.
                                if (String.Equals(fText, eInpField.Key, StringComparison.OrdinalIgnoreCase) &&
                                    fields.Length > fieldIndex + 1 &&
                                    String.IsNullOrEmpty(fieldName) == false)
                                {
                                    object fEValue =
                                        eInpField.ParseFieldValue(fields[++fieldIndex] /*value comes after the Key*/);
                                    if (currentParsedValues.ContainsKey(fieldName) == false)
                                        currentParsedValues.Add(fieldName, fEValue);
                                    else
                                        currentParsedValues[fieldName] = fEValue;
                                    // After a match the inner loop stops, and the outer increment
                                    // moves past the consumed value token.
                                    break;
                                }
                            }
                        }
                    }
                    else if (String.IsNullOrEmpty(field.FOGFieldName) == false)
                    {
                        // Fields with an empty name act as placeholders: their token is read but
                        // not stored.
                        currentParsedValues[field.FOGFieldName] = field.ParseFieldValue(fText);
                    }
                }
                catch (Exception ex)
                {
                    // The whole line goes into the message, and the original error is kept as the
                    // inner exception.
                    throw new InpFileParsingException(String.Format(Resources.LINE_PROBABLY_INCLUDES_EXTRA_SPACE_TEMPLATE, line), ex);
                }
            }
            // UpdateLine may add, change or remove values before the dictionary is stored.
            UpdateLine(currentParsedValues);
            m_parsedSection.Add((IDictionary<string, object>)currentParsedValues);
        }

        protected virtual void ParseComment(string line)
        {
        }

        protected virtual void UpdateLine(IDictionary<string, object> parsedValues)
        {
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Returns a lookup from each entry's inputFieldName value to its remaining values, or null
        /// for an empty name. Entries without that value are skipped, and the first entry per key
        /// wins, with keys compared ignoring case.
        /// </summary>
        public virtual IDictionary<string, object> GetValues(string inputFieldName)
        {
            Dictionary<string, object> values = null;
            if (String.IsNullOrEmpty(inputFieldName) == false)
            {
                values = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                foreach (var parsedSection in m_parsedSection)
                {
                    var parsedValues = parsedSection as ParsedImportSections.ParsedValuesSection;
                    if (parsedValues != null)
                    {
                        string key = null;
                        IDictionary<string, object> attributes = new Dictionary<string, object>();
                        foreach (var p in parsedValues)
                        {
                            // This comparison is case-sensitive, unlike the parsed dictionary, so
                            // inputFieldName must match the stored key's case.
                            if (p.Key == inputFieldName)
                                key = p.Value as String;
                            else if (attributes.ContainsKey(p.Key) == false)
                                attributes.Add(p);
                        }
                        if (String.IsNullOrEmpty(key) == false && values.ContainsKey(key) == false)
                            values.Add(key, attributes);
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Appends every parsed entry of the given sections after this section's own, in argument
        /// order; the sections' types are not compared.
        /// </summary>
        public virtual void MergeSections(params EpanetInpImportSection[] sections)
        {
            if (m_parsedSection == null || sections == null) return;
            foreach (EpanetInpImportSection section in sections)
            {
                if (section.m_parsedSection == null) continue;
                foreach (var parsedSection in section.m_parsedSection)
                {
                    m_parsedSection.Add(parsedSection);
                }
            }
        }
        #endregion Public Methods

        #region Static Methods
        /// <summary>
        /// Reads the name between the first [ and the first ] and returns true when no non-comment
        /// line follows the ]. Example: [PIPES] followed only by ;note lines gives PIPES and true;
        /// empty content gives an empty name and true.
        /// </summary>
        private static bool TryGetSectionName(string sectionContent, out string sectionName)
        {
            bool onlyCommentLines = true;
            sectionName = String.Empty;
            if (String.IsNullOrEmpty(sectionContent)) return onlyCommentLines;
            int startPos = sectionContent.IndexOf("[", 0);
            int endPos = sectionContent.IndexOf("]", 0);

            if (startPos >= 0 && endPos >= 0)
            {
                string[] lines = sectionContent.Substring(endPos + 1).Split(Environment.NewLine.ToCharArray(),
                 StringSplitOptions.RemoveEmptyEntries);
                foreach (string ln in lines)
                {
                    string trimedLine = ln.Trim();
                    if (!trimedLine.StartsWith(";"))
                    {
                        onlyCommentLines = false;
                    }
                }

                sectionName = sectionContent.Substring(startPos + 1, endPos - (startPos + 1));
            }
            return onlyCommentLines;
        }

        /// <summary>
        /// Factory method for creating InpFile section input objects.
        /// </summary>
        /// <param name="sectionContent">The section content</param>
        /// <param name="project">The input data model where the data will be written before it is actually written to the database</param>
        /// <param name="userDefinedSpatialReference">The spatial reference selected by the user for point creation</param>
        public static EpanetInpImportSection CreateImportedSection(string sectionContent, ICalveNia project, ISpatialReference userDefinedSpatialReference)
        {
            // Returns null for empty content, a missing name, comment-only sections other than
            // Demands, Tag, and any type without a case below.
            if (String.IsNullOrEmpty(sectionContent))
                return null;

            string sectionName;
            bool containsOnlyCommentLines = TryGetSectionName(sectionContent, out sectionName);

            if (String.IsNullOrEmpty(sectionName))
                return null;

            try
            {
                // Unlike in ParseSection, this lookup is not guarded, so any exception from it
                // reaches the caller.
                InputSections sectionType = EpanetInpFileUtils.InputSectionNames.GetByStringSynonym(sectionName);
                // Demands is created even with only comment lines, while every other comment-only
                // section is skipped.
                if (sectionType != InputSections.Demands && containsOnlyCommentLines)
                    return null;
                switch (sectionType)
                {
                    case InputSections.Title:
                        return new ImportedTitleSection(project);

                    case InputSections.Junctions:
                        return new ImportedJunctionSection(project, userDefinedSpatialReference);

                    case InputSections.Reservoirs:
                        return new ImportedReservoirSection(project, userDefinedSpatialReference);

                    case InputSections.Tanks:
                        return new ImportedTankSection(project, userDefinedSpatialReference);

                    case InputSections.Pipes:
                        return new ImportedPipeSection(project, userDefinedSpatialReference);

                    case InputSections.Pumps:
                        return new ImportedPumpSection(project, userDefinedSpatialReference);

                    case InputSections.Valves:
                        return new ImportedControlValveSection(project, userDefinedSpatialReference);

                    case InputSections.Tag:
                        return null;

                    case InputSections.Emitters:
                        return new ImportedEmitterSection(project, userDefinedSpatialReference);

                    case InputSections.Curves:
                        return new ImportedCurveSection(project);

                    case InputSections.Patterns:
                        return new ImportedPatternSection(project);

                    case InputSections.Energy:
                        return new ImportedEnergySection(project);

                    case InputSections.Status:
                        return new ImportedStatusSection(project);

                    case InputSections.Controls:
                        return new ImportedControlSection(project);

                    case InputSections.Rules:
                        return new ImportedRuleSection(project);

                    case InputSections.Demands:
                        return new ImportedDemandSection(project, userDefinedSpatialReference);

                    case InputSections.Quality:
                        return new ImportedQualitySection(project);

                    case InputSections.Reactions:
                        return new ImportedReactionSection(project);

                    case InputSections.Sources:
                        return new ImportedSourceSection(project);

                    case InputSections.Mixing:
                        return new ImportedMixingSection(project);

                    case InputSections.Options:
                        return new ImportedOptionSection(project);

                    case InputSections.Coordinates:
                        return new ImportedCoordinateSection(project);

                    case InputSections.Times:
                        return new ImportedTimeSection(project);

                    case InputSections.Report:
                        return new ImportedReportSection(project);

                    case InputSections.Vertices:
                        return new ImportedVerticesSection(project, userDefinedSpatialReference);

                    default:
                        return null;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Returns null when the feature class has no spatial reference, or when points or the user
        /// reference are missing and empty geometry is off; one point gives a projected point,
        /// several give a projected polyline.
        /// </summary>
        protected virtual IGeometry CreateGeometry(IList<KeyValuePair<double, double>> points, ISpatialReference userSelectedSR, ISpatialReference featureClassSR)
        {
            IGeometry geometry = null;

            if (featureClassSR != null)
            {
                if (this.m_createEmptyGeometry)
                {
                    geometry = GeometryUtils.CreateEmptyGeometry(esriGeometryType.esriGeometryPoint, featureClassSR);
                }
                else if (points != null && points.Count > 0 && userSelectedSR != null)
                {
                    if (points.Count == 1)
                    {
                        var coords = points[0];
                        // Coordinates are built in the user's reference, Key as x and Value as y,
                        // then projected into the feature class reference.
                        geometry = GeometryUtils.Project<IPoint>(GeometryUtils.CreatePoint(coords.Key, points[0].Value, userSelectedSR), featureClassSR);
                    }
                    else
                    {
                        List<IPoint> vertices = new List<IPoint>(points.Count);
                        foreach (var point in points)
                        {
                            IPoint pP = GeometryUtils.CreatePoint(point.Key, point.Value, userSelectedSR);
                            vertices.Add(pP);
                        }
                        geometry = GeometryUtils.Project<IPolyline>(GeometryUtils.CreatePolyline(vertices), featureClassSR);
                        vertices.Clear();

                        // The midpoint is taken at half the line's length, as the normalized flag
                        // is true, and replaces the polyline as the result.
                        if (m_isCentralGeometry && GeometryUtils.IsNullOrEmpty(geometry) == false)
                        {
                            IPoint centralPoint = GeometryUtils.CreatePoint(0, 0, featureClassSR);
                            ((IPolyline)geometry).QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true,
                                                             centralPoint);
                            geometry = centralPoint;
                        }
                    }
                }
            }
            return geometry;
        }
    }
}
