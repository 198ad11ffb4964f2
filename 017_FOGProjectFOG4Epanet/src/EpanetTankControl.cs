/*
 * Provides the editing panel for a tank object. The constructor binds each input control to a
 * named attribute through data-control strategies, limits the volume curve list, loads the object,
 * and then adjusts the controls for single or group editing. It follows the editor's start and
 * stop events so that the conversion buttons and links are enabled only while the workspace is in
 * an edit session. It also refills the volume curve list when tabular data changes, and Dispose
 * detaches these handlers. Converting to a manhole or a reservoir acts at once on a single object,
 * but in group editing it only records the target type on the group parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;

using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.FOG4Epanet
{
    internal sealed partial class EpanetTankControl : FogObjectControl
    {
        /// <summary>
        /// Builds only the designer layout; the other constructor chains here so that every control
        /// exists before a strategy references it.
        /// </summary>
        public EpanetTankControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The binding and all strategies are set up before Init(fogObject) is called, and the
        /// group and single editing adjustments come only after Init.
        /// </summary>
        public EpanetTankControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.TANK_ID, FogObjectPropertyType.String, txtTankID));
            // These three attributes use literal field names rather than tank constants, and
            // together with the tank ID they are disabled during group editing.
            AddControlStrategy(new FogDataControlStrategy("ManholeComment", FogObjectPropertyType.String, this.txtManholeComment));
            AddControlStrategy(new FogDataControlStrategy("BottomElevation", FogObjectPropertyType.Double, this.nmBottomElevation));
            AddControlStrategy(new FogDataControlStrategy("ElevationStatus", FogObjectPropertyType.Short, this.cmbElevationStatus));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.DATA_ORIGIN_SOURCE, FogObjectPropertyType.Short, this.cmbDataOriginSource));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.INITIAL_QUALITY, FogObjectPropertyType.Double, this.nmInitialQuality));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.INITIAL_SOURCE_QUALITY, FogObjectPropertyType.Double, this.nmInitialSourceQuality));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.REACTION_COEFF, FogObjectPropertyType.Double, this.nmReactionCoefficient));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.COMMENT, FogObjectPropertyType.String, this.txtComment));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.INITIAL_LEVEL, FogObjectPropertyType.Double, this.nmInitialLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.MIN_LEVEL, FogObjectPropertyType.Double, this.nmMinLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.MAX_LEVEL, FogObjectPropertyType.Double, this.nmMaxLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.DIAMETER, FogObjectPropertyType.Double, this.nmDiameter));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.MIXING_MODEL, FogObjectPropertyType.Short, this.cmbMixingModel));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.MIXING_FRACTION, FogObjectPropertyType.Double, this.nmMixingFraction));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Tanks.MIN_VOLUME, FogObjectPropertyType.Double, this.nmMinVolume));
            // The volume curve holds a Guid and needs a lookup on the tabular data element tied to
            // the edit button, so it is built and configured before being added.
            var strategy = new FogDataControlStrategy(EpanetStructureConstants.Tanks.VOLUME_CURVE, FogObjectPropertyType.Guid, this.cmbVolumeCurve);
            strategy.Lookup = new FogControlLookupSource(StructureConstants.TabularData.ELEMENT_NAME, bttVolumeCurveEdit);
            AddControlStrategy(strategy);
            // This find strategy is keyed on the tank ID field but searches the manhole element,
            // and the find button triggers it.
            AddControlStrategy(new FogFindControlStrategy(EpanetStructureConstants.Tanks.TANK_ID, StructureConstants.Manholes.ELEMENT_NAME, bttManholeIDFind));

            // Restricts the volume curve list to tabular data rows whose type field equals the
            // Volume value, so patterns or other tables cannot be chosen.
            this.cmbVolumeCurve.AddSimpleFilter(objectGroupFactory.Project.Structure[StructureConstants.TabularData.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TabularData.TYPE), (short)EpanetTabularDataType.Volume);

            Init(fogObject);
            SubmitToEditorEvents();
            // Group editing disables the identifier, manhole comment, elevation fields and find
            // button, and removes the result tab entirely.
            if (IsGroupEditing)
            {
                txtTankID.Enabled = false;
                txtManholeComment.Enabled = false;
                nmBottomElevation.Enabled = false;
                cmbElevationStatus.Enabled = false;
                bttManholeIDFind.Enabled = false;
                tbc.TabPages.Remove(tbpResult);
            }
            // The chained assignment gives all four level inputs the same project-wide network
            // level precision.
            nmBottomElevation.Precision = nmInitialLevel.Precision = nmMaxLevel.Precision = nmMinLevel.Precision = objectGroupFactory.Project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;

            // The result panel receives the object, and the result tab is selected only when it is
            // still in the tab control and the simulation has results.
            if(IsSingleItemEditing)
            {
                pnResult.FOGObject = fogObject;
                var project = m_object.Group.GroupFactory.Project;
                EpanetSimulationResults results = ((EpanetSimulation)project.Structure.Simulation).Results;
                var ind = tbc.TabPages.IndexOf(tbpResult);
                // IndexOf returns -1 once the page has been removed from the tab control.
                if (ind > -1 && results != null)
                {
                    //tab page contains in tab control
                    tbc.SelectedIndex = ind;
                }
            }
            // If subscribing fails, the exception is swallowed so the panel still opens; the
            // volume curve list is then not refreshed on later changes.
            try
            {
                ObjectGroupFactory.Project.Structure.TabularData.Editor.OnChangeDatabase += OnTabularDataChanged;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Sets the initial enablement from the current workspace edit state and then tracks later
        /// changes through the editor events; Dispose removes both handlers.
        /// </summary>
        private void SubmitToEditorEvents()
        {
            var extension = ObjectGroupFactory.Project.ConfigurationManager.Extension;
            //determine edit state
            var context = new FOG.Common.ApplicationContext(extension.Application);
            var ws = extension.ProjectRepository.CurrentProject.Structure.Workspace;
            var editState = context.IsWorkspaceInEditState(ws);
            CheckEditStatus(editState);
            //submit to events
            var events = extension.Editor.EditorEvents;
            events.OnStartEditing += (OnStartEditing);
            events.OnStopEditing += (OnStopEditing);
        }

        /// <summary>
        /// Both arguments are ignored, so any tabular data change refills the whole volume curve
        /// list.
        /// </summary>
        private void OnTabularDataChanged(short type, string guid)
        {
            cmbVolumeCurve.FillValues();
        }

        private void OnStartEditing()
        {
            CheckEditStatus(true);
        }

        private void OnStopEditing(bool save)
        {
            CheckEditStatus(false);
        }

        /// <summary>
        /// One flag drives both the button and the link of each conversion, so the two stay in
        /// step.
        /// </summary>
        private void CheckEditStatus(bool edit)
        {
            bttConvertToNode.Enabled = edit;
            lnkConvertToNode.Enabled = edit;
            bttConvertToReservoir.Enabled = edit;
            lnkConvertToReservoir.Enabled = edit;
        }

        /// <summary>
        /// Only the mixing model field is intercepted, and for it base.ApplyValueToControl is never
        /// called. A null value leaves the mixing fraction read-only, and so does every model
        /// except Mixed.
        /// </summary>
        public override void ApplyValueToControl(string sName, object value)
        {
            if (sName == EpanetStructureConstants.Tanks.MIXING_MODEL)
            {
                //override mixing model
                if (CommonUtils.IsNull(value))
                {
                    nmMixingFraction.ReadOnly = true;
                    return;
                }

                // The value is unboxed to short before the enum cast; unboxing fails unless the
                // boxed value is exactly a short.
                var mixingModel = (FOGEpanetTankMixingModel)(short)value;
                if (mixingModel == FOGEpanetTankMixingModel.Mixed)
                {
                    nmMixingFraction.ReadOnly = false;
                    return;
                }
                else
                {
                    nmMixingFraction.ReadOnly = true;
                    return;
                }
            }
            base.ApplyValueToControl(sName, value);
        }

        private void bttConvertToNode_Click(object sender, EventArgs e)
        {
            ConvertToManhole();
        }

        private void lnkConvertToNode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConvertToManhole();
        }

        /// <summary>
        /// A single object is converted to the manhole element immediately. For a group, only
        /// ConvertToPointStructureType = Node is stored, and an info message names the target
        /// layer. Any exception is shown with its full text.
        /// </summary>
        private void ConvertToManhole()
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    ((EpanetTankObject)m_object).ConvertTo(StructureConstants.Manholes.ELEMENT_NAME);
                }
                else
                {
                    // The parameter object is cast to the EPANET group parameter interface, so it
                    // must implement that interface.
                    UpdateGroupParameter(p => ((IEpanetGroupEditedObjectParameters)p).ConvertToPointStructureType = EpanetManholeStructureType.Node);
                    //display info message
                    CommonUtils.ShowInfoMessage(this, String.Format(Properties.Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, this.Structure[StructureConstants.Manholes.ELEMENT_NAME].LayerName));

                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        private void bttConvertToReservoir_Click(object sender, EventArgs e)
        {
            ConvertToReservoir();
        }

        private void lnkConvertToReservoir_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConvertToReservoir();
        }
        /// <summary>
        /// Mirrors ConvertToManhole, but targets the reservoir element, and for a group it stores
        /// the Source type.
        /// </summary>
        private void ConvertToReservoir()
        {
            try
            {
                if (IsSingleItemEditing)
                {
                    ((EpanetTankObject)m_object).ConvertTo(StructureConstants.Reservoirs.ELEMENT_NAME);
                }
                else
                {
                    UpdateGroupParameter(p => ((IEpanetGroupEditedObjectParameters)p).ConvertToPointStructureType = EpanetManholeStructureType.Source);
                    //display info message
                    CommonUtils.ShowInfoMessage(this, String.Format(Properties.Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, this.Structure[StructureConstants.Reservoirs.ELEMENT_NAME].LayerName));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Handlers are detached only when disposing and when components is non-null. Any failure
        /// while detaching, including a null ObjectGroupFactory reaching the editor-events line, is
        /// caught so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                try
                {
                    if (this.ObjectGroupFactory != null)
                    {
                        // The tabular data handler is removed only behind the null check, while
                        // the editor-event removal below relies on the catch.
                        ObjectGroupFactory.Project.Structure.TabularData.Editor.OnChangeDatabase -= OnTabularDataChanged;
                    }
                    var events = this.ObjectGroupFactory.Project.ConfigurationManager.Extension.Editor.EditorEvents;
                    events.OnStartEditing -= (OnStartEditing);
                    events.OnStopEditing -= (OnStopEditing);
                }
                catch (Exception)
                { }
            }
            base.Dispose(disposing);
        }
    }
}
