/*
 * Writes the vertices section of an EPANET input file: for each pipe whose geometry has more than
 * two points, it writes one line per interior vertex, keyed by the pipe ID. GetSectionText first
 * loads manhole points into a map from ID to point, projected into the calculation spatial
 * reference. It then reads pipes with their from and to manhole IDs and uses the from-manhole
 * point to decide whether a pipe's vertices must be reversed before writing. The three column
 * widths set in the constructor (32, 15, 15) are read back through m_inpFields to pad or cut each
 * value.
 */
namespace FOG.Project.FOG4Epanet
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project;


    internal sealed class ExportedVerticesSection :
        ExportedSection
    {
        #region Constructors

        public ExportedVerticesSection(ICalveNia calveNia) :
            base(calveNia, InputSections.Vertices, StructureConstants.Pipes.ELEMENT_NAME,
                 new FOGEpanetInpField("Link", 32, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID)),
                 new FOGEpanetInpField("X-Coord", 15, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, "XCoord")),
                 new FOGEpanetInpField("Y-Coord", 15, new KeyValuePair<string, string>(StructureConstants.Pipes.ELEMENT_NAME, "YCoord")))
        {
            // Any query filter entries already present are dropped and replaced by a single entry
            // for the pipe element, the only element whose rows this section writes.
            m_queryFiltersData.Clear();
            m_queryFiltersData.Add(StructureConstants.Pipes.ELEMENT_NAME, new QueryFilterData(StructureConstants.Pipes.ELEMENT_NAME));
        }

        #endregion

        #region MyMethods

        public override string GetSectionText()
        {
            StringBuilder sectionText = new StringBuilder();

            // Maps manhole ID to projected shape. IDs match ignoring case under the current
            // culture, and a repeated ID keeps the last feature read.
            Dictionary<string, IPoint> intersectionList = new Dictionary<string, IPoint>(StringComparer.CurrentCultureIgnoreCase);
            // Both where clauses below wrap each ID field in the SQL function name this workspace
            // reports for esriSQLFunctionNameIsNull, so the text follows the workspace's own SQL
            // dialect.
            string funcName = ((ISQLSyntax)m_calveNia.Structure.Workspace).GetFunctionName(esriSQLFunctionName.esriSQLFunctionNameIsNull);
            // Any exception while reading manholes is swallowed and the map keeps whatever was
            // read. Pipes are still written, but without an orientation check for manholes that
            // are missing.
            try
            {
                IFogElement fogElement = m_calveNia.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogField idField = fogElement.Fields.IDField;

                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(fogElement.Fields.OIDFieldName, idField.ESRIName, fogElement.Fields.ShapeFieldName),
                                                                      String.Format("{0}({1})>0", funcName, idField.ESRIName));
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, queryFilter))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        string id = (string)GdbUtils.GetRowValue(feature, idField.ESRIIndex);
                        intersectionList[id] = (IPoint)GeometryUtils.Project(feature.ShapeCopy, m_calveNia.Structure.CalculationSpatialReference);
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
            }
            catch (Exception) { }

            try
            {
                IFogElement fogElement = m_calveNia.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogField idField = fogElement.Fields.IDField,
                          fromField = fogElement.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID],
                          toField = fogElement.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];


                String fieldList = FOGCursor.MakeFieldsList(
                    fogElement.Fields.OIDFieldName,
                    idField.ESRIName, fromField.ESRIName, toField.ESRIName,
                    fogElement.Fields.ShapeFieldName);

                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(fieldList,
                                                                      String.Format("({0}({1})>0) AND ({0}({2})>0) AND ({0}({3})>0)", funcName, idField.ESRIName, fromField.ESRIName, toField.ESRIName));
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, queryFilter))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        IPointCollection pointCollection = (IPointCollection)feature.ShapeCopy;

                        // A two-point pipe has only its end points, which this section never
                        // writes, so it produces no lines.
                        if (pointCollection.PointCount > 2)
                        {
                            String id = (String)GdbUtils.GetRowValue(feature, idField.ESRIIndex);
                            String fromID = (String)GdbUtils.GetRowValue(feature, fromField.ESRIIndex);

                            GeometryUtils.Project((IGeometry)pointCollection, m_calveNia.Structure.CalculationSpatialReference);

                            IPoint fromPoint;
                            // Reverses only when the from manhole is known, the first vertex is
                            // not on it and the last vertex is. For example, a pipe drawn from B
                            // to A with from-ID A is flipped, so its vertices are listed starting
                            // from A's end. A pipe touching the from point at neither end is left
                            // as drawn.
                            if (intersectionList.TryGetValue(fromID, out fromPoint) &&
                                !GeometryUtils.Equals(pointCollection.Point[0], fromPoint) &&
                                GeometryUtils.Equals(pointCollection.Point[pointCollection.PointCount - 1], fromPoint))
                            {
                                ((IPolyline)pointCollection).ReverseOrientation();
                            }

                            // Endpoints are skipped: with five points, indices 1, 2 and 3 are
                            // written.
                            for (int i = 1; i < pointCollection.PointCount - 1; i++)
                            {
                                IPoint pipePoint = pointCollection.Point[i];
                                // The ID is cut or padded to exactly the first column width (32).
                                // X and Y go through ConvertToString and are padded and cut to 15
                                // characters, so longer numbers lose their trailing digits.
                                sectionText.AppendFormat(" {0}\t{1}\t{2}\r\n", (id.Length > m_inpFields[0].Length ? id.Substring(0, m_inpFields[0].Length) : id.PadRight(m_inpFields[0].Length)),
                                                                               ConvertToString(pipePoint.X).PadRight(m_inpFields[1].Length).Substring(0, m_inpFields[1].Length),
                                                                               ConvertToString(pipePoint.Y).PadRight(m_inpFields[2].Length).Substring(0, m_inpFields[2].Length));
                            }
                        }
                        // Released for every feature, including those skipped by the point-count
                        // test.
                        CommonUtils.ReleaseComObject(pointCollection);
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);
            }
            catch (Exception) { }

            // The result is an empty string when no pipe has interior vertices or when both
            // queries fail.
            return sectionText.ToString();
        }

        #endregion
    }
}
