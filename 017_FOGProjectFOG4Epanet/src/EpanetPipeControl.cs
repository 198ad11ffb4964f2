/*
 * Binds the fields of an Epanet pipe editing control to pipe object properties and manages valve
 * creation and deletion and conversion of the pipe to a pump or control valve. The main
 * constructor registers data, find and select strategies, hands the object to Init, reads the
 * workspace edit state once and subscribes to the editor's start and stop editing events. The
 * Dispose method in the designer part removes those same handlers. Two modes run through every
 * method: single item editing, where m_object is one pipe and valve and result tabs stay, and
 * group editing, where per-pipe identity fields are disabled and conversions are stored as a group
 * parameter instead.
 */
namespace FOG.Project.FOG4Epanet
{
    #region Imports

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.FOG4Epanet.Properties;
    using FOG.Project.Objects;
    using ApplicationContext = FOG.Common.ApplicationContext;

    #endregion


    internal sealed partial class EpanetPipeControl : FogObjectControl
    {

        #region Private members

        // Valve
        private const string VALVE_COMMENT = "ValveComment";
        /// <summary>
        /// Valve property keys are local constants, unlike the pipe keys taken from the structure
        /// constant classes; each is used once as the key of a valve tab strategy.
        /// </summary>
        private const string VALVE_STATUS = "ValveStatus";
        private const string VALVE_DATA_ORIGIN_SOURCE = "ValveDataOriginSource";
        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the designer layout: no strategies and no event subscriptions, so Dispose's
        /// `-=` on handlers never added is a no-op for those events.
        /// </summary>
        public EpanetPipeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so InitializeComponent has created every control before the strategies
        /// below take references to them.
        /// </summary>
        public EpanetPipeControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {

            this.InitializeControlBindingToElement(objectGroupFactory, groupName);

            #region Add Strategies

            // Each data strategy pairs a property key, its value type and the control that shows
            // it, e.g. PIPE_ID as String in txtPipeID.
            this.AddControlStrategy(new FogDataControlStrategy(
                StructureConstants.Pipes.PIPE_ID, 
                FogObjectPropertyType.String, 
                this.txtPipeID));
            this.AddControlStrategy(new FogDataControlStrategy(
                EpanetStructureConstants.Pipes.COMMENT,
               FogObjectPropertyType.String,
               this.txtComment));
            this.AddControlStrategy(new FogDataControlStrategy(
                EpanetStructureConstants.Pipes.DATA_ORIGIN_SOURCE,
                FogObjectPropertyType.Domain,
                this.cmbDataOriginSource));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.INNER_DIAMETER,
               FogObjectPropertyType.Double,
               this.nmInnerDiameter));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.ROUGHNESS_COEFF,
               FogObjectPropertyType.Double,
               this.nmRoughnessCoefficient));
            this.AddControlStrategy(new FogDataControlStrategy(
                StructureConstants.Pipes.FROM_MANHOLE_ID,
                FogObjectPropertyType.String,
                this.txtFromManholeID));
            this.AddControlStrategy(new FogDataControlStrategy(
                StructureConstants.Pipes.TO_MANHOLE_ID,
                FogObjectPropertyType.String,
                this.txtToManholeID));
            // Both manhole elevation controls are ReadOnly in the designer, and AfterInit loads
            // their values again for a single pipe.
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION,
               FogObjectPropertyType.Double,
               this.nmFromManholeElevation));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION,
               FogObjectPropertyType.Double,
               this.nmToManholeElevation));
            // The structure LENGTH goes to the read-only calculated length control, while
            // MANUAL_LENGTH goes to the editable one.
            this.AddControlStrategy(new FogDataControlStrategy(
                StructureConstants.Pipes.LENGTH,
               FogObjectPropertyType.Double,
               this.nmCalculatedLength));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.MANUAL_LENGTH,
               FogObjectPropertyType.Double,
               this.nmManualLength));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.LOSS_COEFF,
               FogObjectPropertyType.Double,
               this.nmLossCoefficient));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.MATERIAL,
               FogObjectPropertyType.String,
               this.txtMaterial));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.NOMINAL_DIAMETER,
               FogObjectPropertyType.Double,
               this.nmNominalDiameter));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.DEMAND_ALLOWED,
               FogObjectPropertyType.Boolean,
               this.chcAllocateDemand));
            // The demand zone is bound as an Object with a lookup on the catchments element name,
            // so the combo's choices are keyed to that element.
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.DEMAND_ZONE,
                FogObjectPropertyType.Object,
               this.cmbDemandZone)
               { Lookup = new FogControlLookupSource(StructureConstants.Catchments.ELEMENT_NAME) });
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK,
               FogObjectPropertyType.Boolean,
               this.chcDemandZoneLock));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.PRESSURE_ZONE,
               FogObjectPropertyType.String,
               this.txtPressureZone));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.PRESSURE_ZONE_LOCK,
               FogObjectPropertyType.Boolean,
               this.chcPressureZoneLock));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.CALIBRATED_DIAMETER,
               FogObjectPropertyType.Double,
               this.nmCalibratedDiameter));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.CALIBRATED_ROUGHNESS_COEFF,
               FogObjectPropertyType.Double,
               this.nmCalibratedRoughnessCoefficient));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.CLIENT_FROM_LEVEL,
               FogObjectPropertyType.Double,
               this.nmFromLevel));
            // Bound as Int to match nmPipeYear, whose DataType is Int with int limits in the
            // designer.
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.YEAR,
               FogObjectPropertyType.Int,
               this.nmPipeYear));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.CLIENT_TO_LEVEL,
               FogObjectPropertyType.Double,
               this.nmToLevel));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.BULK_COEFF,
               FogObjectPropertyType.Double,
               this.nmBulkCoefficient));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetStructureConstants.Pipes.WALL_COEFF,
               FogObjectPropertyType.Double,
               this.nmWallCoefficient));
            // The three valve strategies use the local key constants and feed controls inside
            // pnValve, which CheckEditStatus enables only when the pipe has a valve.
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetPipeControl.VALVE_COMMENT,
               FogObjectPropertyType.String,
               this.txtValveComment));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetPipeControl.VALVE_STATUS,
               FogObjectPropertyType.Domain,
               this.cmbStatus));
            this.AddControlStrategy(new FogDataControlStrategy(
               EpanetPipeControl.VALVE_DATA_ORIGIN_SOURCE,
               FogObjectPropertyType.Domain,
               this.cmbValveDataOriginSource));

            // Find
            this.AddControlStrategy(new FogFindControlStrategy(
                StructureConstants.Pipes.PIPE_ID, 
                StructureConstants.Pipes.ELEMENT_NAME, 
                this.bttPipeIDFind));
            // Find strategies pair a pipe property with the element name of the layer to search,
            // e.g. FROM_MANHOLE_ID searched among manholes.
            this.AddControlStrategy(new FogFindControlStrategy(
                StructureConstants.Pipes.FROM_MANHOLE_ID, 
                StructureConstants.Manholes.ELEMENT_NAME, 
                this.bttFromManholeIDFind));
            this.AddControlStrategy(new FogFindControlStrategy(
                StructureConstants.Pipes.TO_MANHOLE_ID, 
                StructureConstants.Manholes.ELEMENT_NAME, 
                this.bttToManholeIDFind));

            // Select
            this.AddControlStrategy(new FogSelectControlStrategy(
                StructureConstants.Pipes.FROM_MANHOLE_ID, 
                StructureConstants.Manholes.ELEMENT_NAME, 
                this.chcFromManholeIDSelect));
            // Select strategies tie the manhole checkboxes to the same manhole ID properties and
            // manhole element as the find buttons.
            this.AddControlStrategy(new FogSelectControlStrategy(
                StructureConstants.Pipes.TO_MANHOLE_ID, 
                StructureConstants.Manholes.ELEMENT_NAME, 
                this.chcToManholeIDSelect));

            #endregion

            // Called only after every strategy has been added, so all of them are registered when
            // the object is passed in.
            this.Init(fogObject);

            #region Other initializations
            // The initial button state comes from whether the current project workspace is already
            // in edit state, because no editor event may fire while the control is open.
            var extension = ObjectGroupFactory.Project.ConfigurationManager.Extension;
            var context = new ApplicationContext(extension.Application);
            CheckEditStatus(context.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));

            // These subscriptions are removed in Dispose; adding or renaming a handler here needs
            // the matching change there.
            var editorEvents = extension.Editor.EditorEvents;
            editorEvents.OnStartEditing += OnStartEditing;
            editorEvents.OnStopEditing += OnStopEditing;

            // Group Editing preset
            if (IsGroupEditing)
            {
                // In group editing the per-pipe identity and topology fields (IDs, elevations,
                // levels, find and select) are disabled, since one value cannot apply to every
                // pipe.
                this.txtPipeID.Enabled = false;
                this.txtFromManholeID.Enabled = false;
                this.txtToManholeID.Enabled = false;

                this.nmFromManholeElevation.Enabled = false;
                this.nmToManholeElevation.Enabled = false;
                this.nmFromLevel.Enabled = false;
                this.nmToLevel.Enabled = false;

                this.bttPipeIDFind.Enabled = false;
                this.bttFromManholeIDFind.Enabled = false;
                this.bttToManholeIDFind.Enabled = false;

                this.chcFromManholeIDSelect.Enabled = false;
                this.chcToManholeIDSelect.Enabled = false;

                // With these tabs removed, IndexOf on tbpResult returns -1, which the check below
                // relies on.
                this.tbc.TabPages.Remove(this.tbpValve);
                this.tbc.TabPages.Remove(this.tbpResult);
            }

            // Chained assignment gives the manual length and both level controls the same
            // precision taken from the NetworkLevelPrecision project setting.
            this.nmManualLength.Precision = this.nmToLevel.Precision = this.nmFromLevel.Precision = objectGroupFactory.Project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            if (IsSingleItemEditing)
            {
                this.pnResult.FOGObject = fogObject;
                var proj = m_object.Group.GroupFactory.Project;
                int index = this.tbc.TabPages.IndexOf(this.tbpResult);
                // The result tab is selected only when it is still present and the simulation,
                // cast to EpanetSimulation, has results; otherwise the first tab stays selected.
                if (index > -1 && ((EpanetSimulation)proj.Structure.Simulation).Results != null)
                {
                    this.tbc.SelectedIndex = index;
                }
            }
            #endregion
        }

        #endregion


        #region FALSE INITIALIZE 

        /// <summary>
        /// Runs the base step, then for a single pipe reads both manhole elevations straight from
        /// the object into their read-only controls.
        /// </summary>
        public override void AfterInit()
        {
            try
            {
                // Any exception from the base step or from GetValue is caught and ignored below,
                // so the control still opens with whatever values the bindings set.
                base.AfterInit();
                if (IsSingleItemEditing)
                {
                    this.nmFromManholeElevation.Value = m_object.GetValue(EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION);
                    this.nmToManholeElevation.Value = m_object.GetValue(EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion



        #region Editor events

        // Toggle edit controls
        private void OnStartEditing()
        {
            CheckEditStatus(true);
        }

        private void OnStopEditing(bool save)
        {
            // Stopping always disables the edit actions, whether or not the session was saved.
            CheckEditStatus(false);
        }

        /// <summary>
        /// Re-queries the workspace edit state; the valve handlers call this so buttons reflect the
        /// new valve count after a create or delete.
        /// </summary>
        private void CheckEditStatus()
        {
            try
            {
                var extension = this.m_object.Group.GroupFactory.Project.ConfigurationManager.Extension;

                var context = new ApplicationContext(extension.Application);
                CheckEditStatus(context.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));


            }
            catch (Exception e)
            {
                // Shows the full exception text, including its stack trace, in an error box
                // instead of rethrowing.
                CommonUtils.ShowErrorMessage(this, e.ToString());
            }
        }

        private void CheckEditStatus(bool edit)
        {
            try
            {
                // True only for a single pipe with at least one associated valve; in group editing
                // it is always false.
                bool enableValve = this.IsSingleItemEditing &&
                                   EpanetPipeObject.GetAssociatedValves(this.m_object).Count > 0;

                // Conversion controls follow the edit state alone, in both single and group
                // editing.
                this.bttConvertToPump.Enabled = edit;
                this.lnkConvertToPump.Enabled = edit;
                this.bttConvertToControlValve.Enabled = edit;
                this.lnkConvertToControlValve.Enabled = edit;

                // The valve panel follows valve existence, not edit state. Example, single pipe
                // while editing: 0 valves gives panel off, create on, delete off; 1 valve gives
                // panel on, create off, delete on.
                this.pnValve.Enabled = enableValve;
                this.bttValveCreate.Enabled = this.IsSingleItemEditing && edit && !enableValve;
                this.bttValveDelete.Enabled = this.IsSingleItemEditing && edit && enableValve;
            }
            catch (Exception e)
            {
                CommonUtils.ShowErrorMessage(this, e.ToString());
            }
        }

        #endregion


        #region Valve events

        // ---------------
        // Create valve
        // ---------------
        private void bttValveCreate_Click(object sender, EventArgs e)
        {
            try
            {

                // The panel is enabled before CreateValve; the CheckEditStatus call below then
                // sets it again from the valves actually found.
                this.pnValve.Enabled = true;

                var pipe = (EpanetPipeObject)m_object;
                // If CreateValve throws, the catch shows the error and CheckEditStatus is skipped,
                // leaving the panel enabled.
                pipe.CreateValve();

                this.CheckEditStatus();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        // ---------------
        // Delete valve
        // ---------------
        private void bttValveDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes every associated valve, each through its own group, so a pipe with
                // several valves loses all of them.
                var valves = EpanetPipeObject.GetAssociatedValves(m_object);
                foreach (var valve in valves)
                {
                    valve.Group.DeleteObject(valve);
                }

                this.CheckEditStatus();
            }
            catch (Exception es)
            {
                CommonUtils.ShowErrorMessage(this, es.ToString());
            }
        }

        // Convert to Pump
        private void bttConvertToPump_Click(object sender, EventArgs e)
        {
            this.ConvertToPump();
        }

        private void lnkConvertToPump_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ConvertToPump();
        }

        /// <summary>
        /// Shared by the button and the link. A single pipe is converted at once; in group editing
        /// the target type is stored in the group parameters and an info message names the pump
        /// layer.
        /// </summary>
        private void ConvertToPump()
        {
            try
            {
                if (this.IsSingleItemEditing)
                {
                    ((EpanetPipeObject)this.m_object).ConvertTo(StructureConstants.Pumps.ELEMENT_NAME);
                }
                else
                {
                    // The parameter object is cast to IEpanetGroupEditedObjectParameters, so
                    // UpdateGroupParameter must pass that type.
                    this.UpdateGroupParameter(p => ((IEpanetGroupEditedObjectParameters)p).ConvertToLinearStructureType = EpanetPipeStructureType.Pump);
                    // The layer name comes from indexing the structure, as
                    // IFogDbContext<IFogElement>, with the pump element name and casting the
                    // result to IFogDataLayerSet.
                    CommonUtils.ShowInfoMessage(this,
                        string.Format(Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, ((IFogDataLayerSet)((IFogDbContext<IFogElement>)this.Structure)[StructureConstants.Pumps.ELEMENT_NAME]).LayerName));
                }
            }
            catch (Exception es)
            {
                CommonUtils.ShowErrorMessage(this, es.ToString());
            }
        }

        // Convert to Control Valve
        private void bttConvertToControlValve_Click(object sender, EventArgs e)
        {
            this.ConvertToControlValve();
        }

        private void lnkConvertToControlValve_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ConvertToControlValve();
        }

        /// <summary>
        /// Same flow as ConvertToPump, with the control valve element name and
        /// EpanetPipeStructureType.ControlValve as the stored target.
        /// </summary>
        private void ConvertToControlValve()
        {
            try
            {
                if (this.IsSingleItemEditing)
                {

                    ((EpanetPipeObject)this.m_object).ConvertTo(EpanetStructureConstants.ControlValves.ELEMENT_NAME);
                }
                else
                {
                    this.UpdateGroupParameter(p => ((IEpanetGroupEditedObjectParameters)p).ConvertToLinearStructureType = EpanetPipeStructureType.ControlValve);
                    // Uses the same warning template as the pump case, filled with the control
                    // valve layer name.
                    CommonUtils.ShowInfoMessage(this, string.Format(Resources.ITEMS_CONVERTION_WARNING_TEMPLATE,
                        ((IFogDataLayerSet)((IFogDbContext<IFogElement>)this.Structure)[EpanetStructureConstants.ControlValves.ELEMENT_NAME]).LayerName));
                }
            }
            catch (Exception es)
            {
                CommonUtils.ShowErrorMessage(this, es.ToString());
            }
        }

        #endregion
    }
}
