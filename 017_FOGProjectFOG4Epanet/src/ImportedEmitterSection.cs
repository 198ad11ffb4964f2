/*
 * Handles the EPANET emitter section for hydrants, where each row pairs a hydrant ID with an
 * emitter coefficient. GetValues gives other sections a lookup from hydrant ID to coefficient.
 * UpdateSection attaches the hydrant's coordinate as a single point and derives a status from the
 * coefficient. UpdateRowBuffer then sets the hydrant TYPE on each row buffer it is given.
 */
namespace FOG.Project.FOG4Epanet {
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.ExportImport.InpFile;
    using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;
    using System;
    using System.Collections.Generic;

    internal sealed class ImportedEmitterSection : EpanetInpImportSection {
        public ImportedEmitterSection(ICalveNia project, ISpatialReference userDefinedSpatialReference)
            : base(project,new[] {
                new EpanetInpImportField(EpanetStructureConstants.Hydrants.HYDRANT_ID, 32, StructureFieldType.Text),
                new EpanetInpImportField(EpanetStructureConstants.Hydrants.EMITTER_COEFF, -1, StructureFieldType.Float)}) {
            FogElementName = EpanetStructureConstants.Hydrants.ELEMENT_NAME;
            UserSpatialReference = userDefinedSpatialReference;
            SectionType = InputSections.Emitters;
        }
        /// <summary>
        /// Builds a map from hydrant ID to coefficient, ignoring case, where the first coefficient
        /// for an ID wins and rows without a coefficient are left out. The result is null when no
        /// rows were parsed.
        /// </summary>
        public override IDictionary<string, object> GetValues(string inputFieldName) {
            IDictionary<string, object> rVal = null;
            if(null != m_parsedSection &&m_parsedSection.Count>0) {
                rVal = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                foreach(ParsedSection section in m_parsedSection) {
                    ParsedValuesSection parsedValues = section as ParsedValuesSection;
                    if(null!=parsedValues) {
                        object val;
                        if(parsedValues.TryGetValue(EpanetStructureConstants.Hydrants.HYDRANT_ID, out val)) {
                            string hydrantId = val as string;
                            if (!string.IsNullOrEmpty(hydrantId)) {
                                if(parsedValues.TryGetValue(EpanetStructureConstants.Hydrants.EMITTER_COEFF, out val)) {
                                    if(!rVal.ContainsKey(hydrantId)) {
                                        rVal.Add(hydrantId, val);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return rVal;
        }
        /// <summary>
        /// Coordinates come from the Coordinates section, looked up by hydrant ID.
        /// </summary>
        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections) {
            if(null!=inputSections && inputSections.Count>0) {
                EpanetInpImportSection importedSection;
                IDictionary<string, KeyValuePair<double, double>> coordsDictionary = null;
                if(inputSections.TryGetValue(InputSections.Coordinates, out importedSection)) {
                    coordsDictionary = ((ImportedCoordinateSection)importedSection).Coordinates;
                }
                foreach(ParsedSection section in m_parsedSection) {
                    ParsedValuesSection parsedValues = section as ParsedValuesSection;
                    if(null!=parsedValues) {
                        object val;
                        if(parsedValues.TryGetValue(EpanetStructureConstants.Hydrants.HYDRANT_ID, out val)) {
                            string hydrantId = val as string;
                            if(!string.IsNullOrEmpty(hydrantId) && null!=coordsDictionary && coordsDictionary.Count>0) {
                                KeyValuePair<double, double> vertex;
                                if(coordsDictionary.TryGetValue(hydrantId,out vertex)) {
                                    // A hydrant with no coordinate gets no Points entry, but still
                                    // gets a status below.
                                    parsedValues.Add("Points", new[] {vertex});
                                }
                            }
                        }
                        if(parsedValues.TryGetValue(EpanetStructureConstants.Hydrants.EMITTER_COEFF,out val)) {
                            // Status is 1 only for a coefficient above zero; for example 0.5 gives
                            // 1, while 0, a negative value or null gives 0.
                            short status = 0;
                            if(null!=val && Convert.ToDouble(val)>0) {
                                status = (short)1;
                            }
                            parsedValues.Add(EpanetStructureConstants.Hydrants.STATUS, status);
                        }
                    }
                }
            }
        }
        protected override void UpdateRowBuffer(IRowBuffer rowBuffer) {
            if(null!=rowBuffer) {
                try {
                    // Every row buffer passed in gets TYPE 1, and an exception while setting it is
                    // caught and ignored.
                    GdbUtils.SetRowValue(rowBuffer, m_project.Structure[FogElementName], EpanetStructureConstants.Hydrants.TYPE, (short)1); // To determine if we should take into account the Emitter_Coeff
                } catch (Exception) {
                }
            }
        }
    }
}
