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
            AddItem(CreateCatchmentTool.PROG_ID); 
            AddItem(CreateDisjointCatchmentTool.PROG_ID);
            AddItem(CutAreaOutFromCatchmentTool.PROG_ID);
            
            BeginGroup();
            AddItem(JoinSelectedCatchmentsCommand.PROG_ID);
            AddItem(SplitCatchmentsByPolylineTool.PROG_ID); 
            AddItem(SplitCatchmentsByPolygonTool.PROG_ID);
           
            BeginGroup();
            AddItem(DeleteSelectedCatchmentsCommand.PROG_ID);

            BeginGroup();
            AddItem(FOG.Extension.Help.DesignCatchmentHelpCommand.PROG_ID);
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
