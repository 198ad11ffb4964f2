/*
 * Imports connection-table rows from an external table into the catchment connection dataset.
 * ImportConnections checks the required settings and maps the source columns. It then caches the
 * ids of every site-layer element and listed catchment element. For each source row it finds the
 * row's pipe in the importer cache and filters the row through the transfer-mode predicate. Each
 * row that is imported also gets a connection point created for its pipe. After the save,
 * connections whose runoff source is overlapped by a catchment are unassigned in a second session.
 * Each distinct warning text is recorded once, in the order it first appears, and read through
 * Warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.DataTransfer.Importers {
   internal class HeConnectionsImporter : IDisposable {
      /// <summary>
      /// Identical warning texts are stored once, so repeated problems in many rows produce a
      /// single message.
      /// </summary>
      private readonly WarningsRepository m_warningsRepository = new WarningsRepository() ;

      ~HeConnectionsImporter() {
         Dispose( false );
      }

      public IFogStructure Structure { get; set; }
      public ICalveNiaTableImportInfo ConnectionTableImportOptions { get; set; }
      public ImportDataTransferMode TransferMode { get; set; }
      public IFogProgressBar ProgressBar { get; set; }
      public SmartImporterCache Cache { get; set; }
      public HeConnectionPointsDataset ConnectionPointDataset { get; set; }

      /// <summary>
      /// Existing rows are looked up in this dataset collection, while imported rows are added to
      /// the new session's collection.
      /// </summary>
      private HeConnectionTableRowCollection Connections {
         get { return ConnectionPointDataset.Connections; }
      }

      public IList<string> Warnings {
         get { return m_warningsRepository.ToWarningsList(); }
      }

      /// <summary>
      /// Null import options mean there is nothing to import, so the method returns quietly.
      /// Validate throws InvalidOperationException for the first unset required property.
      /// </summary>
      public void ImportConnections() {
         if ( ConnectionTableImportOptions == null ) {
            return;
         }

         Validate();

         IFogElement element = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
         IFogField conPointIdField = element.Fields[StructureConstants.ConnectionTable.CONNECTION_POINT_ID];
         IFogField catchmentIdField = element.Fields[StructureConstants.ConnectionTable.CATCHMENT_ID];
         IFogField catchmentTypeField = element.Fields[HeStructureConstants.ConnectionTable.AREA_DATASET_NAME];
         IFogField lockedField = element.Fields[StructureConstants.ConnectionTable.LOCKED];
         IFogConnectionRowDataset connectionRowDataset = FogSourceAreasEngineExtensions.GetConnectionRowDataset( Structure.Catchment );

         // The session is created before the column check, so an unmapped required column makes
         // the method return without saving it.
         IFogConnectionRowEditingSession session = connectionRowDataset.CreateNewConnections();

         IFogFieldMapping mapping = ConnectionTableImportOptions.CreateIndicesMapping();
         int conIdIndex = mapping.GetSourceIndex( conPointIdField.ESRIIndex );
         int catchmentIdIndex = mapping.GetSourceIndex( catchmentIdField.ESRIIndex );
         int catchmentNameIndex = mapping.GetSourceIndex( catchmentTypeField.ESRIIndex );
         // The lock column is optional and is left out of the required-index check. A negative
         // index makes ImportConnection treat every row as locked.
         int lockedIndex = mapping.GetSourceIndex( lockedField.ESRIIndex );

         int[] indexes = new[] { conIdIndex, catchmentIdIndex, catchmentNameIndex };
         // A negative index marks an unmapped column. If any of the three required columns is
         // missing, the import stops without a warning.
         if ( indexes.Any( i => i < 0 ) ) {
            return;
         }

         ProgressBar.Message = element.LayerName + " " + Common.Properties.Resources.PROCESSING;

         Predicate<FogConnectionTableRow> predicate = CreatePredicate();

         // Rewrite empties the whole connection table before reading. Its predicate, the fallback
         // in CreatePredicate, accepts every row.
         if ( TransferMode == ImportDataTransferMode.Rewrite ) {
            element.ESRITable.ClearTable();
         }

         // Area ids are cached once, so each row's area check is a set lookup rather than a query.
         CreateCache();

         using ( FOGCursor cursor = FOGCursor.MakeSearchCursor( ConnectionTableImportOptions.CorrespondingTable ) ) {
            foreach ( IRow row in cursor.Rows ) {
               ProgressBar.Step();

               var conPointId = row.GetRowValue( conIdIndex ) as string;
               // The cast throws if the cache returns a different pipe-info type. In UpdateOnly
               // mode a missing pipe is skipped without a warning.
               var pipeInfo = ( HeImportPipeInfo )Cache.TryGetPipe( conPointId );
               if ( pipeInfo == null ) {
                  if ( TransferMode != ImportDataTransferMode.UpdateOnly ) {
                     m_warningsRepository.AddWarning( Resources.SOME_CONNECTION_POINTS_IN_CONNECTION_TABLE_ARE_NOT_FOUND );
                  }
                  continue;
               }

               // Example: New=None with Original=Pipe gives true, and New=Pipe gives true. A pipe
               // whose new type is any other structure type is skipped silently.
               bool pipeCreated = pipeInfo.NewStructureType == HePipeStructureType.Pipe ||
                                  ( pipeInfo.NewStructureType == HePipeStructureType.None && pipeInfo.OriginalStructureType == HePipeStructureType.Pipe );

               // A connection point is created only when ImportConnection reports that the row was
               // added.
               if ( pipeCreated && ImportConnection( ( HeConnectionTableRowCollection )session.Connections, catchmentIdIndex, catchmentNameIndex, lockedIndex, predicate, row, conPointId ) ) {
                  CreateConnectionPoint( pipeInfo );
               }
            }
         }

         // The import session is saved before RemoveIncorrectConnections opens a second session
         // over all connections.
         session.SaveChanges();

         RemoveIncorrectConnections();
      }

      private void Validate() {
         if ( Structure == null ) {
            throw new InvalidOperationException( "Structure is not specified" );
         }

         if ( ProgressBar == null ) {
            throw new InvalidOperationException( "ProgressBar is not specified" );
         }

         if ( Cache == null ) {
            throw new InvalidOperationException( "Cache is not specified" );
         }

         if ( ConnectionPointDataset == null ) {
            throw new InvalidOperationException( "ConnectionPointDataset is not specified" );
         }
      }

      /// <summary>
      /// InsertOnly accepts a row only when no existing connection was found. UpdateOnly accepts it
      /// only when one was found. InsertAndUpdate and every other mode, Rewrite included, accept
      /// all rows.
      /// </summary>
      private Predicate<FogConnectionTableRow> CreatePredicate() {
         if ( TransferMode == ImportDataTransferMode.InsertOnly ) {
            return con => con == null;
         }
         if ( TransferMode == ImportDataTransferMode.InsertAndUpdate ) {
            return con => true;
         }
         if ( TransferMode == ImportDataTransferMode.UpdateOnly ) {
            return con => con != null;
         }
         return con => true;
      }


      private void CreateCache() {
         CacheAreas();
         ConnectionPointDataset.CacheConnectionPoints();
      }

      private Dictionary<string, HashSet<string>> m_areasCache;

      /// <summary>
      /// The keys are element DBNames, matched later against the source's area dataset name column.
      /// Add throws ArgumentException if two selected elements share a DBName.
      /// </summary>
      private void CacheAreas() {
         m_areasCache = new Dictionary<string, HashSet<string>>();

         // && binds tighter than ||, so every site layer is taken, plus catchment-class elements
         // whose internal name the catchment engine lists.
         IEnumerable<IFogElement> runoffAndCatchmentElements = Structure.Elements
            .Where( element =>
                         element.IsSiteLayer ||
                         element.ClassType == ObjectClassType.Catchment &&
                         Structure.Catchment.FOGCatchmentElementNames.Contains( element.InternalName )
               );
         foreach ( IFogElement element in runoffAndCatchmentElements ) {
            var areaSet = new HashSet<string>();

            IFogField idField = element.Fields.IDField;
            // Only the OID and id fields are fetched, and rows with a null id are excluded by the
            // WHERE clause.
            IQueryFilter query = GdbUtils.CreateQueryFilter( FOGCursor.MakeFieldsList( element.Fields.OIDFieldName, idField.ESRIName ),
                                          string.Format( "{0} IS NOT NULL", idField.ESRIName ) );
            using ( var cursor = FOGCursor.MakeSearchCursor( element.ESRITable, query ) ) {
               foreach ( IRow row in cursor.Rows ) {
                  areaSet.Add( ( string )row.GetRowValue( idField.ESRIIndex ) );
               }

               CommonUtils.ReleaseComObject( query );
            }

            m_areasCache.Add( element.DBName, areaSet );
         }
      }

      /// <summary>
      /// For each valid runoff feature with an id and a shape, this finds the first connection for
      /// that dataset name and id. If the catchment indicator reports an overlap, that connection
      /// is unassigned. Layers that are not feature classes are skipped. All edits are saved
      /// together, before the indicator is disposed.
      /// </summary>
      private void RemoveIncorrectConnections() {
         IEnumerable<IFogSiteLayer> siteLayers = GetSiteLayers();
         using ( var catchmentIndicator = CreateCatchmentIntersectionIndicator() ) {
            IFogConnectionRowDataset connectionRowDataset = FogSourceAreasEngineExtensions.GetConnectionRowDataset( Structure.Catchment );
            IFogConnectionRowEditingSession session = connectionRowDataset.EditAllConnections();
            foreach ( IFogSiteLayer siteLayer in siteLayers ) {
               IFogElement siteLayerElement = siteLayer.Element;
               if ( siteLayerElement == null || !siteLayerElement.IsFeatureClass ) {
                  continue;
               }

               var runoffDataset = ( IHeRunoffSourceAssignmentDataset )( ( IHeCatchmentModel )Structure.Catchment.CatchmentModel ).CreateRunoffSourceDataset( siteLayerElement );
               IFogField runoffAreaIdField = runoffDataset.IdField;
               IQueryFilter runoffSourceQuery = runoffDataset.CreateAllValidQuery();

               using ( var cursor = FOGCursor.MakeSearchCursor( siteLayerElement.ESRIFeatureClass, runoffSourceQuery ) ) {
                  foreach ( IFeature feature in cursor.Features ) {
                     var runoffAreaId = feature.GetRowValue( runoffAreaIdField.ESRIIndex ) as string;
                     if ( String.IsNullOrEmpty( runoffAreaId ) || feature.Shape.IsNullOrEmpty() ) {
                        continue;
                     }

                     // Only the first connection matching the dataset name and area id is checked.
                     var correspondingConnection = ( HeConnectionVisualizationRow ) ( ( HeConnectionTableRowCollection )session.Connections )
                        .FindItemsByAreaID( siteLayerElement.DBName, runoffAreaId )
                        .FirstOrDefault();
                     if ( correspondingConnection == null ) {
                        continue;
                     }

                     bool isOverlapped = catchmentIndicator.IsRunoffSourceOverlappedByCatchment( runoffDataset, feature );
                     if ( isOverlapped ) {
                        correspondingConnection.Assigned = false;
                        correspondingConnection.SetChanged();
                     }
                  }
               }

               CommonUtils.ReleaseComObject( runoffSourceQuery );
            }
            session.SaveChanges();
         }
      }

      protected IFogAreaIntersectingCatchmentIndicator CreateCatchmentIntersectionIndicator() {
         return ( ( HeCoreCatchmentEngine )Structure.Catchment ).CreateCatchmentIntersectionIndicator();
      }

      /// <summary>
      /// Layers are yielded lazily by index, up to LayerCount.
      /// </summary>
      private IEnumerable<IFogSiteLayer> GetSiteLayers() {
         IFogRunoffDataset runoffDataset = Structure.RunoffDataset;
         for ( int index = 0; index < runoffDataset.LayerCount; index++ ) {
            yield return runoffDataset.GetLayer( index );
         }
      }

      /// <summary>
      /// Returns true only when the row passes four checks in order and is added: the area id is
      /// present, the area type is cached, the id exists in that type's set, and the predicate
      /// accepts the existing match or null.
      /// </summary>
      private bool ImportConnection( HeConnectionTableRowCollection collection, int catchmentIdIndex, int catchmentDatasetNameIndex, int connectionLockedIndex, Predicate<FogConnectionTableRow> predicate, IRow externalRow, string conPointID ) {
         var areaType = externalRow.GetRowValue( catchmentDatasetNameIndex ) as string;
         var areaPointID = externalRow.GetRowValue( catchmentIdIndex ) as string;
         if ( String.IsNullOrEmpty( areaPointID ) ) {
            m_warningsRepository.AddWarning(Resources.SOME_CONNECTION_HAS_NO_CONNECTION_POINT_ID );
            return false;
         }
         HashSet<string> idsSet;
         if ( String.IsNullOrEmpty( areaType ) || !m_areasCache.TryGetValue( areaType, out idsSet ) ) {
            m_warningsRepository.AddWarning( Resources.SOME_CONNECTION_HAS_NO_AREA_TYPE );
            return false;
         }
         // UpdateOnly mode skips unknown area ids without a warning.
         if ( !idsSet.Contains( areaPointID ) ) {
            if ( TransferMode != ImportDataTransferMode.UpdateOnly ) {
               m_warningsRepository.AddWarning( Resources.SOME_CONNECTION_HAS_NO_AREA_POINT_ID );
            }
            return false;
         }

         // The existing row comes from the dataset's collection, so the predicate tests the stored
         // data, not rows added earlier in this import.
         var correspondingConnection =
            ( HeConnectionVisualizationRow ) Connections.FindItemsByAreaID( areaType, areaPointID ).FirstOrDefault();
         if ( !predicate( correspondingConnection ) ) {
            return false;
         }

         // Without a locked column, rows are imported as locked. Any value whose text is not "0"
         // counts as locked, so "false" or an empty value are not handled as
         // unlocked.
         object locked
            = connectionLockedIndex < 0
                 ? ( object ) true
                 : externalRow.GetRowValue( connectionLockedIndex );
         bool isLocked = Convert.ToString( locked ) != "0";
         // A new row takes all of its values from the source row. An existing row gets only a
         // changed connection point id written to it, and its lock flag stays as it was.
         if ( correspondingConnection == null ) {
            correspondingConnection = new HeConnectionVisualizationRow( -1, conPointID, areaType, areaPointID, isLocked, true );
         } else {
            if ( !String.Equals( correspondingConnection.ConnectionPointID, conPointID ) ) {
               correspondingConnection.ConnectionPointID = conPointID;
               correspondingConnection.SetChanged();
            }
         }

         // Geometry is copied only when the source row is a feature, using ShapeCopy rather than
         // the feature's own shape object.
         if ( externalRow is IFeature ) {
            correspondingConnection.Geometry = ( ( IFeature )externalRow ).ShapeCopy;
            correspondingConnection.SetChanged();
         }

         // Existing rows that pass the checks are also added to the session collection, alongside
         // the new ones.
         collection.Add( correspondingConnection );

         return true; // inserted
      }

      protected HashSet<string> m_connectionPoints;
      private FOGCursor m_connectionPointFeatureCursor;
      protected HeConnectionTableRowCollection m_connections;

      public void CreateConnectionPoint( ImportPipeInfo pipe ) {
         ConnectionPointDataset.CreateConnectionPoint( pipe );
      }


      public void Dispose() {
         Dispose( true );
      }

      /// <summary>
      /// GC.SuppressFinalize runs only on an explicit Dispose. The finalizer path skips it and only
      /// releases the cursor.
      /// </summary>
      private void Dispose( bool disposing ) {
         if ( disposing ) {
            GC.SuppressFinalize( this );
         }
         if ( m_connectionPointFeatureCursor != null ) {
            m_connectionPointFeatureCursor.Dispose();
            m_connectionPointFeatureCursor = null;
         }
      }

      #region Inner Types

      /// <summary>
      /// Keeps warnings in first-seen order. The HashSet gives the duplicate check, and the List
      /// keeps the order.
      /// </summary>
      private class WarningsRepository {
         public void AddWarning( string warning ) {
            if ( m_warningsRegistry.Contains( warning ) ) {
               return;
            }

            m_warnings.Add( warning );
            m_warningsRegistry.Add( warning );
         }

         public IList<string> ToWarningsList() {
            return m_warnings;
         }

         private HashSet<string> m_warningsRegistry = new HashSet<string>();
         private List<string> m_warnings = new List<string>();
      }

      #endregion
   }
}
