/*
 * Defines the COM-visible selection toolbar. Its constructor lists its items by ProgID in display
 * order, with BeginGroup calls splitting them into four runs. First come the selectable layer
 * combobox and the rectangle and polygon tools, then route, above and below and manager selection
 * commands, then find structure, and help last.
 */
using System;
using FOG.Extension.ProjectManagement;
using FOG.Extension.ImportExport;
using FOG.Extension.Network;
using FOG.Extension.Catchment;
using FOG.Extension.Simulation;
using FOG.Extension.Results;
using FOG.Extension.Selection;

namespace FOG.Extension.Base
{
    [System.Runtime.InteropServices.ProgId("FOG.Extension.Base.SelectionToolbar")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6693D4F3-6260-4695-886C-9A95ACE5B62D")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class SelectionToolbar : FogApplicationToolbar
    {
        /// <summary>
        /// Repeats the value of the Guid attribute above as a constant, so the two must be changed
        /// together.
        /// </summary>
        public const string GUID = "6693D4F3-6260-4695-886C-9A95ACE5B62D";
        /// <summary>
        /// Repeats the ProgId attribute value.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Base.SelectionToolbar";

        public override string Caption
        {
            get
            {
                // The caption text comes from a resource and is passed through
                // MakeFullToolbarCaption; Name stays a fixed string.
                return MakeFullToolbarCaption(Properties.Resources.SELECTION_TOOLBAR);
            }
        }

        public override string Name
        {
            get
            {
                return "SelectionToolbar";
            }
        }

        public SelectionToolbar()
        {
            // Items are referred to by ProgID strings, so a misspelled or renamed ProgID is not
            // caught when this code compiles.
            base.AddItem("FOG.Extension.Base.SelectableLayersCombobox");
            
            base.AddItem("FOG.Extension.Base.RectSelectionTool");
            base.AddItem("FOG.Extension.Base.PolygonSelectionTool");
            // Grouping calls go between runs of items, never at the start or end of the list.
            base.BeginGroup();

            base.AddItem("FOG.Extension.Base.RouteSelectionTool");
            base.AddItem("FOG.Extension.Base.StepRouteSelectionTool");
            base.AddItem("FOG.Extension.Base.SelectAboveBelowTool");
            base.AddItem("FOG.Extension.Base.CompleteSelectionCommand");
            base.AddItem("FOG.Extension.Base.SelectionManagerCommand");
            // This one item comes from the Selection namespace, while the other items in this run
            // come from Base.
            base.AddItem("FOG.Extension.Selection.SelectEndPipesAndManholesCommand");


            base.BeginGroup();

            base.AddItem("FOG.Extension.Base.FindStructureCommand");
            base.BeginGroup();

            // The help command is alone in the last run.
            base.AddItem("FOG.Extension.Help.SelectionHelpCommand");
        }
    }
}
