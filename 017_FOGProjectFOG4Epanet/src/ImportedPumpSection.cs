/*
 * Fills in each parsed pump row of an input file with its initial status, speed, energy pricing,
 * pump type and a point list before the pumps are imported. The constructor declares a nested
 * Settings_ field whose sub-fields take their values by keyword (power, speed, head, pattern).
 * UpdateSection reads the energy, status, coordinate and vertex sections and writes into each pump
 * row. The type is 2 when a power value is set, otherwise 1 when a head curve is set, and
 * otherwise it is left unchanged. ImportedPipeSection reads these rows by their "PumpID",
 * "FromManholeID_" and "ToManholeID_" keys when it adds pumps as pipe rows.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;
using FOG.Project.FOG4Epanet.Properties;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class ImportedPumpSection : EpanetInpImportSection
	{
		#region Constructors

        /// <summary>
        /// Consturctor
        /// </summary>
        /// <param name="project"></param>
        /// <param name="userDefinedSpatialReference"></param>
        public ImportedPumpSection(ICalveNia project, ISpatialReference userDefinedSpatialReference)
            : base(project, new []
            {
                // local name, size, field type, default value, local name in section, fields in section
                new EpanetInpImportField(StructureConstants.Pumps.PUMP_ID, 32, StructureFieldType.Text, null, null, null), 
                new EpanetInpImportField("FromManholeID_", 32, StructureFieldType.Text, null, null, null), 
                new EpanetInpImportField("ToManholeID_", 32, StructureFieldType.Text, null, null, null), 
                new EpanetInpImportField("Settings_", -1, StructureFieldType.Unknown, null, null, new []
                {
                    new EpanetInpImportField(EpanetStructureConstants.Pumps.POWER, -1, StructureFieldType.Float, null, "power", null),
                    new EpanetInpImportField(EpanetStructureConstants.Pumps.PUMP_SPEED, -1, StructureFieldType.Float, null, "speed", null),
                    new EpanetInpImportField(EpanetStructureConstants.Pumps.PUMP_CURVE, 32, StructureFieldType.Text, null, "head", null),
                    new EpanetInpImportField(EpanetStructureConstants.Pumps.PRICE_PATTERN, 32, StructureFieldType.Text, null, "pattern", null)
                })
            })
        {
            m_commentFOGFieldName = EpanetStructureConstants.Pumps.COMMENT;
            UserSpatialReference = userDefinedSpatialReference;
            FogElementName = StructureConstants.Pumps.ELEMENT_NAME;
            // This section sets m_isCentralGeometry to true when it is built, whereas the pipe
            // section only inverts the inherited flag for a short time.
            m_isCentralGeometry = true;
            SectionType = InputSections.Pumps;
        }

	    #endregion

	    #region Properties

        /// <summary>
        /// Get the number of steps required for the processor.  We sed 2 steps for each feature.  One to read and one to insert.
        /// </summary>
        public override int ProcessorStepsRequired { get { return FeatureCount * 2; } }

        #endregion

		#region Parsing

        /// <summary>
        /// After parsing, get values (other sections that reference this section and add into appropriate fields)
        /// and calculate others.
        /// </summary>
        /// <param name="inputSections"></param>
        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections)
        {
            // check if parsing section is valid
            if (m_parsedSection == null || m_parsedSection.Count <= 0)
            {
                // With no parsed pump rows, no other section is read.
                return;
            }

            // An exception anywhere ends processing without a trace. Rows already visited stay
            // updated, and the rest stay as parsed.
            try
            {
                #region Parsing Other Sections
                EpanetInpImportSection iSection;

                // try to get the energy section
                IDictionary<string, object> parsedEnergy = null;
                if (inputSections.TryGetValue(InputSections.Energy, out iSection))
                {
                    // The energy values hold a "Pump_" entry that maps each pump id to its own
                    // parameter dictionary.
                    parsedEnergy = iSection.GetValues(null);
                }

                // try to get the status section
                IDictionary<string, object> parsedStatus = null;
                if (inputSections.TryGetValue(InputSections.Status, out iSection))
                {
                    // The status values are keyed by link id, and each value is read as an
                    // ArrayList of settings.
                    parsedStatus = iSection.GetValues(null);
                }

                // get coordinates for points and possible intermediate points
                IDictionary<string, KeyValuePair<double, double>> parsedCoordinates = null;
                if (inputSections.TryGetValue(InputSections.Coordinates, out iSection))
                {
                    parsedCoordinates = ((ImportedCoordinateSection) iSection).Coordinates;
                }

                IDictionary<string, IList<KeyValuePair<double, double>>> parsedVertices = null;
                if (inputSections.TryGetValue(InputSections.Vertices, out iSection))
                {
                    parsedVertices = ((ImportedVerticesSection) iSection).IntermediatePoints;
                }

                #endregion

                #region On parsed Pump Section

                // iterate over pump section for adding fields
                for (int i = 0; i < m_parsedSection.Count; i++)
                {
                    var row = m_parsedSection[i] as ParsedValuesSection;
                    // A row is skipped unless it is a ParsedValuesSection with a "PumpID" entry.
                    if (row == null ||  !row.TryGetValue("PumpID", out var value))
                    {
                        continue;
                    }

                    // An id that is not a string becomes null through the as-cast and is skipped
                    // like an empty one.
                    var pumpId = value as string;
                    if (string.IsNullOrEmpty(pumpId))
                    {
                        continue;
                    }

                    // get from and to manholes
                    var fromManhole = row.TryGetValue("FromManholeID_", out value) ? value as string : null;
                    var toManhole = row.TryGetValue("ToManholeID_", out value) ? value as string : null;

                    // process status values
                    if (parsedStatus != null &&
                        parsedStatus.Count > 0 &&
                        parsedStatus.TryGetValue(pumpId, out value) &&
                        value != null)
                    {
                        // Strings in the status list set the initial status and doubles set the
                        // speed. A later entry of the same kind overwrites an earlier one, so
                        // ["OPEN", 1.2, 0.8] gives status OPEN and speed 0.8, replacing any speed
                        // taken from the Settings_ "speed" keyword. Entries of any other type are
                        // ignored.
                        var rows = value as System.Collections.ArrayList;
                        if (rows != null)
                        {
                            for (int z = 0; z < rows.Count; z++)
                            {
                                if (rows[z] is string)
                                {
                                    row[EpanetStructureConstants.Pumps.INITIAL_STATUS] = rows[z];
                                }
                                else if (rows[z] is double)
                                {
                                    row[EpanetStructureConstants.Pumps.PUMP_SPEED] = rows[z];
                                }
                            }
                        }
                    }

                    // set pump type by precedence of what is defined
                    if (row.TryGetValue(EpanetStructureConstants.Pumps.POWER, out value) && value != null)
                    {
                        // power constant
                        row[EpanetStructureConstants.Pumps.TYPE] = (short)2;
                    }
                    else if (row.TryGetValue(EpanetStructureConstants.Pumps.PUMP_CURVE, out value) && value != null)
                    {
                        //  head curve
                        row[EpanetStructureConstants.Pumps.TYPE] = (short)1;
                    }

                    // process energy values
                    if (parsedEnergy != null && parsedEnergy.Count > 0 && parsedEnergy.TryGetValue("Pump_", out value))
                    {
                        // Energy entries always overwrite the row. An energy pattern therefore
                        // replaces one parsed from the Settings_ "pattern" keyword, unlike the
                        // pipe section's reactions, which never replace a value the row already
                        // has.
                        var rowSection = value as IDictionary<string, object>;
                        if (rowSection != null)
                        {
                            if (rowSection.TryGetValue(pumpId, out value))
                            {
                                var parameterSection = value as IDictionary<string, object>;
                                if (parameterSection != null)
                                {
                                    if (parameterSection.TryGetValue(EpanetStructureConstants.Pumps.ENERGY_PRICE, out value))
                                    {
                                        row[EpanetStructureConstants.Pumps.ENERGY_PRICE] = value;
                                    }
                                    if (parameterSection.TryGetValue(EpanetStructureConstants.Pumps.PRICE_PATTERN, out value))
                                    {
                                        row[EpanetStructureConstants.Pumps.PRICE_PATTERN] = value;
                                    }
                                    if (parameterSection.TryGetValue(EpanetStructureConstants.Pumps.EFFICIENCY_CURVE, out value))
                                    {
                                        row[EpanetStructureConstants.Pumps.EFFICIENCY_CURVE] = value;
                                    }
                                }
                            }
                        }
                    }

                    // if point and has possibility for intermediate points, add points collection
                    if (parsedCoordinates != null &&
                        parsedCoordinates.Count > 0 &&
                        !string.IsNullOrEmpty(fromManhole) &&
                        parsedCoordinates.TryGetValue(fromManhole, out var fromManholeCoordinate) &&
                        !string.IsNullOrEmpty(toManhole) &&
                        parsedCoordinates.TryGetValue(toManhole, out var toManholeCoordinate))
                    {
                        // The list is built as in the pipe section: the start node, this pump's
                        // vertices in order, then the end node. If either end node lacks
                        // coordinates, the row gets no "Points" entry.
                        var points = new List<KeyValuePair<double, double>>(new[] { fromManholeCoordinate });

                        // try to get intermediate points
                        if (parsedVertices != null &&
                            parsedVertices.Count > 0 &&
                            parsedVertices.TryGetValue(pumpId, out var intermediatePoints))
                        {
                            points.AddRange(intermediatePoints);
                        }

                        // add the end point
                        points.Add(toManholeCoordinate);

                        // add to the row
                        row.Add("Points", points);
                    } // end if point or has intermediate points
                } // end for pump
                #endregion
            }
            catch (Exception)
            {
                // full stop, don't process
            }
        }
		#endregion
	}
}
