/*
 * Collects EPANET curve rows into one record per curve ID and writes each record as a multipoint
 * feature whose points are the curve's X/Y pairs. While lines are read, ParseComment takes a type
 * and description from a comment line, and UpdateLine stamps them onto the data rows of the curve
 * that follows. UpdateSection then gathers the curve IDs that the Tanks, Pumps, Valves and Energy
 * sections reference, grouped by use. It merges the rows by ID and uses those references to type
 * curves whose comment gave none. ImportSection inserts the merged curves and steps the progress
 * bar once per curve.
 */
namespace FOG.Project.FOG4Epanet {
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;
    using System;
    using System.Collections.Generic;

    internal sealed class ImportedCurveSection : EpanetInpImportSection {
        #region Fields
        /// <summary>
        /// Type from the latest comment line; ParseComment sets it and UpdateLine clears it when
        /// the curve ID changes.
        /// </summary>
        private EpanetTabularDataType m_tabularDataType;
        /// <summary>
        /// Description from the latest comment line, kept and cleared in the same way as
        /// m_tabularDataType.
        /// </summary>
        private string m_description;
        /// <summary>
        /// Curve ID of the first data row after the latest comment; null means the next row claims
        /// that comment.
        /// </summary>
        private string m_commentCurveId;
        /// <summary>
        /// Curve IDs referenced by other sections, grouped by the use they are referenced for.
        /// AddCurveIdToDictionary fills it, and it is used only to type curves that have no TYPE.
        /// </summary>
        private readonly Dictionary<EpanetTabularDataType, List<string>> m_curveTypes = new Dictionary<EpanetTabularDataType, List<string>>();
        /// <summary>
        /// One merged record per curve ID, ignoring case, so rows for P1 and p1 share one point
        /// list.
        /// </summary>
        private readonly Dictionary<string, CurveInfo> m_curves = new Dictionary<string, CurveInfo>(StringComparer.CurrentCultureIgnoreCase); 
        #endregion
        public ImportedCurveSection(ICalveNia project)
            : base(project,new[] {
                new EpanetInpImportField(StructureConstants.TabularData.CURVE_ID, 32, StructureFieldType.Text),
                new EpanetInpImportField("X_", -1, StructureFieldType.Float, 0),
                new EpanetInpImportField("Y_", -1, StructureFieldType.Float, 0)}) {
            // Comment descriptions are stored on each row under this field name; UpdateLine writes
            // it and UpdateSection reads it back.
            m_commentFOGFieldName = StructureConstants.TabularData.DESCRIPTION;
            FogElementName = StructureConstants.TabularData.ELEMENT_NAME;
            SectionType = InputSections.Curves;
        }
        public override int ProcessorStepsRequired {
            // Equals the number of distinct curve IDs merged by UpdateSection, so it is zero
            // before that pass; ImportSection steps once per curve.
            get { return m_curves.Count; }
        }
        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections) {
            if(null!=m_parsedSection && m_parsedSection.Count>0) {
                try {
                    EpanetInpImportSection importedSection;
                    object val;
                    #region Deduce the Curve Types based on other sections
                    // Each referencing section's values are read as one field dictionary per
                    // element, and only the curve-ID field of each is used.
                    if(inputSections.TryGetValue(InputSections.Tanks, out importedSection)) {
                        IDictionary<string, object> vals = importedSection.GetValues(EpanetStructureConstants.Tanks.TANK_ID);
                        if(null!=vals && vals.Count>0) {
                            foreach(object obj in vals.Values) {
                                IDictionary<string, object> valv = obj as IDictionary<string, object>;
                                if(null!=valv && valv.TryGetValue(EpanetStructureConstants.Tanks.VOLUME_CURVE, out val)) {
                                    AddCurveIdToDictionary(EpanetTabularDataType.Volume, val as string);
                                }
                            }
                        }
                    }
                    if(inputSections.TryGetValue(InputSections.Pumps, out importedSection)) {
                        IDictionary<string, object> vals = importedSection.GetValues(StructureConstants.Pumps.PUMP_ID);
                        if(null!=vals && vals.Count>0) {
                            foreach(object obj in vals.Values) {
                                IDictionary<string, object> valv = obj as IDictionary<string, object>;
                                if(null!=valv && valv.TryGetValue(EpanetStructureConstants.Pumps.PUMP_CURVE, out val)) {
                                    AddCurveIdToDictionary(EpanetTabularDataType.Pump, val as string);
                                }
                            }
                        }
                    }
                    // Valves supply head-loss curve IDs.
                    if(inputSections.TryGetValue(InputSections.Valves, out importedSection)) {
                        IDictionary<string, object> vals = importedSection.GetValues(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID);
                        if(null!=vals && vals.Count>0) {
                            foreach(object obj in vals.Values) {
                                IDictionary<string, object> valv = obj as IDictionary<string, object>;
                                if(null!=valv && valv.TryGetValue(EpanetStructureConstants.ControlValves.GPV_HEAD_LOSS_CURVE_ID, out val)) {
                                    AddCurveIdToDictionary(EpanetTabularDataType.Headloss, val as string);
                                }
                            }
                        }
                    }
                    // From Energy, the global efficiency entry and each per-pump entry under Pump_
                    // name efficiency curves.
                    if(inputSections.TryGetValue(InputSections.Energy, out importedSection)) {
                        IDictionary<string, object> vals = importedSection.GetValues(null);
                        if(null!=vals && vals.Count>0) {
                            if(vals.TryGetValue(EpanetStructureConstants.Simulation.GLOBAL_EFFICIENCY, out val)) {
                                AddCurveIdToDictionary(EpanetTabularDataType.Efficiency, val as string);
                            }
                            if(vals.TryGetValue("Pump_", out val)) {
                                IDictionary<string, object> pumps = val as IDictionary<string, object>;
                                if(null!=pumps) {
                                    foreach(object obj in pumps.Values) {
                                        IDictionary<string, object> valv = obj as IDictionary<string, object>;
                                        if(null!=valv && valv.TryGetValue(EpanetStructureConstants.Pumps.EFFICIENCY_CURVE, out val)) {
                                            AddCurveIdToDictionary(EpanetTabularDataType.Efficiency, val as string);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // Each row carries one point, so all rows with the same ID, matched without
                    // regard to case, are merged into one CurveInfo in row order.
                    foreach(ParsedSection section in m_parsedSection) {
                        ParsedValuesSection parsedValues = section as ParsedValuesSection;
                        if(null!=parsedValues) {
                            Predicate<string> isCurveIdProperlyCapitalized = null;
                            string curveId = parsedValues.TryGetValue(StructureConstants.TabularData.CURVE_ID, out val) ? val as string : null;
                            if(!string.IsNullOrEmpty(curveId)) {
                                CurveInfo crvInfo;
                                if(!m_curves.TryGetValue(curveId, out crvInfo)) {
                                    m_curves[curveId] = crvInfo = new CurveInfo { Id = curveId };
                                }
                                // A TYPE on the row, written by UpdateLine from a comment,
                                // replaces any type set by earlier rows. Rows without it leave the
                                // type unchanged.
                                if(parsedValues.TryGetValue(StructureConstants.TabularData.TYPE, out val)) {
                                    crvInfo.Type = val;
                                }
                                // The type is deduced from references only when no row gave one.
                                // The first type group, in dictionary enumeration order, that
                                // lists this ID wins, so an ID referenced as both a pump curve and
                                // an efficiency curve takes whichever group comes first.
                                if(null==crvInfo.Type) {
                                    foreach(KeyValuePair<EpanetTabularDataType, List<string>> kvp in m_curveTypes) {
                                        List<string> curveIds = kvp.Value;
                                        if(null==isCurveIdProperlyCapitalized) {
                                            isCurveIdProperlyCapitalized = (id) => { return string.Equals(id, curveId, StringComparison.CurrentCultureIgnoreCase); };
                                        }
                                        if(curveIds.Exists(isCurveIdProperlyCapitalized)) {
                                            // Stored as the enum's underlying integral value, the
                                            // same form UpdateLine writes, so ImportSection writes
                                            // a number to the TYPE column.
                                            crvInfo.Type = Convert.ChangeType(kvp.Key, Enum.GetUnderlyingType(typeof(EpanetTabularDataType)));
                                            break;
                                        }
                                    }
                                }
                                // The last row's description wins. UpdateLine writes this key on
                                // every row, so a null there replaces an earlier description.
                                if(parsedValues.TryGetValue(m_commentFOGFieldName, out val)) {
                                    crvInfo.Description = val as string;
                                }
                                // A missing X_ or Y_ stays null. The point is still kept here, and
                                // ImportSection drops it.
                                double? x = null;
                                double? y = null;
                                if(parsedValues.TryGetValue("X_", out val)) {
                                    x = (double?)val;
                                }
                                if(parsedValues.TryGetValue("Y_", out val)) {
                                    y = (double?)val;
                                }
                                crvInfo.Points.Add(new CurveInfo.Coord { X = x, Y = y });
                            }
                        }
                    }
                } catch(Exception) {
                }
            }
        }
        public override void ImportSection() {
            if(m_curves.Count>0) {
                try {
                    IFogElement element = m_project.Structure[FogElementName];
                    IFeatureClass fc = element.ESRIFeatureClass;
                    // One insert cursor and one feature buffer serve all curves. The buffer is
                    // refilled for each curve and released after the loop.
                    using(FOGCursor cursor = FOGCursor.MakeInsertCursor(fc, true)) {
                        IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(fc);
                        foreach(CurveInfo inf in m_curves.Values) {
                            if(inf.Points.Count>0) {
                                List<ESRI.ArcGIS.Geometry.IPoint> pts = new List<ESRI.ArcGIS.Geometry.IPoint>(inf.Points.Count);
                                foreach(CurveInfo.Coord crd in inf.Points) {
                                    // Points lacking X or Y are skipped, so a curve of three rows
                                    // with one missing Y gives a two-point multipoint.
                                    if(crd.X.HasValue && crd.Y.HasValue) {
                                        pts.Add(GeometryUtils.CreatePoint3D(crd.X.Value, crd.Y.Value, 0, element.ESRISpatialReference));
                                    }
                                }
                                ESRI.ArcGIS.Geometry.IMultipoint multipoint = GeometryUtils.CreateMultipoint(pts); // Need to made these zaware because epanet requires it
                                GeometryUtils.MakeZAware(multipoint);
                                // The Z-aware multipoint is projected into the element's spatial
                                // reference before it becomes the buffer's shape.
                                buffer.Shape = (ESRI.ArcGIS.Geometry.IGeometry)GeometryUtils.Project<ESRI.ArcGIS.Geometry.IMultipoint>(multipoint, element.ESRISpatialReference);
                            }
                            // Only a non-empty shape is inserted, together with the curve's ID,
                            // description and type.
                            if(!GeometryUtils.IsNullOrEmpty(buffer.Shape)) {
                                GdbUtils.SetRowValue(buffer,element.Fields.FindESRIIndex(StructureConstants.TabularData.CURVE_ID), inf.Id);
                                GdbUtils.SetRowValue(buffer,element.Fields.FindESRIIndex(StructureConstants.TabularData.DESCRIPTION), inf.Description);
                                GdbUtils.SetRowValue(buffer,element.Fields.FindESRIIndex(StructureConstants.TabularData.TYPE), inf.Type);
                                cursor.InsertFeature(buffer);
                            }
                            // Stepped for every curve, inserted or not, so the number of steps
                            // equals ProcessorStepsRequired.
                            Context.StepProgressBar();
                        }
                        CommonUtils.ReleaseComObject(buffer);
                    }
                } catch(Exception) {
                }
            }
        }

        /// <summary>
        /// A comment such as ;Pump: curve for P1 : spare is split on colons into a type name and a
        /// description. Here the text PUMP is looked up by synonym, and the description becomes
        /// curve for P1 : spare because the remaining pieces are joined again with colons. If the
        /// lookup throws, the type is Unknown. A comment without a colon keeps the previous
        /// description. Clearing m_commentCurveId lets the next data row claim this comment.
        /// </summary>
        protected override void ParseComment(string line) {
            m_commentCurveId = null;
            string[] descr = line.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if(descr.Length>0) {
                try {
                    string typeStr = descr[0].TrimStart(';').Trim().ToUpperInvariant();
                    m_tabularDataType = EpanetInpFileUtils.TabularDataNames.GetByStringSynonym(typeStr);
                } catch(Exception) {
                    m_tabularDataType = EpanetTabularDataType.Unknown;
                }
            }
            if(descr.Length>1) {
                m_description = string.Join(":", descr, 1, descr.Length-1).Trim();
            }
        }
        /// <summary>
        /// Each point line takes the description and type from the most recent comment line, as
        /// long as it belongs to the curve that followed that comment.
        /// </summary>
        protected override void UpdateLine(IDictionary<string, object> parsedValues) {
            // The first row after a comment adopts that comment. A row with a different curve ID
            // clears the type and description, so a comment covers only the run of rows for the
            // curve right after it. After ;PUMP: main, rows P1, P1, P2 give both P1 rows the
            // looked-up type and the description main, and P2 gets neither.
            if(null!=parsedValues) {
                object id;
                string curveId = parsedValues.TryGetValue(StructureConstants.TabularData.CURVE_ID, out id) ? id as string : null;
                if(null==m_commentCurveId) {
                    m_commentCurveId = curveId;
                } else if(!string.Equals(m_commentCurveId, curveId, StringComparison.CurrentCultureIgnoreCase)) {
                    m_commentCurveId = curveId;
                    m_description = null;
                    m_tabularDataType = EpanetTabularDataType.Unknown;
                }
                parsedValues[m_commentFOGFieldName] = m_description;
                // When the type is Unknown no TYPE is written, which lets UpdateSection deduce the
                // type from references instead.
                if(EpanetTabularDataType.Unknown!=m_tabularDataType) {
                    object val = Convert.ChangeType(m_tabularDataType, Enum.GetUnderlyingType(typeof(EpanetTabularDataType)));
                    parsedValues[StructureConstants.TabularData.TYPE] = val;
                }
            }
        }
        /// <summary>
        /// Records a referenced curve ID under its type. Empty IDs and duplicates within a type,
        /// compared without regard to case, are ignored, and the same ID may appear under several
        /// types.
        /// </summary>
        private void AddCurveIdToDictionary(EpanetTabularDataType type, string curveId) {
            List<string> curveIds;
            Predicate<string> isAlreadyInList = null;
            if(!string.IsNullOrEmpty(curveId)) {
                if(!m_curveTypes.TryGetValue(type, out curveIds)) {
                    m_curveTypes[type] = new List<string> { curveId };
                } else {
                    if(null == isAlreadyInList) {
                        isAlreadyInList = (id) => { return string.Equals(id, curveId, StringComparison.CurrentCultureIgnoreCase); };
                    }
                    if(!curveIds.Exists(isAlreadyInList)) {
                        curveIds.Add(curveId);
                    }
                }
            }
        }

        /// <summary>
        /// One merged curve: its ID, its type held as an integral enum value or whatever TYPE held,
        /// its description, and its points in row order.
        /// </summary>
        private sealed class CurveInfo {
            public CurveInfo() {
                Points = new List<Coord>();
            }
            public string Id { get; set; }
            public object Type { get; set; }
            public string Description { get; set; }
            public List<Coord> Points { get; set; }
            public sealed class Coord {
                public double? X { get; set; }
                public double? Y { get; set; }
            }
        }
    }
}
