/*
 * Asks the user how to optimize the default map and then applies the choices. The dialog is first
 * seeded with the map's current auto-caching state. If the user accepts, OptimizeMap can rebuild
 * the model spatial index through FogSpatialIndexOptimizer while a progress dialog is shown. It
 * then switches the map's auto-caching on or off. Last, it either builds the map cache or empties
 * it, but only when auto-caching is off. Errors from any of these steps are caught in OptimizeMap
 * and shown to the user: schema-lock exceptions as warnings, all others as full error text.
 */
using FOG.Common;
using FOG.Project;
using FOG.Interfaces;
using FOG.Interfaces.Simulation;
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using FOG.Common.ProgressBars;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Utilities;
using System.Windows.Forms;
using FOG.Project.Structure;

namespace FOG.Extension
{
    [Guid("99A99C10-774B-4bca-8625-22F499456CC6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.OptimizeMapCommand")]
    public sealed class OptimizeMapCommand : FOGMxCommand
    {
        #region Construction / destruction

        /// <summary>
        /// Initializes a new instance of the OptimizeMapCommand class.
        /// </summary>
        public OptimizeMapCommand()
            : base()
        {
            BitmapName = "FOG.Extension.System.res.OptimizeMapCommand.bmp";
            m_commandName = "FOG_OptimizeMapCommand";
            ResetCategory();
            ResetCaptionMessageTooltip();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the captions, message and tooltips based on the current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     global::FOG.Extension.Properties.Resources.OPTIMIZE_MAP_COMMAND_CAPTION);
        }

        /// <summary>
        /// Handles the OnClicked event.
        /// </summary>
        protected override void OnClicked()
        {
            bool cacheMap = false;
            bool updateModelSpatialIndex = false; ;
            bool autoCacheMap = false;
            // Records whether OK was pressed, so the optimization runs after the using block has
            // disposed the dialog and not while it is still open.
            bool accepted = false;
            using (OptimizeMapDialog omd = new OptimizeMapDialog())
            {
                // Seeding the check box with the live map state means pressing OK without touching
                // it leaves auto-caching as it was.
                omd.AutoCacheMap = IsMapInAutoCachingMode();
                if (omd.ShowDialog(Context.ApplicationWnd) == System.Windows.Forms.DialogResult.OK)
                {
                    cacheMap = omd.CacheMap;
                    updateModelSpatialIndex = omd.UpdateModelSpatialIndex;
                    autoCacheMap = omd.AutoCacheMap;
                    accepted = true;
                }
            }
            if (!accepted)
            {
                return;
            }
            // Lets pending window messages, such as repaints after the dialog closed, be handled
            // before the possibly long optimization starts.
            global::System.Windows.Forms.Application.DoEvents();
            OptimizeMap(cacheMap, updateModelSpatialIndex, autoCacheMap);
        }

        private bool IsMapInAutoCachingMode()
        {

            // The cast requires the default map to implement IMapCache; otherwise it throws
            // InvalidCastException.
            IMapCache mapCache = (IMapCache)Context.DefaultMapContext.Map;
            return mapCache.AutoCacheActive;
        }

        private void OptimizeMap(bool cacheMap, bool updateModelSpatialIndex, bool autoCacheMap)
        {
            try
            {
                if (updateModelSpatialIndex)
                {
                    UpdateModelSpatialIndex();
                }
                // Auto-caching is applied before the cache decision. With cacheMap true and
                // autoCacheMap false the cache is built. With both false it is emptied. Whenever
                // autoCacheMap is true, neither happens, whatever cacheMap says.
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
            catch (FogSchemaLockException flex)
            {
                Context.ShowWarningMessage(flex.Message);
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }

        }

        private void UpdateModelSpatialIndex()
        {
            // Without a project there is nothing to index, so this returns before any progress
            // dialog is created.
            if (CurrentProject == null)
            {
                return;
            }

            IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(this.Context.Application.hWnd);

            try
            {
                FogSpatialIndexOptimizer optimizer = new FogSpatialIndexOptimizer();
                optimizer.Context = this.Context;
                optimizer.ProgressBar = progressBar;
                optimizer.UpdateModelSpatialIndex(CurrentProject.Structure);
            }
            finally
            {
                // The progress dialog is hidden even if the optimizer throws; the exception then
                // reaches the catch blocks in OptimizeMap.
                progressBar.Hide();
            }
        }

        private void CacheMap()
        {
            IMapCache mapCache = (IMapCache)Context.DefaultMapContext.Map;
            mapCache.BuildCache();
        }

        private void AutoCacheMap(bool autocache)
        {
            // AutoCacheActive is written only when the requested state differs from the current
            // one; otherwise the map is left untouched.
            bool mapInControlledStatemode = IsMapInAutoCachingMode();
            IMapCache mapCache = (IMapCache)Context.DefaultMapContext.Map;
            if (mapInControlledStatemode && !autocache)
            {
                mapCache.AutoCacheActive = false;
            }
            else if (!mapInControlledStatemode && autocache)
            {
                mapCache.AutoCacheActive = true;

            }
        }
        #endregion
    }
}
