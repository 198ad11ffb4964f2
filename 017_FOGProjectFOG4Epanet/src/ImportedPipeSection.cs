/*
 * Imports the parsed pipe rows of an input file into the pipe element, and turns plain pipes whose
 * status is anything but OPEN into valve features. The constructor declares the parsed fields, and
 * UpdateLine adjusts each parsed line. UpdateSection then appends valve and pump links as extra
 * rows and fills every pipe row with end-node elevations, status, reaction coefficients and a
 * point list built from the coordinate and vertex sections. UpdateRowBuffer sets length and slope
 * from the shape. ImportSection inserts the pipes through the base class and then writes the check
 * valves that UpdateSection gathered, so UpdateSection must run before ImportSection.
 */
using System;
using System.Collections;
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
	internal sealed class ImportedPipeSection : EpanetInpImportSection
    {
        /// <summary>
        /// UpdateSection adds one entry here for each plain pipe whose status is not OPEN and whose
        /// two end nodes both have coordinates. ImportSection reads the list afterwards to insert
        /// valve features.
        /// </summary>
        private readonly List<CheckValve> m_checkValves = new List<CheckValve>();
        
        /// <summary>
        /// Consturctor
        /// </summary>
        /// <param name="project"></param>
        /// <param name="userDefinedSpatialReference"></param>
        public ImportedPipeSection(ICalveNia project, ISpatialReference userDefinedSpatialReference)
            : base(project, new []
            {
                // local name, size, field type, default value, local name in section, fields in section
                new EpanetInpImportField(StructureConstants.Pipes.PIPE_ID, 32, StructureFieldType.Text, null, null, null), 
                new EpanetInpImportField(StructureConstants.Pipes.FROM_MANHOLE_ID, 32, StructureFieldType.Text, null, null, null), 
                new EpanetInpImportField(StructureConstants.Pipes.TO_MANHOLE_ID, 32, StructureFieldType.Text, null, null, null), 
                new EpanetInpImportField(EpanetStructureConstants.Pipes.MANUAL_LENGTH, -1, StructureFieldType.Float, null, null, null), 
                new EpanetInpImportField(EpanetStructureConstants.Pipes.INNER_DIAMETER, -1, StructureFieldType.Float, null, null, null), 
                new EpanetInpImportField(EpanetStructureConstants.Pipes.ROUGHNESS_COEFF, -1, StructureFieldType.Float, null, null, null),
                new EpanetInpImportField(EpanetStructureConstants.Pipes.LOSS_COEFF, -1, StructureFieldType.Float, 0d, null, null), 
                new EpanetInpImportField("Status_", 15, StructureFieldType.Text, "OPEN", null, null)
            })
        {
            // The base class already holds the field list. These assignments name the comment
            // field, the spatial reference that CreateGeometry receives as the source of the check
            // valve points, the target element, and which parsed section this object handles.
            m_commentFOGFieldName = EpanetStructureConstants.Pipes.COMMENT;
            UserSpatialReference = userDefinedSpatialReference;
            FogElementName = StructureConstants.Pipes.ELEMENT_NAME;
            SectionType = InputSections.Pipes;
        }

        #region Updates

        /// <summary>
        /// Read a line from the file and create a row buffer to insert a feature into the gdb
        /// </summary>
        /// <param name="parsedValues"></param>
        protected override void UpdateLine(IDictionary<string, object> parsedValues)
        {
            // Epanet might have a null LossCoefficient_, however, FOG pipe table field does not allow null
            object value;
            // A parsed null is replaced with 0.0. The value is left as it is when the dictionary
            // is null, when the key is absent or when the value is not null.
            if (parsedValues != null && 
                parsedValues.TryGetValue(EpanetStructureConstants.Pipes.LOSS_COEFF, out value) && 
                value == null)
            {
                parsedValues[EpanetStructureConstants.Pipes.LOSS_COEFF] = 0d;
            }
        }

        /// <summary>
        /// During parsing, get values from links (valve and pump) that we will add back to pipe section.
        /// After parsing, get values (other sections that reference this section and add into appropriate fields)
        /// and calculate others.
        /// </summary>
        /// <param name="inputSections"></param>
        public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections)
        {
            // check if parsing section is valid
            if (m_parsedSection == null || m_parsedSection.Count <= 0)
            {
                // With no parsed pipe rows the method returns before merging valves and pumps, so
                // their links are not added here either.
                return;
            }

            // Any exception ends the whole method without a trace. Rows handled before the failure
            // keep their changes, and the rest stay as parsed.
            try
            {
                #region Parsing Other Sections

                // These locals are shared as the out targets of every lookup below and are
                // overwritten on each use.
                EpanetInpImportSection iSection;
                object value;

                // check valves
                do
                {
                    // get parsed section
                    IDictionary<string, object> coll = GetValues(StructureConstants.Pipes.PIPE_ID);
                    // The do/while(false) block runs once. Its break skips only the valve and pump
                    // merge when the pipe ids cannot be fetched; the coordinate and row steps
                    // further down still run.
                    if (coll == null)
                    {
                        break;
                    }

                    // get parsed control valves
                    if (inputSections.TryGetValue(InputSections.Valves, out iSection))
                    {
                        // The result is keyed by valve id, and each value is a dictionary of that
                        // valve's fields.
                        IDictionary<string, object> controlValveCollection = iSection.GetValues(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID);
                        if (controlValveCollection != null)
                        {
                            // add each valves values into pipe list, and force as a check valve
                            foreach (var item in controlValveCollection)
                            {
                                // id doesn't exist, add as pipe, but subtype as valve
                                if (!coll.ContainsKey(item.Key))
                                {
                                    // A valve whose id is already a pipe id is skipped, so the
                                    // pipe row is kept. Otherwise a row is built from the valve's
                                    // node, diameter and loss coefficient entries under the pipe
                                    // field names, with its type fixed to "ControlValve". A key
                                    // the valve lacks becomes null.
                                    var subCollection = item.Value as IDictionary<string, object>;
                                    if (subCollection != null)
                                    {
                                        var veluesention = new Dictionary<string, object>
                                        {
                                            {StructureConstants.Pipes.PIPE_ID, item.Key},
                                            {StructureConstants.Pipes.FROM_MANHOLE_ID, (subCollection.TryGetValue("FromManholeID_", out value)) ? value : null},
                                            {StructureConstants.Pipes.TO_MANHOLE_ID, (subCollection.TryGetValue("ToManholeID_", out value)) ? value : null},
                                            {EpanetStructureConstants.Pipes.INNER_DIAMETER, (subCollection.TryGetValue("InnerDiameter_", out value)) ? value : null},
                                            {EpanetStructureConstants.Pipes.LOSS_COEFF, (subCollection.TryGetValue("LossCoefficient_", out value)) ? value : null},
                                            {StructureConstants.Pipes.TYPE, "ControlValve"}
                                        };
                                        // The row is appended after the parsed pipes. The index
                                        // loop below re-reads Count, so appended rows are within
                                        // its range.
                                        m_parsedSection.Add(veluesention);
                                        subCollection.Clear();
                                    }
                                }
                            }
                            controlValveCollection.Clear();
                        }
                    }

                    // get parsed pumps
                    if (inputSections.TryGetValue(InputSections.Pumps, out iSection))
                    {
                        // Pump rows are read by the literal "PumpID" key, the same key
                        // ImportedPumpSection uses. Only the id and the end nodes are copied,
                        // because a pump's diameters are set to fixed values in the row loop.
                        IDictionary<string, object> pumpCollection = iSection.GetValues("PumpID");
                        if (pumpCollection != null)
                        {
                            // add each pump values into pipe list, and force as a pump
                            foreach (var item in pumpCollection)
                            {
                                // id doesn't exist, add as pipe, but subtype as pump
                                if (!coll.ContainsKey(item.Key))
                                {
                                    var subCollection = item.Value as IDictionary<string, object>;
                                    if (subCollection != null)
                                    {
                                        // Type "Pump" sends this row into the fixed-diameter
                                        // branch of the row loop.
                                        var veluesention = new Dictionary<string, object>
                                        {
                                            {StructureConstants.Pipes.PIPE_ID, item.Key},
                                            {StructureConstants.Pipes.FROM_MANHOLE_ID, (subCollection.TryGetValue("FromManholeID_", out value)) ? value : null},
                                            {StructureConstants.Pipes.TO_MANHOLE_ID, (subCollection.TryGetValue("ToManholeID_", out value)) ? value : null},
                                            {StructureConstants.Pipes.TYPE, "Pump"}
                                        };
                                        m_parsedSection.Add(veluesention);
                                        subCollection.Clear();
                                    }
                                }
                            }
                            pumpCollection.Clear();
                        }
                    }
                    // The id collection is cleared only after both merges, because each
                    // ContainsKey check above reads it.
                    coll.Clear();
                } while (false);

                // get coordinates for points and possible intermediate points
                IDictionary<string, KeyValuePair<double, double>> parsedCoordinates = null;
                if (inputSections.TryGetValue(InputSections.Coordinates, out iSection))
                {
                    // The cast expects an ImportedCoordinateSection. Any other type throws
                    // InvalidCastException, which the outer catch turns into a silent stop.
                    parsedCoordinates = ((ImportedCoordinateSection) iSection).Coordinates;
                }

                IDictionary<string, IList<KeyValuePair<double, double>>> parsedVertices = null;
                if (inputSections.TryGetValue(InputSections.Vertices, out iSection))
                {
                    // The vertices are keyed by link id and hold the points between the two end
                    // nodes in list order.
                    parsedVertices = ((ImportedVerticesSection) iSection).IntermediatePoints;
                }

                // get status
                IDictionary<string, object> parsedStatus = null;
                if (inputSections.TryGetValue(InputSections.Status, out iSection))
                {
                    // The status values are keyed by link id, and each value is read below as an
                    // ArrayList of settings.
                    parsedStatus = iSection.GetValues(null);
                }

                // try to get the reactions section
                IDictionary<string, object> parsedReactions = null;
                if (inputSections.TryGetValue(InputSections.Reactions, out iSection))
                {
                    // The reaction values hold a "Pipe_" entry that the row loop reads per pipe
                    // id.
                    parsedReactions = iSection.GetValues(null);
                }

                // get manhole elevation
                var manholeCollection = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                // Node ids are compared case-insensitively, so a pipe that names "J1" finds an
                // elevation stored under "j1". Junctions, reservoirs and tanks all feed this one
                // lookup: reservoirs through "Head_" and tanks through "Elevation_".
                if (inputSections.TryGetValue(InputSections.Junctions, out iSection))
                {
                    iSection.GetNodeElevation(manholeCollection, StructureConstants.Manholes.MANHOLE_ID, EpanetStructureConstants.Manholes.ELEVATION);
                }
                if (inputSections.TryGetValue(InputSections.Reservoirs, out iSection))
                {
                    iSection.GetNodeElevation(manholeCollection, StructureConstants.Reservoirs.RESERVOIR_ID, "Head_");
                }
                if (inputSections.TryGetValue(InputSections.Tanks, out iSection))
                {
                    iSection.GetNodeElevation(manholeCollection, EpanetStructureConstants.Tanks.TANK_ID, "Elevation_");
                }

                #endregion

                #region On parsed Pipe Section

                // iterate over pipe section for correcting and adding fields
                for (int i = 0; i < m_parsedSection.Count; i++)
                {
                    // Rows that are not ParsedValuesSection, or that lack an id or have an empty
                    // one, are skipped and left unchanged.
                    var row = m_parsedSection[i] as ParsedValuesSection;
                    if (row == null || (!row.TryGetValue(StructureConstants.Pipes.PIPE_ID, out value)))
                    {
                        continue;
                    }

                    var id = value as string;
                    if (string.IsNullOrEmpty(id))
                    {
                        continue;
                    }
                    
                    var fromManhole = (row.TryGetValue(StructureConstants.Pipes.FROM_MANHOLE_ID, out value)) ? value as string : null;
                    var toManhole = (row.TryGetValue(StructureConstants.Pipes.TO_MANHOLE_ID, out value)) ? value as string : null;
                    // A missing or null type defaults to "Pipe" and is written back into the row,
                    // so the checks below and the later import see the same value.
                    if (!row.TryGetValue(StructureConstants.Pipes.TYPE, out value) || value == null)
                    {
                        value = row[StructureConstants.Pipes.TYPE] = "Pipe";
                    }
                    var sType = value.ToString();

                    // Calc nominal diameter size and meters
                    if (string.Equals(sType, "Pump", StringComparison.OrdinalIgnoreCase))
                    {
                        // A pump gets 200 for its inner and nominal diameter and 0.2 for its
                        // diameter, which is the same division by 1000 used in the branch below.
                        row.Add(EpanetStructureConstants.Pipes.INNER_DIAMETER, 200d);
                        row.Add(EpanetStructureConstants.Pipes.NOMINAL_DIAMETER, 200d);
                        row.Add(StructureConstants.Pipes.DIAMETER, 0.2);
                    }
                    else if (row.TryGetValue(EpanetStructureConstants.Pipes.INNER_DIAMETER, out value))
                    {
                        // A null inner diameter leaves both derived fields null. Otherwise, for
                        // example, 300 gives a nominal diameter of 300 and a diameter of 0.3. A
                        // value that cannot convert to double throws and stops the whole method.
                        object diameterValue = (value == null) ? null : (object) Convert.ToDouble(value);
                        row.Add(EpanetStructureConstants.Pipes.NOMINAL_DIAMETER, diameterValue);
                        row.Add(StructureConstants.Pipes.DIAMETER,
                            (diameterValue == null) ? null : (object) (Convert.ToDouble(diameterValue) /1000d));
                    }

                    // calculate slope using coordinates from manhole sections, if they exist
                    if (manholeCollection.Count > 0)
                    {
                        // Only the end-node elevations are stored here; UpdateRowBuffer computes
                        // the slope later from FROM_LEVEL and TO_LEVEL. An end node missing from
                        // the lookup gives a null level and the NO_VALUE status instead of
                        // "assigned". No level fields are added when no node section supplied
                        // elevations.
                        object fromManholeValue = (!string.IsNullOrEmpty(fromManhole) && manholeCollection.TryGetValue(fromManhole, out value)) ? value : null;
                        object toManholeValue = (!string.IsNullOrEmpty(toManhole) && manholeCollection.TryGetValue(toManhole, out value)) ? value : null;
                        row.Add(StructureConstants.Pipes.FROM_LEVEL, fromManholeValue);
                        row.Add(StructureConstants.Pipes.TO_LEVEL, toManholeValue);
                        row.Add(StructureConstants.Pipes.FROM_STATUS, (fromManholeValue != null) ? "assigned" : Resources.NO_VALUE);
                        row.Add(StructureConstants.Pipes.TO_STATUS, (toManholeValue != null) ? "assigned" : Resources.NO_VALUE);
                    }

                    // fill in status information
                    if (parsedStatus != null &&
                        parsedStatus.Count > 0 &&
                        parsedStatus.TryGetValue(id, out value) &&
                        value != null &&
                        string.Equals(sType, "Pipe", StringComparison.OrdinalIgnoreCase))
                    {
                        // determine row, can have 1 or more due to control rules
                        var rows = value as ArrayList;
                        // Only plain pipes take a status from the list. Each string overwrites
                        // Status_, so the last string wins: ["OPEN", 1.5, "CLOSED"] leaves
                        // "CLOSED". Entries that are not strings are ignored.
                        if (rows != null)
                        {
                            for (int z = 0; z < rows.Count; z++)
                            {
                                if (rows[z] is string)
                                {
                                    row["Status_"] = rows[z];
                                }
                            }
                        }
                    }

	                // Fill in bulk/wall coefficients if reaction data
	                if (parsedReactions != null && parsedReactions.Count > 0 && parsedReactions.TryGetValue("Pipe_", out value))
	                {
		                // The reactions are nested twice: "Pipe_" maps each pipe id to its own
		                // dictionary of coefficient names and values.
		                var rowSection = value as IDictionary<string, object>;
						if (rowSection != null && rowSection.TryGetValue(id, out value))
		                {
			                var parameterSection = value as IDictionary<string, object>;
							if (parameterSection != null)
			                {
				                // reaction coefficients, only used when not already defined on the pipe
								if (parameterSection.TryGetValue(EpanetStructureConstants.Pipes.BULK_COEFF, out value) && !row.ContainsKey(EpanetStructureConstants.Pipes.BULK_COEFF))
								{
									row[EpanetStructureConstants.Pipes.BULK_COEFF] = value;
								}
								if (parameterSection.TryGetValue(EpanetStructureConstants.Pipes.WALL_COEFF, out value) && !row.ContainsKey(EpanetStructureConstants.Pipes.WALL_COEFF))
								{
									row[EpanetStructureConstants.Pipes.WALL_COEFF] = value;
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
                        // The points run from the start node, through this pipe's vertices in
                        // order, to the end node, so two vertices give four points. A row whose
                        // end node lacks coordinates gets no "Points" entry and cannot become a
                        // check valve.
                        var points = new List<KeyValuePair<double, double>>(new[]{fromManholeCoordinate});

                        // try to get intermediate points
                        IList<KeyValuePair<double, double>> intermediatePoints;
                        if (parsedVertices != null && 
                            parsedVertices.Count > 0 &&
                            parsedVertices.TryGetValue(id, out intermediatePoints))
                        {
                            points.AddRange(intermediatePoints);
                        }

                        // add the end point
                        points.Add(toManholeCoordinate);

                        // add to the row
                        row.Add("Points", points);

                        // check valve setting check, other settings should have already been applied
                        if (string.Equals(sType, "pipe", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Status_ defaults to "OPEN" in the field list. Any other status,
                            // compared case-insensitively, adds a check valve that shares this
                            // row's point list and keeps the raw status text.
                            if (row.TryGetValue("Status_", out value) && value != null &&
                                string.Compare((string)value, "OPEN", true) != 0)
                            {
                                // create a check valve
                                var check = new CheckValve
                                {
                                    ID = id,
                                    Points = points,
                                    TypeFromInpFile = (string)value
                                };
                                m_checkValves.Add(check);
                            }
                        }
                    } // end if point or has intermediate points
                } // end for
                
                #endregion
            }
            catch (Exception)
            {
                // full stop, don't process
            }
        }
        
        #region Overrides

        /// <summary>
        /// Override to allow for any last minute changes to the row buffer
        /// </summary>
        /// <param name="rowBuffer"></param>
        protected override void UpdateRowBuffer(IRowBuffer rowBuffer)
        {
            // Only a feature buffer whose shape is a polyline is changed; any other buffer is
            // returned unchanged.
            if (rowBuffer == null) return;
            var featureBuffer = rowBuffer as IFeatureBuffer;
            if (featureBuffer == null) return;
            var polyline = featureBuffer.Shape as IPolyline;
            if (polyline == null) return;

            // Any failure, such as a level that cannot convert, is swallowed and leaves the buffer
            // with whatever was set before it.
            try
            {
                // set length if going into structure spatial reference
                var fields = m_project.Structure[FogElementName].Fields;
                // The length is measured after projecting into the structure's calculation spatial
                // reference, so it is in that reference's units rather than the file's.
                var length = GeometryUtils.Project(GeometryUtils.CreateCopy(polyline), m_project.Structure.CalculationSpatialReference).Length;
	            if (Convert.ToInt32(rowBuffer.GetRowValue(fields.FindESRIIndex(StructureConstants.Pipes.TYPE)) ?? 1) == 1)
	            {
					rowBuffer.SetRowValue(fields.FindESRIIndex(StructureConstants.Pipes.LENGTH), length);
		            object fromLevel = rowBuffer.GetRowValue(fields.FindESRIIndex(StructureConstants.Pipes.FROM_LEVEL));
		            object toLevel = rowBuffer.GetRowValue(fields.FindESRIIndex(StructureConstants.Pipes.TO_LEVEL));
		            double slope = m_project.Structure.Network.CalculateSlopeInFormattedUnits(Convert.ToDouble(fromLevel), Convert.ToDouble(toLevel), length);
		            rowBuffer.SetRowValue(fields.FindESRIIndex(StructureConstants.Pipes.SLOPE), slope);
	            }
	            else
	            {
		            rowBuffer.SetRowValue(fields.FindESRIIndex(StructureConstants.Pipes.LENGTH), length);
		            rowBuffer.SetRowValue(fields.FindESRIIndex(EpanetStructureConstants.Pipes.MANUAL_LENGTH), length);
	            }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The pipe section can create a valve, so processes already turned on.  We just need to create a valve section and add parsed information.
        /// We also created a checkvalve feature if needed.
        /// </summary>
        public override void ImportSection()
        {
            // base import
            base.ImportSection();

            // clear central geometry setting to import remaining sets
            m_isCentralGeometry = !m_isCentralGeometry;

            // check valve section
            try
            {
                // The flag was inverted just before this block and is inverted back after it, so
                // the base import and later callers see the original value. The catch keeps an
                // exception from skipping that restore.
                if (m_checkValves != null && m_checkValves.Count > 0)
                {
                    // get element
                    var element = m_project.Structure[EpanetStructureConstants.Valves.ELEMENT_NAME];
                    // The check valves go into the feature class of the valve element, not the
                    // pipe class.
                    var featureClass = ((IFogDataLayerSet) element).ESRIFeatureClass;
                    using (var insertCursor = FOGCursor.MakeInsertCursor(featureClass, true))
                    {
                        // get indexes
                        int idIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.Valves.VALVE_ID);
                        int statusIndex = element.Fields.FindESRIIndex(EpanetStructureConstants.Valves.STATUS);
                        var domain = element.Fields[statusIndex].ESRIDomain;

                        // create row from fields
                        var rowBuffer = GdbUtils.CreateFeatureBuffer(featureClass);

                        // add each into the destination DB
                        foreach (var item in m_checkValves)
                        {
                            // One buffer is reused for every check valve, and each pass overwrites
                            // the previous valve's id, status and shape.
                            rowBuffer.SetRowValue(idIndex, item.ID);
                            rowBuffer.SetRowValue(statusIndex, item.TypeAsDatabaseValue);                                
                            rowBuffer.Shape = CreateGeometry(item.Points, UserSpatialReference, ((IFogDataLayerSet) element).ESRISpatialReference);
                            // A valve is inserted only when CreateGeometry returns a shape.
                            if (rowBuffer.Shape != null)
                            {
                                insertCursor.InsertFeature(rowBuffer);
                            }
                        }
                        CommonUtils.ReleaseComObject(rowBuffer);
                    }
                    // update extent
                    featureClass.UpdateFeatureClassExtent();
                }
            }
            catch (Exception)
            {
            }

            // reset central geometry flag
            m_isCentralGeometry = !m_isCentralGeometry;
        }

        #endregion

        #endregion
    }
}
