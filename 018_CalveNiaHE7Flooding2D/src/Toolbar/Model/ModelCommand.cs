/*
 * Holds the Model commands of the flooding 2D toolbar and the menu that lists them. Each type is
 * exposed to COM by a ProgID and a GUID so the menu can add it by name. The commands share one
 * pattern: the constructor sets the bitmap, category, caption and command name, and OnClicked
 * hands the work to a helper or to the HystemExtran7 parameter set manager, showing any exception
 * as an error message. CreateInletTool holds a symbol, a snapping environment and an inlet creator
 * between mouse events. These are built in OnClicked and released in OnDeactivate.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using CalveNia.HE7Flooding2D.AutomaticAssignment;
using FOG.Common.ArcGisSystem;
using CalveNia.HE7Flooding2D.Design;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.TopologyTools;
using CalveNia.HE7Flooding2D.ShapefileProcessing;
using System.IO;
using FOG.Common;
using FOG.Common.ArcGisSystem.DataUtils;
using FOG.Interfaces;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.Export;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.HystemExtran7.Structure;
using FOG.Project.Structure;
using CalveNia.HE7Flooding2D;

namespace CalveNia.HE7Flooding2D.Toolbar.Model
{
    #region Commands
    /// <summary>
    /// The command to assign manholes to inlets.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.AssignManholesToInletsCommand")]
    [Guid("915670f3-19f7-4c14-9097-c834bcfbaa9b")]
    [ComVisible(true)]
    public sealed class AssignManholesToInletsCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssignManholesToInletsCommand"/> class.
        /// </summary>
        public AssignManholesToInletsCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.AssignManholesToInlets.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_AssingManholesToInletsCommand";
        }


        public override void ResetCaptionMessageTooltip()
        {
            // Caption, message and tooltip all come from a single resource string registered for
            // ProjectTypes.DYNAMIC.
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.ASSIGN_MANHOLES_TO_INLETS_COMMAND);
        }

        /// <summary>
        /// Occurs when the command is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // A new assigner is made on each click, so no state from an earlier run is reused.
                var manager = new ManholeToInletAssigner();
                manager.AssignClosestManholesToInlets();
            }
            catch (System.Exception ex)
            {
                // ex.ToString() shows the exception type and stack trace, not just the message
                // text.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            //can be applied in design mode only    
            if (base.IsEnabled())
            {
                // The "as" casts yield null when an entry is not an IFogElement, and the check
                // below then leaves the command disabled.
                var hystemExtran = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME] as IFogElement;
                var manholes = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME] as IFogElement;

                // Both the inlets element and the manholes element must be feature classes with a
                // loaded feature layer. Only then does the result depend on whether the current
                // project is being edited, so outside an edit session the command stays disabled.
                if (hystemExtran != null
                    && manholes != null
                    && hystemExtran.IsFeatureClass
                    && manholes.IsFeatureClass
                    && hystemExtran.ESRIFeatureLayer != null
                    && manholes.ESRIFeatureLayer != null
                    )
                    return Extension.Editor.IsEditingCurrentProject;
            }
            return false;
        }
    }
    /// <summary>
    /// A Command for clipping the model to the model boundary
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.ClipToModelBoundaryCommand")]
    [Guid("f8f917e5-5641-413b-8224-5efeeb10a454")]
    [ComVisible(true)]
    public sealed class ClipToModelBoundaryCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClipToModelBoundaryCommand"/> class.
        /// </summary>
        public ClipToModelBoundaryCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.ClipToModelBoundary.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_ClipToModelBoundaryCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.CLIP_TO_MODEL_BOUNDARY_COMMAND);
        }

        /// <summary>
        /// Method to be executed when command is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // MyTopologyToolbox does the clipping itself; this command only gates it through
                // IsEnabled and reports failures.
                var manager = new MyTopologyToolbox();
                manager.ClipElementsToModelBoundary();
            }
            catch (System.Exception ex)
            {
                // Unlike most commands here, only ex.Message is shown, without the exception type
                // or stack trace.
                Context.ShowErrorMessage(ex.Message);
            }
        }
        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            //enable only for demand projects
            if (base.IsEnabled() && CurrentProjectType == FOG.Interfaces.ProjectTypes.DEMANDS)
            {
                // The command is enabled only for DEMANDS projects while the current project is
                // being edited. The boundaries element must also be a feature class with a loaded
                // layer.
                if (Extension.Editor.IsEditingCurrentProject)
                {
                    IFogElement hystemExtranBoundary = CurrentProject.Structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME] as IFogElement;

                    // A missing boundaries element falls through to the final false.
                    if (hystemExtranBoundary != null)
                        return hystemExtranBoundary.IsFeatureClass && hystemExtranBoundary.ESRIFeatureLayer != null;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// The tool to create new inlets.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.CreateInletTool")]
    [Guid("f3c36826-0e12-433c-81f5-c6a646d7cde3")]
    [ComVisible(true)]
    public sealed class CreateInletTool:FOGMxTool
    {
        /// <summary>
        /// The symbol of the inlet.
        /// </summary>
        ISymbol m_symbol;
        /// <summary>
        /// The class used to create inlets when needed.
        /// </summary>
	    private InletCreator m_inletCreator;

        /// <summary>
        /// The class that governs functions relating to snapping..
        /// </summary>
        private FogSnappingEnvironment m_snappingEnvironment;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateInletTool"/> class.
        /// </summary>
        public CreateInletTool()
        {
            // A cross cursor marks the tool as active for placing points on the map.
            this.CurrentCursor = Cursors.Cross;
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.CreateInlet.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "FOGHE7_CreateInletTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.NEW_INLETS_TOOL);
        }
        /// <summary>
        /// What to do when the tool is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            // OnMouseMove and OnMouseDown use the symbol, the snapping environment and the creator
            // set here, so they depend on OnClicked having run before any mouse event reaches the
            // tool.
            var inletFocusMap = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME] as IFogElement;
            m_symbol = GraphicalUtils.GetDefaultSymbol(inletFocusMap.ESRIFeatureLayer);
            m_snappingEnvironment = new FogSnappingEnvironment(Context);
            m_inletCreator = new InletCreator();
        }

        public override bool OnDeactivate()
        {
            // After the symbol is dropped, the screen is refreshed so the last preview point drawn
            // by OnMouseMove is not left on the map. The helpers are then released before the base
            // deactivation runs.
            m_symbol = null;
            Context.DefaultMapContext.UpdateScreen();
            m_snappingEnvironment = null;
            m_inletCreator = null;
            return base.OnDeactivate();
        }

        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns></returns>
        protected override bool IsEnabled()
        {
            // Same gate as ClipToModelBoundaryCommand (a DEMANDS project being edited), but it
            // checks the inlets element instead of the boundaries.
            if (base.IsEnabled() && CurrentProjectType == FOG.Interfaces.ProjectTypes.DEMANDS)
            {
                if (Extension.Editor.IsEditingCurrentProject)
                {
                    IFogElement inletElement = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME] as IFogElement;
                    if (inletElement != null)
                        return (inletElement.IsFeatureClass && inletElement.ESRIFeatureLayer != null) ;
                }
            }
            return false;
        }
        
        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            // The mouse position is converted to a map point and snapped. The screen is refreshed
            // before drawing, so only the latest preview point stays visible as the mouse moves.
            var mapPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                m_snappingEnvironment.SnapPoint(mapPoint);
            Context.DefaultMapContext.UpdateScreen();
            Context.DefaultMapContext.DrawGeometry((IGeometry)mapPoint, m_symbol);
        }
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            // The inlet is placed at the same snapped point the preview showed, so the click lands
            // where the user last saw the symbol.
            IPoint mapPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            m_snappingEnvironment.SnapPoint(mapPoint);
            Context.DefaultMapContext.UpdateScreen();
            var inletElement = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME] as IFogElement;

            // The snapped map point is converted to the inlets feature class's spatial reference,
            // so the inlet is created in the data's coordinates rather than the map's.
            var location = GeometryUtils.CopyAndProject<IPoint>(mapPoint, inletElement.ESRIFeatureClass);
            m_inletCreator.Create(location);
            // Only the inlets layer is refreshed, so the new inlet appears without redrawing the
            // whole map.
            Context.DefaultMapContext.Refresh((ILayer)inletElement.ESRIFeatureLayer);
       }
        
    }

    /// <summary>
    ///A Command for exporting the model definition
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.ExportModelDefinitionCommand")]
    [Guid("9da1c39a-d131-40b8-ae72-1f10c6b0aec7")]
    [ComVisible(true)]
    public sealed class ExportModelDefinitionCommand:FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportModelDefinitionCommand"/> class.
        /// </summary>
        public ExportModelDefinitionCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.ExportModelDefinition.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_ExportModelDefinitionCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.EXPORT_MODEL_DEFINITION_COMMAND);
        }
        /// <summary>
        /// Executed when this command is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // This command has no IsEnabled override, so its availability follows the base
                // class alone. ModelDefinitionExportManager does all of the export work.
                var manager = new ModelDefinitionExportManager();
               manager.Export();
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
    /// <summary>
    /// The Command for generating a model
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.GenerateModelCommand")]
    [Guid("00808b60-834a-4783-b74f-0c1e15ca9ba1")]
    [ComVisible(true)]
    public sealed class GenerateModelCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateModelCommand"/> class.
        /// </summary>
        public GenerateModelCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.GenerateModel.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_GenerateModelCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.GENERATE_MODEL_COMMAND);
        }
        protected override void OnClicked()
        {
            try
            {
                // The HystemExtran7 structure comes from the shared Fog2DStructureContext
                // instance. An ApplicationContext built on its Application supplies the parent
                // window for the parameter set manager.
                var hystemExtran7Structure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
                var context = new FOG.Common.ApplicationContext(hystemExtran7Structure.Application);
                // The filter names only the model generator parameter set element; Id is left
                // null, so no single item is chosen in advance.
                hystemExtran7Structure.ParameterSetManager.Show(context.ApplicationWnd, new FogItemEditorFilter { ElementName = Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEMENT_NAME, Id = null });
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A Command for editting the groundclasses
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.GroundClassesCommand")]
    [Guid("b6a40277-58a7-4802-b7b7-3a22561a5d51")]
    [ComVisible(true)]
    public sealed class GroundClassesCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroundClassesCommand"/> class.
        /// </summary>
        public GroundClassesCommand()
        {
            // This bitmap is shared with SegmentClassesCommand.
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.Table.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_GroundClassesCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.GROUND_CLASSES_COMMAND);
        }
        protected override void OnClicked()
        {
            try
            {
                var hystemExtran7Structure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
                var context = new FOG.Common.ApplicationContext(hystemExtran7Structure.Application);
                // Same flow as GenerateModelCommand, but the manager is filtered to the ground
                // classes element.
                hystemExtran7Structure.ParameterSetManager.Show(context.ApplicationWnd, new FogItemEditorFilter { ElementName = Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME, Id = null });
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A class for Importing the model.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.ImportCommand")]
    [Guid("a474f3fc-54cf-46a2-9546-51476218b35a")]
    public sealed class ImportCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportCommand"/> class.
        /// </summary>
        public ImportCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.DataTransferCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_ImportCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.IMPORT_COMMAND);
        }
        /// <summary>
        /// Determines what happens when this command is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // The data transferer is read from the current project on each click rather than
                // stored.
                ICalveNiaDataImporter importer = CurrentProject.DataTransferer;
                // The dialog is only reachable through ICalveNiaDataImporter2. If the project's
                // data transferer does not implement it, the click does nothing and no message is
                // shown.
                var importer2 = importer as ICalveNiaDataImporter2;
                if (importer2 != null)
                {
                    // The resource string is passed to the dialog as the import name.
                    importer2.ShowDataTransferDialog(CalveNia.HE7Flooding2D.Properties.Resources.IMPORTNAME_2D );
                }
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A command for loading a shapefile containing model information.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.LoadShapefileCommand")]
    [Guid("e270954a-93b6-4363-a782-924b8e0c30a9")]
    [ComVisible(true)]
    public sealed class LoadShapefileCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadShapefileCommand"/> class.
        /// </summary>
        public LoadShapefileCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.LoadModelToView.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            

            m_commandName = "Model_LoadShapefilesCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.LOAD_SHAPEFILE_COMMAND);
        }
        /// <summary>
        /// Executed when this command is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // ShapefileLoader handles the whole load; any exception from it reaches the catch
                // below.
                var loader = new ShapefileLoader();
                loader.LoadModelShapefileToGroupLayer();
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }

    /// <summary>
    /// A Command for editing the segment classes.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.SegmentClassesCommand")]
    [Guid("0a33ef37-b6f1-4fe1-8efd-2d273a08991a")]
    [ComVisible(true)]
    public sealed class SegmentClassesCommand : FOGMxCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SegmentClassesCommand"/> class.
        /// </summary>
        public SegmentClassesCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.Table.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_SegmentClassesCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.SEGMENT_CLASSES_COMMAND);
        }
        protected override void OnClicked()
        {
            try
            {
                var hystemExtran7Structure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
                var context = new FOG.Common.ApplicationContext(hystemExtran7Structure.Application);
                // Same flow as GenerateModelCommand and GroundClassesCommand, filtered to the
                // segment class element.
                hystemExtran7Structure.ParameterSetManager.Show(context.ApplicationWnd, new FogItemEditorFilter { ElementName = Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME, Id = null });
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
    #endregion Commands

    #region Toolbars and menues
    /// <summary>
    ///The menu for the Model. 
    /// </summary>
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.ModelMenu")]
    [Guid("76f6b5fb-88d0-49e7-9862-6fe3d8c99017")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class ModelMenu : FogMenu
    {
        /// <summary>
        /// These constants repeat the values in the Guid and ProgId attributes, so a change must be
        /// made in both places.
        /// </summary>
        public const string GUID = "76f6b5fb-88d0-49e7-9862-6fe3d8c99017";
        public const string PROG_ID = "CalveNia.HE7Flooding2D.Toolbar.Model.ModelMenu";

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelMenu"/> class.
        /// </summary>
        public ModelMenu()
        {
            // Items appear in the order they are added. The strings are ProgIDs and include
            // commands from other FOG extensions, such as group editing and topology checking.
            // SelectManholesWithinModelBoundaryCommand is listed here although its class is
            // declared after the menu.
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.ImportCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.ClipToModelBoundaryCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.SegmentClassesCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.GroundClassesCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.SelectManholesWithinModelBoundaryCommand");
            AddItem("FOG.Extension.Network.GroupEditingCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.AssignManholesToInletsCommand");
            AddItem("FOG.Extension.Catchment.StartTopologyCheckingCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.ValidateGeometriesCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.ExportModelDefinitionCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.GenerateModelCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Model.LoadShapefileCommand");
        }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        public override string Caption
        {
            get
            {
                // The caption comes from resources, while the name below is a fixed string.
                return CalveNia.HE7Flooding2D.Properties.Resources.MODEL_MENU;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get
            {
                // A fixed internal name, separate from the localized caption.
                return "Flooding2D_ModelMenu";
            }
        }
    }
    #endregion Toolbars and menues
    /// <summary>
    /// A Command for selecting manholes within a model boundary./
    /// </summary>
    [Guid("a4d5fcdc-05a1-4afe-9577-7b24c378462b")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None), ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.SelectManholesWithinModelBoundaryCommand")]
    public sealed class SelectManholesWithinModelBoundaryCommand : FOGMxCommand
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectManholesWithinModelBoundaryCommand"/> class.
        /// </summary>
        public SelectManholesWithinModelBoundaryCommand()
        {
            this.BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.SelectManholes.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            
            m_commandName = "Model_SelectManholesWithinModelBoundaryCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            this.SetCaptionMessageTooltip(ProjectTypes.DYNAMIC, CalveNia.HE7Flooding2D.Properties.Resources.SELECT_MANHOLES_WITHIN_BOUNDARY_COMMAND);
        }

        /// <summary>
        /// Executed when this command is clicked.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                // MyTopologyToolbox performs the selection. This command has no IsEnabled
                // override, so it does not require an edit session.
                var manager = new MyTopologyToolbox();
                manager.SelectManholesInsideModelBoundary();
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
