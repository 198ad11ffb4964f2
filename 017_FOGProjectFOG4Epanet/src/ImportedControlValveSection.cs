/*
 * Prepares parsed EPANET valve rows for import as control valves, in two passes that both edit the
 * parsed row dictionaries in place. UpdateLine runs on each parsed row. It moves the generic
 * Setting_ column into a field picked by the valve type, so the one setting value gets a fixed
 * meaning. UpdateSection runs once the other sections are parsed. For each valve it takes a fixed
 * status from the Status section and builds a point list from the Coordinates and Vertices
 * sections.
 */
namespace FOG.Project.FOG4Epanet {
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal sealed class ImportedControlValveSection : EpanetInpImportSection {
        /// <summary>
        /// The fields follow the column order of a valve line: ID, two end nodes, diameter, type,
        /// setting and loss coefficient. Setting_ is read as Text because a GPV setting is a curve
        /// ID, and UpdateLine parses it as Float for the other types.
        /// </summary>
        public ImportedControlValveSection(ICalveNia project, ESRI.ArcGIS.Geometry.ISpatialReference userDefinedSpatialReference)
            : base(project, new[] {
                new EpanetInpImportField(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID, 32, StructureFieldType.Text),
                new EpanetInpImportField("FromManholeID_", 32, StructureFieldType.Text),
                new EpanetInpImportField("ToManholeID_", 32, StructureFieldType.Text),
                new EpanetInpImportField("InnerDiameter_", -1, StructureFieldType.Float),
                new EpanetInpImportField(EpanetStructureConstants.ControlValves.VALVE_TYPE, 32, StructureFieldType.Text),
                new EpanetInpImportField("Setting_", 32, StructureFieldType.Text),
                new EpanetInpImportField("LossCoefficient_", -1, StructureFieldType.Float)}) {
            m_commentFOGFieldName= EpanetStructureConstants.ControlValves.COMMENT;
            UserSpatialReference = userDefinedSpatialReference;
            FogElementName = EpanetStructureConstants.ControlValves.ELEMENT_NAME;
            m_isCentralGeometry = true;
            SectionType = InputSections.Valves;
        }
        public override int ProcessorStepsRequired {
            get { return FeatureCount * 2; }
        }
        protected override void UpdateLine(IDictionary<string, object> parsedValues) {
            object value;
            // Rows without a valve type are left untouched, and that includes their Setting_
            // value.
            if(null != parsedValues && parsedValues.TryGetValue(EpanetStructureConstants.ControlValves.VALVE_TYPE, out value)) {
                string valveType = value as string;
                if(!string.IsNullOrEmpty(valveType)) {
                    EpanetInpImportField intSettings = this["Setting_"];
                    if(null != intSettings) {
                        if(parsedValues.TryGetValue("Setting_", out value)) {
                            string setterField = null; // The multi-field
                            // The type is matched without regard to case. Type prv with setting 50
                            // gives PRVPressure as 50 parsed as Float, while GPV with setting C1
                            // keeps the text C1 as GPVHeadLossCurveID. Any other type picks no
                            // target field.
                            switch(valveType.ToUpperInvariant()) {
                            case "PRV":
                                setterField = "PRVPressure";
                                value = intSettings.ParseFieldValue(value as string, StructureFieldType.Float);
                                break;
                            case "PSV":
                                setterField = "PSVPressure";
                                value = intSettings.ParseFieldValue(value as string, StructureFieldType.Float);
                                break;
                            case "PBV":
                                setterField = "PBVPressure";
                                value = intSettings.ParseFieldValue(value as string, StructureFieldType.Float);
                                break;
                            case "FCV":
                                setterField = "FCVFlow";
                                value = intSettings.ParseFieldValue(value as string, StructureFieldType.Float);
                                break;
                            case "TCV":
                                setterField = "TCVLossCoefficient";
                                value = intSettings.ParseFieldValue(value as string, StructureFieldType.Float);
                                break;
                            case "GPV":
                                setterField = "GPVHeadLossCurveID";
                                break;
                            }
                            if(!string.IsNullOrEmpty(setterField)) {
                                // A target field already on the row is not overwritten, and the
                                // setting is then dropped.
                                if(!parsedValues.ContainsKey(setterField)) {
                                    parsedValues.Add(setterField, value);
                                }
                            }
                            // Setting_ is removed even when the type was not recognised or the
                            // target already existed, so in those cases its value reaches no
                            // field.
                            parsedValues.Remove("Setting_");
                        }
                    }
                }
            }
        }
        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections) {
            // Nothing happens when no rows were parsed. A missing Status, Coordinates or Vertices
            // section leaves its lookup null, and each later use checks for that.
            if(null!=m_parsedSection && m_parsedSection.Count>0) {
                try {
                    EpanetInpImportSection importedSection;
                    IDictionary<string, object> initialStatusSection = null; 
                    if(inputSections.TryGetValue(InputSections.Status, out importedSection)) {
                        // Status values are looked up below by valve ID, and each is expected to
                        // be an ArrayList.
                        initialStatusSection = importedSection.GetValues(null);
                    }
                    IDictionary<string, KeyValuePair<double, double>> coordsDictionary = null;
                    if(inputSections.TryGetValue(InputSections.Coordinates, out importedSection)) {
                        // Coordinates are keyed by node ID and are used for both end nodes of each
                        // valve.
                        coordsDictionary = ((ImportedCoordinateSection)importedSection).Coordinates;
                    }
                    IDictionary<string, IList<KeyValuePair<double, double>>> verticesDictionary = null;
                    if(inputSections.TryGetValue(InputSections.Vertices, out importedSection)) {
                        verticesDictionary = ((ImportedVerticesSection)importedSection).IntermediatePoints;
                    }
                    for(int i = 0;i<m_parsedSection.Count;i++) {
                        ParsedValuesSection parsedValues = m_parsedSection[i] as ParsedValuesSection;
                        object val;
                        if(null!=parsedValues && parsedValues.TryGetValue(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID, out val)) {
                            string hydrantId = val as string;
                            // Rows without a valve ID get neither a status nor points.
                            if(!string.IsNullOrEmpty(hydrantId)) {
                                string fromNode = parsedValues.TryGetValue("FromManholeID_", out val) ? val as string : null;
                                string toNode = parsedValues.TryGetValue("ToManholeID_", out val) ? val as string : null;
                                if(null!=initialStatusSection && initialStatusSection.Count>0) {
                                    if(initialStatusSection.TryGetValue(hydrantId, out val)) {
                                        ArrayList vals = val as ArrayList;
                                        if(null!=vals) {
                                            // Every string in the list is written in turn, so the
                                            // last string entry becomes FIXED_STATUS. Entries that
                                            // are not strings are skipped.
                                            for(int j = 0;j<vals.Count;j++) {
                                                if(vals[j] is string) {
                                                    parsedValues[EpanetStructureConstants.ControlValves.FIXED_STATUS] = vals[j];
                                                }
                                            }
                                        }
                                    }
                                }
                                KeyValuePair<double, double> from;
                                KeyValuePair<double, double> to;
                                // Points are built only when both end nodes have coordinates. A
                                // valve with an end node missing from Coordinates gets no Points
                                // entry.
                                if(null!=coordsDictionary && coordsDictionary.Count>0 && !string.IsNullOrEmpty(fromNode) && coordsDictionary.TryGetValue(fromNode, out from) && !string.IsNullOrEmpty(toNode) && coordsDictionary.TryGetValue(toNode, out to)) {
                                    // The order is from-node, then any vertices listed under this
                                    // valve's ID, then to-node. For example, from (0,0), one
                                    // vertex (5,5) and to (10,0) give three points.
                                    List<KeyValuePair<double, double>> pts = new List<KeyValuePair<double, double>> {from};
                                    IList<KeyValuePair<double, double>> verts;
                                    if(null!=verticesDictionary && verticesDictionary.Count>0 && verticesDictionary.TryGetValue(hydrantId, out verts)) {
                                        pts.AddRange(verts);
                                    }
                                    pts.Add(to);
                                    parsedValues.Add("Points",pts);
                                }
                            }
                        }
                    }
                } catch(Exception) {
                }
            }
        }
    }
}
