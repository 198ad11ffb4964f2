/*
 * Builds the COM-visible Model menu that Flooding2DToolbar adds first. It registers fifteen
 * command types in a fixed order, running from import through clipping, site area and class
 * handling, and checking and validation, to export, generation and shapefile loading.
 */
using System;
using Fog.HystemExtran.Extension.Catchment;
using Fog.HystemExtran.Extension.Network.Identify;
using Fog.HystemExtran.Flooding2D.Extension.Tools;
using FOG.Common;
using Fog.Extension.Impl;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("99428f49-1265-4c95-b0a6-8c438083468b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.ModelMenu")]
    [ComVisible(true)]
    public sealed class ModelMenu : FogMenu
    {
        public ModelMenu()
        {
            // The order of these AddItem calls is the order in which the menu receives its items;
            // reordering lines changes the menu.
            AddItem(typeof(ImportCommand));
            AddItem(typeof(ClipToModelBoundaryCommand));
            AddItem(typeof(RemoveBreaklinesCloseToBuildingsCommand));
            AddItem(typeof(DivideSiteAreasByModelBoundariesCommand));
            AddItem(typeof(SelectSiteAreasInsideModelBounariesCommand));
            AddItem(typeof(SegmentClassesCommand));
            AddItem(typeof(GroundClassesCommand));
            AddItem(typeof(SelectManholesWithinModelBoundaryCommand));
            AddItem(typeof(GroupEditingCommand));
            AddItem(typeof(AssignInletsToManholes));
           AddItem(typeof(StartTopologyCheckingCommand));
           
            AddItem(typeof(ValidateGeometriesCommand));

            AddItem(typeof(ExportModelDefinitionCommand));
            AddItem(typeof(GenerateModelCommand));
            AddItem(typeof(LoadShapefileCommand));
                       
        }

        public override string Caption
        {
            // The menu caption is read from the CalveNia library's resources, while the captions
            // of the commands in this menu come from this extension's Properties.Resources.
            get { return CalveNia.HE7Flooding2D.Properties.Resources.MODEL_MENU; }
        }

        public override string Name
        {
            // Name is a fixed identifier that does not depend on the localized caption.
            get { return "Flooding2D_ModelMenu"; }
        }
    }
}
