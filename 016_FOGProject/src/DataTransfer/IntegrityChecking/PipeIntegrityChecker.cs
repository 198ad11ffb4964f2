/*
 * Checks imported pipe rows against the manholes already in the structure. The constructor reads
 * every existing manhole id once into a set. Check then flags a pipe whose from or to manhole id
 * is empty or missing from that set, adding the pipe's id to BadObjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DataTransfer.IntegrityChecking
{
    public class PipeIntegrityChecker:FogRowIntegrityChecker
    {
        protected IFogElement m_element;

        private readonly HashSet<string> m_existingManholeIds;
        
        public PipeIntegrityChecker(IFogStructure structure):base(structure)
        {
            m_element = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFogElement existingManholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            // fill manholes
            m_existingManholeIds = new HashSet<string>();
            // The set is filled once, when the checker is built, so manholes written after that
            // are not seen by later checks.
            using (FOGCursor manholesCursor = FOGCursor.MakeSearchCursor(existingManholes.ESRIFeatureClass, null, true))
            {
                foreach (IRow manholesRow in manholesCursor.Rows)
                {
                    var manholeId = existingManholes.GetRowValue<string>(manholesRow, StructureConstants.Manholes.MANHOLE_ID);
                    // Null or empty ids are skipped, and an id that repeats across rows is stored
                    // once.
                    if (!string.IsNullOrEmpty(manholeId) && !m_existingManholeIds.Contains(manholeId))
                    {
                        m_existingManholeIds.Add(manholeId);
                    }
                }
            }
        }

        public override void Check(IRowBuffer featureBuffer)
        {
            string fromManholeId = m_element.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID);
            string toManholeId = m_element.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID);

            // Example: with only manhole M1 existing, a pipe from M1 to M9 is reported, and so is
            // a pipe whose to-id is blank.
            if (string.IsNullOrEmpty(fromManholeId) || string.IsNullOrEmpty(toManholeId) ||
                !m_existingManholeIds.Contains(fromManholeId) || !m_existingManholeIds.Contains(toManholeId))
            {
                // A bad pipe with no id is added as an empty string, and the report still counts it.
                BadObjects.Add(m_element.GetRowValue<string>(featureBuffer, StructureConstants.Pipes.PIPE_ID) ?? string.Empty);
            }
        }  
    }
}
