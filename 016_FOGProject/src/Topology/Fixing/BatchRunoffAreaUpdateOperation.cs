/*
 * Collects area deletions and creations for one feature class and applies them in a single pass.
 * Callers register OIDs to delete and shapes to insert, then call ApplyChanges with the element
 * that owns the feature class. Deletes run first through one OID-list query. Each new shape is
 * then created as a catchment of the runoff area type bound to that element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    internal class BatchRunoffAreaUpdateOperation
    {
        private class AreaInfo
        {
            public string Name { get; set; }

            public IGeometry Shape { get; set; }

            public IFogAreaConstructionParameters Parameters { get; set; }
        }

        private readonly IFogStructure m_structure;

        /// <summary>
        /// A set, so each OID appears once in the delete query however often it is registered.
        /// </summary>
        private HashSet<int> m_featuresToDelete = new HashSet<int>();

        private List<AreaInfo> m_featuresToCreate = new List<AreaInfo>();

        public BatchRunoffAreaUpdateOperation ( IFogStructure structure )
        {
            if ( structure == null ) {
                throw new ArgumentNullException ( "structure" );
            }

            m_structure = structure;
        }

        public void RegisterForInsert ( string id, IGeometry shape, IFogAreaConstructionParameters constructionParameters )
        {
            m_featuresToCreate.Add ( new AreaInfo {
                Name = id,
                Shape = shape,
                Parameters = constructionParameters
            } );
        }

        public void RegisterForDelete ( int oid )
        {
            if ( !m_featuresToDelete.Contains ( oid ) ) {
                m_featuresToDelete.Add ( oid );
            }
        }

        /// <summary>
        /// Deletion runs before creation, so the delete filter is built from the registered OIDs
        /// before any new features are added.
        /// </summary>
        public void ApplyChanges ( IFogElement element )
        {
            DeleteAreas ( element.ESRIFeatureClass, m_featuresToDelete );
            CreateNewAreas ( element, m_featuresToCreate );
        }

        private void DeleteAreas ( IFeatureClass featureClass, HashSet<int> oids )
        {
            if ( !oids.Any () ) {
                return;
            }

            var filter = GdbUtils.CreateQueryFilter ( string.Empty,
                FogQueryConstructor.OidInList ( (ITable)featureClass, oids ) );

            GdbUtils.ClearFeatureClass ( featureClass, filter );
        }

        /// <summary>
        /// The runoff area type whose element is the given element is looked up first. A missing
        /// match only throws when there is something to create, and an empty list returns quietly.
        /// </summary>
        private void CreateNewAreas ( IFogElement element, List<AreaInfo> featuresToCreate )
        {
            var areaType = m_structure.RunoffAreaTypes.TotalContent.
                                       FirstOrDefault ( candidate => candidate.Element == element );

            if ( !featuresToCreate.Any () ) {
                return;
            }

            if ( areaType == null ) {
                throw new Exception ( "Can't derive error type for element " + element.InternalName );
            }

            foreach ( var info in featuresToCreate ) {
                var parameters = info.Parameters;

                // When the caller supplied no custom values, a partial row buffer keyed by the
                // area's name is made. Either way the ID field is then set to that name and
                // ShowDialog is switched off. The caller's parameters object is changed in place.
                if ( parameters.CustomValues == null ) {
                    parameters.CustomValues = new Objects.Row.FogPartialRowBuffer ( new ExportImport.Core.StringUniqueRowId {
                        Id = info.Name
                    } );
                }
                parameters.CustomValues[areaType.Element.Fields.IDField.ESRIIndex] = info.Name;
                parameters.ShowDialog = false;
                m_structure.Catchment.CatchmentEditor.Creator.CreateCatchment ( info.Shape, areaType, parameters );
            }
        }
    }
}
