/*
 * Unassigns connection-table rows for the runoff source features of one site layer that fall
 * inside a query area, then clears the connection-point references those features still carry.
 * BreakSiteConnections splits its progress bar into three shares. The first share collects feature
 * ids, using a spatial query plus an exact area-intersection test. The second unassigns the
 * matching connection rows, either through a database editing session or inside the preloaded
 * ConnectionTableRows set. The third nullifies references for the subset of ids whose features
 * held one. The last two steps run only when at least one id was collected. Structure must be set
 * first, because the catchment model and the connection dataset are both reached through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geoprocessing;

namespace FOG.Project.DorneTia.Catchment.Assign {
   public abstract class HeCoreRunoffSourceConnectionBreakingStrategy : IFogSiteAreaConnectionBreakingStrategy {
      public IFogStructure Structure { get; set; }
      public IFogProgressBar ProgressBar { get; set; }
      public IFogConnectionTableRowCollection ConnectionTableRows { get; set; }

      /// <summary>
      /// The cast throws InvalidCastException when the structure's catchment model is not an
      /// IHeCatchmentModel.
      /// </summary>
      protected IHeCatchmentModel CatchmentModel {
         get { return ( IHeCatchmentModel )Structure.Catchment.CatchmentModel; }
      }

      /// <summary>
      /// A null element, a non-site element or a null or empty geometry makes the call return with
      /// no effect. Any other geometry type is rejected only inside the feature loop, so it throws
      /// only when at least one candidate feature is returned.
      /// </summary>
      public void BreakSiteConnections( IFogElement siteElement, IGeometry queryGeometry ) {
         if ( siteElement == null ||
               !siteElement.IsSiteLayer ||
               GeometryUtils.IsNullOrEmpty( queryGeometry ) ) {
            return;
         }

         // The dummy bar is stored on the property, so it stays in place for later calls.
         if ( ProgressBar == null ) {
            ProgressBar = new DummyProgressBar();
         }
         ProgressBar.PrepareSimpleTaskSharing( 3 ); // (1) detection of site areas not allowed to have connections; + (2) break connections by predicate + (3) nullify incorrect references

         RunoffSourcesNotAllowedToHaveConnections noConnectionRunoffSources;
         using ( IFogProgressBar sharedProgressBar = ProgressBar.CreateShareCoverer() ) {
            noConnectionRunoffSources = 
               CollectIdsForSiteAreasNotAllowedToHaveConnections(
                  siteElement,
                  queryGeometry,
                  sharedProgressBar
               );
         }

         // With no collected ids the second and third shares are never opened.
         if ( noConnectionRunoffSources.AllIds.Count > 0 ) {
            using ( IFogProgressBar sharedProgressBar = ProgressBar.CreateShareCoverer() ) {
               // Without a preloaded collection, the rows are edited and saved in the database.
               // With one, only the in-memory Assigned flags change, and no save is made here.
               if ( ConnectionTableRows == null ) {
                  BreakConnectionsToSiteAreas(
                     siteElement,
                     noConnectionRunoffSources.AllIds,
                     sharedProgressBar
                  );
               } else {
                  BreakConnectionsToSiteAreasWithinExistingSet(
                     siteElement,
                     noConnectionRunoffSources.AllIds,
                     sharedProgressBar
                  );
               }
            }

            using ( IFogProgressBar sharedProgressBar = ProgressBar.CreateShareCoverer() ) {
               // Only ids whose features still held a connection-point reference are passed, which
               // is a subset of AllIds.
               IHeAssignableDataset runoffDataset =
                  CatchmentModel.CreateRunoffSourceDataset( siteElement );
               NullifyInletReferenceForSiteAreas(
                  runoffDataset,
                  noConnectionRunoffSources.IdsWithErroneousConnectionPointReference,
                  sharedProgressBar
               );
            }
         }
      }

      private RunoffSourcesNotAllowedToHaveConnections CollectIdsForSiteAreasNotAllowedToHaveConnections( IFogElement siteElement, IGeometry queryGeometry, IFogProgressBar progressBar ) {
         var result = new RunoffSourcesNotAllowedToHaveConnections();

         IHeRunoffSourceAssignmentDataset runoffSourceDateset = 
            ( IHeRunoffSourceAssignmentDataset )Structure.Catchment.CatchmentModel.CreateRunoffSourceDataset( siteElement );
         // The query geometry is projected into the layer's spatial reference so that the filter
         // and the intersection test compare the same coordinates. The projected copy is released
         // at the end together with the query.
         IGeometry geometry = queryGeometry.CopyAndProject( siteElement.ESRISpatialReference );
         IQueryFilter query = CreateSiteAreaQuery( runoffSourceDateset, geometry );

         // The count runs the same filter as the cursor, so the bar's total matches the number of
         // rows that will be stepped.
         int totalCount = siteElement.ESRIFeatureClass.FeatureCount( query );
         progressBar.Initialize( null, totalCount );
         using ( var cursor = FOGCursor.MakeSearchCursor( siteElement.ESRIFeatureClass, query, true ) ) {
            foreach ( IFeature feature in cursor.Features ) {
               progressBar.Step();

               IGeometry featureShape = feature.Shape;
               // The spatial filter only yields candidates. This extra test keeps a feature only
               // when the helper reports a real area intersection with the polygon or the bag.
               if ( geometry is IPolygon ) {
                  if ( !featureShape.IsReallyIntersectingArea( ( IPolygon )geometry ) ) {
                     continue;
                  }
               } else if ( geometry is IGeometryBag ) {
                  if ( !featureShape.IsReallyIntersectingArea( ( IGeometryBag )geometry ) ) {
                     continue;
                  }
               } else {
                  throw new ArgumentOutOfRangeException( "queryGeometry", "Polygon or geometry bag of polygons is expected" );
               }

               // The id value is cast to string, so any non-string value throws. The HashSet drops
               // duplicate ids.
               string id = ( string )feature.GetRowValue( siteElement.Fields.IDField.ESRIIndex );
               result.AllIds.Add( id );

               if ( runoffSourceDateset.IsContainingConnectionPointReference( feature ) ) {
                  result.IdsWithErroneousConnectionPointReference.Add( id );
               }
            }
         }

         CommonUtils.ReleaseComObjects( query, geometry );

         return result;
      }

      /// <summary>
      /// The spatial filter's WHERE clause is overwritten with the runoff dataset's clause, so a
      /// row must pass both the spatial test and the attribute test.
      /// </summary>
      private IQueryFilter CreateSiteAreaQuery( IHeRunoffSourceAssignmentDataset runoffDataset, IGeometry siteQueryGeometry ) {
         IQueryFilter runoffDatasetQueryFilter = runoffDataset.CreateAllPossiblyCatchmentDependentQuery();
         IQueryFilter siteQueryFilter = GdbUtils.CreateSpatialFilter( siteQueryGeometry, runoffDataset.Element.ESRIFeatureClass );
         siteQueryFilter.WhereClause = runoffDatasetQueryFilter.WhereClause;
         return siteQueryFilter;
      }

      /// <summary>
      /// The filter text takes the form (AREA='Roofs') AND (ID IN (...)). A name such as O'Hare
      /// becomes 'O''Hare', and a null DBName becomes ''. Every row the session returns is
      /// unassigned, and all of them are saved in one SaveChanges call.
      /// </summary>
      private void BreakConnectionsToSiteAreas( IFogElement siteElement, IEnumerable<string> ids, IFogProgressBar progressBar ) {
         IFogElement connectionTableElement = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
         IFogField connectionTableAreaTypeField = connectionTableElement.Fields[HeStructureConstants.ConnectionTable.AREA_DATASET_NAME];
         IFogField connectionTableCatchmentIdField = connectionTableElement.Fields[StructureConstants.ConnectionTable.CATCHMENT_ID];

         string idsString = FOGCursor.CreateCommaSeparatedList( ids, true );
         string breakQuery = string.Format(
            "({0}='{1}') AND ({2} IN ({3}))",
            connectionTableAreaTypeField.ESRIName, ( siteElement.DBName ?? string.Empty ).Replace( "'", "''" ),
            connectionTableCatchmentIdField.ESRIName, idsString
         );

         IFogConnectionRowEditingSession session = ConnectionRowDataset.EditConnections( breakQuery );
         progressBar.Initialize( null, session.Connections.Count );
         foreach ( IFogConnectionTableRow connectionRow in session.Connections ) {
            connectionRow.Assigned = false;
            progressBar.Step();
         }
         session.SaveChanges();
      }


      /// <summary>
      /// The dataset is fetched again from the catchment engine on every access.
      /// </summary>
      private IFogConnectionRowDataset ConnectionRowDataset {
         get { return FogSourceAreasEngineExtensions.GetConnectionRowDataset( Structure.Catchment ); }
      }

      /// <summary>
      /// Rows are first narrowed by the site element's dataset name, then by id. A row with a null
      /// CatchmentID never matches.
      /// </summary>
      private void BreakConnectionsToSiteAreasWithinExistingSet( IFogElement siteElement, HashSet<string> affectedIds, IFogProgressBar progressBar ) {
         var connectionRows = ConnectionTableRows as HeConnectionTableRowCollection;
         if ( connectionRows == null ) {
            // The preloaded collection must be an HeConnectionTableRowCollection, because
            // FindItemsByDatasetName exists only on that type.
            throw new InvalidOperationException( "Connection rows must be inheriatble from HeConnectionTableRowCollection" );
         }

         HeConnectionTableRowCollection connectionRowsByAreaTypeName = connectionRows.FindItemsByDatasetName( siteElement.DBName );
         BreakConnections(
            connectionRowsByAreaTypeName,
            row => row.CatchmentID != null && affectedIds.Contains( row.CatchmentID ),
            progressBar
         );
      }

      /// <summary>
      /// A null predicate unassigns every row. The bar steps once for each row, whether or not the
      /// row matches.
      /// </summary>
      private void BreakConnections( HeConnectionTableRowCollection rows, Predicate<IFogConnectionTableRow> predicate, IFogProgressBar progressBar ) {
         progressBar.Initialize( null, rows.Count );
         foreach ( IFogConnectionTableRow connectionRow in rows ) {
            progressBar.Step();
            if ( predicate == null ||
                  predicate( connectionRow ) ) {
               connectionRow.Assigned = false;
            }
         }
      }

      private void NullifyInletReferenceForSiteAreas( IHeAssignableDataset assignableDataset, IEnumerable<string> unassignableSiteAreaIds, IFogProgressBar progressBar ) {
         // The default options object is always passed.
         assignableDataset.NullifyConnectionPointReferencesForRunoffSources( unassignableSiteAreaIds, progressBar, new HeNullifyConnectionPointReferenceOptions() );
      }


      protected HeCoreRunoffSourceConnectionBreakingStrategy() {
      }

      #region Inner Types

      /// <summary>
      /// Every id in IdsWithErroneousConnectionPointReference is also in AllIds, because ids are
      /// added to it only after being added to AllIds.
      /// </summary>
      private class RunoffSourcesNotAllowedToHaveConnections {

         public RunoffSourcesNotAllowedToHaveConnections() {
            AllIds = new HashSet<string>();
            IdsWithErroneousConnectionPointReference = new HashSet<string>();
         }

         public HashSet<string> AllIds { get; private set; }

         public HashSet<string> IdsWithErroneousConnectionPointReference { get; private set; }
      }

      #endregion
   }
}
