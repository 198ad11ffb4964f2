/*
 * Lets the user optimize map display through a dialog and then carries out the chosen steps. The
 * click seeds the dialog with the map's current auto-cache state, returns on anything but OK, and
 * passes the three choices on. The optional spatial-index rebuild runs first. Auto-caching is set
 * next, and then the manual cache is built, emptied or left alone. During the rebuild every
 * project element's feature layer is hidden and its visibility restored in a finally block, after
 * which the view and document contents are refreshed. Aborts are shown as information, schema
 * locks as warnings, and any other exception with its full text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Common.Utilities;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project.Structure;
using ESRI.ArcGIS.ArcMapUI;
using FOG.Common.ProgressBars;
using System.Collections.Generic;

namespace Fog.Extension.Utilities
{
    /// <summary>
    /// Summary description for OptimizeMap.
    /// </summary>
    public abstract class OptimizeMapCommand : FogMxCommand
    {
        public OptimizeMapCommand()
        {
            BitmapName = "Fog.Extension.Utilities.res.OptimizeMapCommand.bmp";
            CommandName = "FOG_OptimizeMapCommand";
            ResetCaptionMessageTooltip();
        }

        #region ICommand-Eigenschaften

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL, Properties.Resources.OPTIMIZE_MAP_COMMAND_CAPTION);
        }

        #endregion ICommand-Eigenschaften

        #region Event handling

        protected override void OnClicked()
        {
            var cacheMap = false;
            var updateModelSpatialIndex = false;
            var autoCacheMap = false;
            using (var dialog = new OptimizeMapDialog())
            {
                dialog.AutoCacheMap = IsMapInAutoCachingMode();
                // Cancel or closing the dialog leaves the map untouched.
                if (dialog.ShowDialog(Context.ApplicationWnd) != DialogResult.OK) return;
                cacheMap = dialog.CacheMap;
                updateModelSpatialIndex = dialog.UpdateModelSpatialIndex;
                autoCacheMap = dialog.AutoCacheMap;
            }
            // Lets pending window messages, such as repainting under the closed dialog, be handled
            // before the long operation starts.
            System.Windows.Forms.Application.DoEvents();
            OptimizeMap(cacheMap, updateModelSpatialIndex, autoCacheMap);
        }

        #endregion Event handling

        private bool IsMapInAutoCachingMode()
        {
            // The default map is cast to IMapCache; the cast throws if the map does not implement
            // it.
            IMapCache mc = (IMapCache)Context.DefaultMapContext.Map;
            return mc.AutoCacheActive;
        }

        private void OptimizeMap(bool cacheMap, bool updateModelSpatialIndex, bool autoCacheMap)
        {
            try
            {
                if (updateModelSpatialIndex)
                {
                    UpdateModelSpatialIndex();
                }
                // Examples: auto on means no manual build or empty; auto off with cacheMap builds
                // the cache once; both off empties the cache.
                AutoCacheMap(autoCacheMap);
                if (cacheMap && !autoCacheMap)
                {
                    CacheMap();
                }
                else if (!cacheMap && !autoCacheMap)
                {
                    ((IMapCache)Context.DefaultMapContext.Map).EmptyCache();
                }
            }
            catch (OperationAbortedException ex)
            {
                // An aborted run is reported as information, a schema lock as a warning, and
                // anything else with the full exception text.
                Context.ShowInfoMessage(ex.Message);
            }
            catch (FogSchemaLockException ex)
            {
                Context.ShowWarningMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        private void UpdateModelSpatialIndex()
        {
            if (CurrentProject == null) return;
            // Created before the try so the finally block can always hide it.
            var progressBar = new ArcMapProgressDialogProgressBar(Context.Application.hWnd);

            // Keyed by InternalName, which must be unique among elements with layers, since Add
            // throws on a duplicate key.
            var layersVisibility = new Dictionary<string, bool>();
            try
            {
                // turn off all featurelayers.
                foreach (var element in CurrentProject.Structure.Elements.Where(element => element.ESRIFeatureLayer != null))
                {
                    layersVisibility.Add(element.InternalName, element.ESRIFeatureLayer.Visible);
                    // The original visibility is recorded just before hiding, so the restore below
                    // returns each layer to its own state.
                    element.ESRIFeatureLayer.Visible = false;
                }

                // Do the magic.
                var optimizer = new FogSpatialIndexOptimizer {Context = Context, ProgressBar = progressBar};
                optimizer.UpdateModelSpatialIndex(CurrentProject.Structure);
            }
            finally
            {
                progressBar.Hide();

                // Restore layer visibilities
                foreach (var element in CurrentProject.Structure.Elements.Where(element => element.ESRIFeatureLayer != null))
                {
                    element.ESRIFeatureLayer.Visible = layersVisibility[element.InternalName];
                }

                // A fresh application context built from the project's configuration refreshes the
                // active view and updates document contents, so the restored visibility shows in
                // the map and the table of contents.
                var fogContext = new FOG.Common.ApplicationContext(CurrentProject.ConfigurationManager.Application);
                fogContext.ActiveView.Refresh();
                ((IMxDocument)fogContext.Document).UpdateContents();
            }
        }

        private void CacheMap()
        {
            var map = (IMapCache)Context.DefaultMapContext.Map;
            map.BuildCache();
        }

        /// <summary>
        /// Writes the flag only when it must change. Examples: on but not requested turns it off,
        /// off but requested turns it on, and on and requested leaves it as it is.
        /// </summary>
        private void AutoCacheMap(bool autocache)
        {
            var autoCaching = IsMapInAutoCachingMode();
            var mc = (IMapCache)Context.DefaultMapContext.Map;
            if (autoCaching && !autocache)
            {
                mc.AutoCacheActive = false;
            }
            else if (!autoCaching)
            {
                if (autocache)
                {
                    mc.AutoCacheActive = true;
                }
            }
        }
    }
}
