/*
 * Defines a COM-visible toolbar that lists, by ProgID, the catchment construction tools in four
 * groups. The groups are creation and cutting, join and split, deletion, and help. Its caption
 * comes from a localized resource.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.Base;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{

    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    public sealed class CatchmentConstructionToolbar : FogApplicationToolbar
    {
        public const string PROG_ID = "FOG.Extension.Catchment.CatchmentConstructionToolbar";
        public const string GUID = "AF5ECF3B-B3F3-4f8f-9712-67B952D2CCCC";

        public CatchmentConstructionToolbar()
        {
            // The first group holds the tools that create catchments, create disjoint catchments,
            // or cut an area out of a catchment.
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.CreateCatchmentTool"); 
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.CreateDisjointCatchmentTool");
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.CutAreaOutFromCatchmentTool");
            
            BeginGroup();
            // The second group changes existing catchments: it joins the selected ones or splits
            // them by a polyline or a polygon.
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.JoinSelectedCatchmentsCommand");
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.SplitCatchmentsByPolylineTool"); 
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.SplitCatchmentsByPolygonTool");
           
            BeginGroup();
            // Deletion sits in its own group, apart from the editing tools.
            AddItem("Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction.DeleteSelectedCatchmentsCommand");

            BeginGroup();
            // The help entry is placed last, after its own separator.
            AddItem("Fog.HystemExtran.Extension.Help.DesignCatchmentHelpCommand");
        }

        public override string Caption
        {
            get { return MakeFullToolbarCaption(FOG.Extension.Properties.Resources.CATCHMENT_CONSTRUCTION_TOOLBAR_NAME); }
        }

        public override string Name
        {
            get { return "FOGCatchmentConstructionToolbar"; }
        }
    }
}
