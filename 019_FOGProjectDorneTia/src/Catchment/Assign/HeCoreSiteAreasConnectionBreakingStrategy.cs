/*
 * Runs connection breaking over every layer of the runoff dataset in two progress shares. First
 * the subclass collects the catchment areas involved. Then a single single-layer strategy, created
 * from the catchment engine, is reused for each layer. It receives the shared ConnectionTableRows,
 * its own progress share and a per-layer query geometry supplied by the subclass. A layer whose
 * element is null or empty, or whose geometry comes back null, is skipped.
 */
using System;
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
   public abstract class HeCoreSiteAreasConnectionBreakingStrategy : IFogSiteAreasConnectionBreakingStrategy {

      /// <summary>
      /// This runs before any GetCatchmentGeometryForSiteLayer call, so it can prepare the data
      /// those calls read.
      /// </summary>
      protected abstract void CollectCatchmentAreasInvolved( IFogProgressBar progressBar );

      /// <summary>
      /// Returning null skips the layer.
      /// </summary>
      protected abstract IGeometry GetCatchmentGeometryForSiteLayer( IFogElement siteElement, IFogSiteLayer siteLayer );

      public IFogStructure Structure { get; set; }

      public IFogProgressBar ProgressBar { get; set; }

      public IFogConnectionTableRowCollection ConnectionTableRows { get; set; }

      private IFogSourceOrConsumerAreasEngine CatchmentEngine {
         get { return Structure.Catchment; }
      }

      private IFogSiteAreaConnectionBreakingStrategy CreateSiteAreaConnectionBreakingStrategy() {
         // The cast throws when the catchment engine is not an HeCoreCatchmentEngine.
         return ( ( HeCoreCatchmentEngine )CatchmentEngine ).CreateSiteAreaConnectionBreakingStrategy();
      }

      public void BreakSiteDataConnections() {
         if ( ProgressBar == null ) {
            ProgressBar = new DummyProgressBar();
         }
         ProgressBar.PrepareSimpleTaskSharing( 2 ); // area collecting + connection breaking

         using ( IFogProgressBar sharedProgressBar = ProgressBar.CreateShareCoverer() ) {
            CollectCatchmentAreasInvolved( sharedProgressBar );
         }

         using ( IFogProgressBar sharedProgressBar = ProgressBar.CreateShareCoverer() ) {
            BreakConnectionsByCorrespondingPolygons( sharedProgressBar );
         }
      }

      private void BreakConnectionsByCorrespondingPolygons( IFogProgressBar progressBar ) {
         // Each layer gets one share. A skipped layer still opens and disposes its share through
         // the using block.
         progressBar.PrepareSimpleTaskSharing( Structure.RunoffDataset.Layers.Count );
         IFogSiteAreaConnectionBreakingStrategy strategy = CreateSiteAreaConnectionBreakingStrategy();
         // A null ConnectionTableRows makes the inner strategy edit and save in the database for
         // each layer.
         strategy.ConnectionTableRows = ConnectionTableRows;
         foreach ( IFogSiteLayer siteLayer in Structure.RunoffDataset.Layers ) {
            using ( IFogProgressBar sharedProgressBar = progressBar.CreateShareCoverer() ) {
               IFogElement siteElement = siteLayer.Element;
               if ( siteElement == null || siteElement.IsEmpty ) {
                  continue;
               }

               IGeometry queryGeometry = GetCatchmentGeometryForSiteLayer( siteElement, siteLayer );
               if ( queryGeometry == null ) {
                  continue;
               }

               // The bar is reassigned for every layer, since the strategy is reused and would
               // otherwise keep the previous layer's share.
               strategy.ProgressBar = sharedProgressBar;
               strategy.BreakSiteConnections( siteElement, queryGeometry );
            }
         }
      }

#region Helpers

      protected HeCoreSiteAreasConnectionBreakingStrategy() {
      }

#endregion

   }
}
