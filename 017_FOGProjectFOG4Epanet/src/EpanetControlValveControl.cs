/*
 * Shows and edits one control valve, or a group of them, by binding each data field to a widget
 * through control strategies that are registered before Init loads the object. The valve type
 * picks which one of six stacked parameter widgets is shown. Four conversion controls turn the
 * valve into a pipe or a pump. They are enabled only while the project workspace is in an edit
 * session, tracked through editor events that the constructor subscribes and Dispose removes.
 * Group editing disables the fields that belong to a single link and drops the valve and result
 * tabs. Single-item editing binds the result panel.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects;
using StructureConstants = FOG.Interfaces.StructureConstants;
using PipeConstants = FOG.Interfaces.StructureConstants.Pipes;
using EpanetConstants = FOG.Project.FOG4Epanet.EpanetStructureConstants;
using EpanetControlValveConstants = FOG.Project.FOG4Epanet.EpanetStructureConstants.ControlValves;

#endregion


namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Represents a control for editing the data of a control valve.
    /// </summary>
    internal sealed class EpanetControlValveControl : FogObjectControl
    {
        #region Constructors
        /// <summary>
        /// Creates a new instance of EpanetControlValveControl.
        /// </summary>
        public EpanetControlValveControl()
        {
            // Builds every child control; the parameterized constructor chains here through
            // this(), so all widgets exist before the strategies below reference them.
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new instance of EpanetControlValveControl.
        /// </summary>
        /// <param name="fogObject">The edited object.</param>
        /// <param name="groupName">The name of the edited group.</param>
        /// <param name="objectGroupFactory">The object group factory.</param>
        public EpanetControlValveControl(IFogObject fogObject, string groupName,
                                         IFogObjectGroupFactory objectGroupFactory)
            : this()
        {
            // Runs before any strategy is registered and before Init, which is called further down
            // once all strategies are in place.
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            #region ControlStrategies
            // Each data strategy pairs a field name, the property type used to convert the value,
            // and the widget that shows it; the data origin source, valve type and fixed status
            // combos are bound as domain values.
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.ControlValves.CONTROL_VALVE_ID,
                FogObjectPropertyType.String,
                txtControlValveID));
            AddControlStrategy(new FogDataControlStrategy("PipeComment",
                FogObjectPropertyType.String, txtPipeComment));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.ControlValves.DATA_ORIGIN_SOURCE,
                FogObjectPropertyType.Domain, cmbDataOriginSource));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.INNER_DIAMETER,
                FogObjectPropertyType.Double, nmInnerDiameter));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pipes.FROM_MANHOLE_ID,
                FogObjectPropertyType.String, txtFromManholeID));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pipes.TO_MANHOLE_ID,
                FogObjectPropertyType.String, txtToManholeID));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.FROM_MANHOLE_ELEVATION,
                FogObjectPropertyType.Double, nmFromManholeElevation));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.TO_MANHOLE_ELEVATION,
                FogObjectPropertyType.Double, nmToManholeElevation));
            AddControlStrategy(new FogDataControlStrategy(StructureConstants.Pipes.LENGTH,
                FogObjectPropertyType.Double, nmLength));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.MANUAL_LENGTH,
                FogObjectPropertyType.Double, nmManualLength));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.LOSS_COEFF,
                FogObjectPropertyType.Double, nmLossCoefficient));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.MATERIAL,
                FogObjectPropertyType.String, txtMaterial));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.NOMINAL_DIAMETER,
                FogObjectPropertyType.Double, nmNominalDiameter));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.DEMAND_ZONE_LOCK,
                FogObjectPropertyType.Boolean, chcDemandZoneLock));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.PRESSURE_ZONE_LOCK,
                FogObjectPropertyType.Boolean, chcPressureZoneLock));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.CLIENT_FROM_LEVEL,
                FogObjectPropertyType.Double, nmFromLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.CLIENT_TO_LEVEL,
                FogObjectPropertyType.Double, nmToLevel));
            AddControlStrategy(new FogDataControlStrategy(EpanetConstants.Pipes.YEAR,
                FogObjectPropertyType.Integer, nmPipeYear));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.VALVE_TYPE,
                FogObjectPropertyType.Domain, cmbValveType));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.COMMENT,
                FogObjectPropertyType.String, txtComment));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.PRV_PRESSURE,
                FogObjectPropertyType.Double, nmPRVPressure));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.PSV_PRESSURE,
                FogObjectPropertyType.Double, nmPSVPressure));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.PBV_PRESSURE,
                FogObjectPropertyType.Double, nmPBVPressure));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.FCV_FLOW,
                FogObjectPropertyType.Double, nmFCVFlow));
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.TCV_LOSS_COEFF,
                FogObjectPropertyType.Double, nmTCVLossCoefficient));
            // The head loss curve is bound as a Table value; its Lookup ties the tabular data
            // element to the edit button beside the combo.
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.GPV_HEAD_LOSS_CURVE_ID,
                FogObjectPropertyType.Table, cmbHeadLossCurve)
            {
                Lookup =
                new FogControlLookupSource(StructureConstants.TabularData.ELEMENT_NAME, bttHeadLossCurveEdit)
            });
            AddControlStrategy(new FogDataControlStrategy(EpanetControlValveConstants.FIXED_STATUS,
                FogObjectPropertyType.Domain, cmbFixedStatus));
            // Find strategies pair a field with the element it is looked up in and the button that
            // starts the search; the valve ID is searched among pipes, the manhole IDs among
            // manholes.
            AddControlStrategy(new FogFindControlStrategy(EpanetControlValveConstants.CONTROL_VALVE_ID,
                                                          PipeConstants.ELEMENT_NAME, bttPipeIDFind));
            AddControlStrategy(new FogFindControlStrategy(PipeConstants.FROM_MANHOLE_ID,
                                                          StructureConstants.Manholes.ELEMENT_NAME, bttFromManholeIDFind));
            AddControlStrategy(new FogFindControlStrategy(PipeConstants.TO_MANHOLE_ID,
                                                          StructureConstants.Manholes.ELEMENT_NAME, bttToManholeIDFind));
            // Select strategies bind the manhole ID fields to the manhole element through a check
            // box, one for each end of the link.
            AddControlStrategy(new FogSelectControlStrategy(
                PipeConstants.FROM_MANHOLE_ID,
                StructureConstants.Manholes.ELEMENT_NAME,
                chcFromManholeIDSelect));
            AddControlStrategy(new FogSelectControlStrategy(
                PipeConstants.TO_MANHOLE_ID,
                StructureConstants.Manholes.ELEMENT_NAME,
                chcToManholeIDSelect));
            #endregion

            // Restricts the curve combo to tabular data rows whose TYPE field holds the
            // head-loss-curve value; the field index comes from FindESRIIndex on the tabular data
            // element.
            cmbHeadLossCurve.AddSimpleFilter(Structure[StructureConstants.TabularData.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TabularData.TYPE),
                (short)EpanetTabularDataType.HeadLossCruve);
            Init(fogObject);

            // The initial state of the conversion controls comes from whether the current
            // project's workspace is in edit state now; the two editor event handlers keep it
            // current afterwards and are removed in Dispose.
            var extension = ObjectGroupFactory.Project.ConfigurationManager.Extension;
            var application = new ApplicationContext(extension.Application);
            CheckEditStatus(application.IsWorkspaceInEditState(
                extension.ProjectRepository.CurrentProject.Structure.Workspace));
            extension.Editor.EditorEvents.OnStartEditing += OnStartEditing;
            extension.Editor.EditorEvents.OnStopEditing += OnStopEditing;

            // With several objects edited at once, the identity, geometry and length fields of a
            // single link make no sense to set in common. They are disabled, so only fields such
            // as the data origin source and pipe year stay editable on the link tab.
            if (IsGroupEditing)
            {
                txtControlValveID.Enabled = false;
                bttPipeIDFind.Enabled = false;
                txtPipeComment.Enabled = false;
                nmInnerDiameter.Enabled = false;
                txtFromManholeID.Enabled = false;
                txtToManholeID.Enabled = false;
                nmFromManholeElevation.Enabled = false;
                nmToManholeElevation.Enabled = false;
                nmLength.Enabled = false;
                nmManualLength.Enabled = false;
                nmLossCoefficient.Enabled = false;

                txtMaterial.Enabled = false;
                nmNominalDiameter.Enabled = false;

                chcDemandZoneLock.Enabled = false;
                chcPressureZoneLock.Enabled = false;
                nmFromLevel.Enabled = false;
                nmToLevel.Enabled = false;

                bttFromManholeIDFind.Enabled = false;
                bttToManholeIDFind.Enabled = false;
                chcFromManholeIDSelect.Enabled = false;
                chcToManholeIDSelect.Enabled = false;
                // Removing tbpResult here makes the IndexOf lookup in the single-item block return
                // -1, and removing tbpValve hides the valve type and its parameters.
                tbc.TabPages.Remove(tbpValve);
                tbc.TabPages.Remove(tbpResult);
            }

            // The handler is attached after Init, so selection changes raised while Init loads the
            // values do not reach it. It is called once here to apply the loaded valve type.
            cmbValveType.SelectedIndexChanged += cmbValveType_SelectedIndexChanged;
            cmbValveType_SelectedIndexChanged(cmbValveType, EventArgs.Empty);

            // The six per-type parameter widgets share nmPRVPressure's position; this works
            // because cmbValveType_SelectedIndexChanged shows at most one of them at a time.
            nmFCVFlow.Location = nmPRVPressure.Location;
            nmPBVPressure.Location = nmPRVPressure.Location;
            nmPSVPressure.Location = nmPRVPressure.Location;
            nmTCVLossCoefficient.Location = nmPRVPressure.Location;
            cmbHeadLossCurve.Location = nmPRVPressure.Location;
            // Puts the edit button 10 pixels right of the curve combo and 3 pixels higher; with
            // nmPRVPressure at (100, 50) and a combo 120 wide, the button lands at (230, 47).
            bttHeadLossCurveEdit.Location = new System.Drawing.Point(nmPRVPressure.Location.X + cmbHeadLossCurve.Width + 10, nmPRVPressure.Location.Y - 3);

            // Both level widgets take the same precision from the project's network level setting.
            nmFromLevel.Precision = nmToLevel.Precision = objectGroupFactory.Project.
                ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;

            // For a single object the result panel is bound to it, and the result tab is opened at
            // start only when the simulation already holds results.
            if (IsSingleItemEditing)
            {
                pnResult.FOGObject = fogObject;
                var project = m_object.Group.GroupFactory.Project;
                // The simulation is cast to EpanetSimulation to reach its Results; when Results is
                // null the first tab stays selected.
                var results = ((EpanetSimulation)project.Structure.Simulation).Results;
                var tpIndex = tbc.TabPages.IndexOf(tbpResult);
                if (tpIndex > -1 && results != null)
                    tbc.SelectedIndex = tpIndex;
            }

            // Refreshes the curve list when tabular data changes; if reaching the editor throws,
            // the exception is swallowed and the control works without that refresh.
            try
            {
                ObjectGroupFactory.Project.Structure.TabularData.Editor.OnChangeDatabase += Editor_OnChangeDatabase;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Static delegates handed to UpdateGroupParameter; each casts the group parameters to
        /// IEpanetGroupEditedObjectParameters and records the linear structure type the group is to
        /// become, which throws if the parameters are of another type.
        /// </summary>
        private static readonly Action<IFogGroupEditedObjectParameters> convertToPipe = (p) => { ((IEpanetGroupEditedObjectParameters)p).ConvertToLinearStructureType = EpanetPipeStructureType.Pipe; };

        private static readonly Action<IFogGroupEditedObjectParameters> convertToPump = (p) => { ((IEpanetGroupEditedObjectParameters)p).ConvertToLinearStructureType = EpanetPipeStructureType.Pump; };

        ///<summary>
        /// Converts To Pipe
        /// </summary>
        private void bttConvertToPipe_Click(object sender, EventArgs e)
        {
            ConvertToPipe();
        }

        /// <summary>
        /// The link label and the button run the same conversion.
        /// </summary>
        private void lnkConvertToPipe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConvertToPipe();
        }

        /// <summary>
        /// Converts to Pipe.
        /// </summary>
        private void ConvertToPipe()
        {
            // A single object converts itself at once to the pipes element. For a group only the
            // target type is recorded, and an info message names the pipe layer. Any exception is
            // shown to the user with its full text.
            try
            {
                if (IsSingleItemEditing)
                    ((EpanetControlValveObject)m_object).ConvertTo(StructureConstants.Pipes.ELEMENT_NAME);
                else
                {
                    UpdateGroupParameter(convertToPipe);
                    CommonUtils.ShowInfoMessage(this, string.Format(Properties.Resources.ITEMS_CONVERTION_WARNING_TEMPLATE,
                        Structure[StructureConstants.Pipes.ELEMENT_NAME].LayerName));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Converts to Pump.
        /// </summary>
        private void bttConvertToPump_Click(object sender, EventArgs e)
        {
            ConvertToPump();
        }

        private void lnkConvertToPump_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ConvertToPump();
        }

        /// <summary>
        /// Mirrors ConvertToPipe with the pumps element and the convertToPump delegate.
        /// </summary>
        private void ConvertToPump()
        {
            try
            {
                if (IsSingleItemEditing)
                    ((EpanetControlValveObject)m_object).ConvertTo(StructureConstants.Pumps.ELEMENT_NAME);
                else
                {
                    UpdateGroupParameter(convertToPump);
                    CommonUtils.ShowInfoMessage(this, string.Format(Properties.Resources.ITEMS_CONVERTION_WARNING_TEMPLATE,
                        Structure[StructureConstants.Pumps.ELEMENT_NAME].LayerName));
                }
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Unsubscribes from the tabular data editor and the edit-session events so the extension
        /// no longer calls into a disposed control; components is created in InitializeComponent,
        /// so the block runs whenever disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();

                try
                {
                    // The null check covers only the tabular data line; the two event removals
                    // below read ObjectGroupFactory again, and any exception from any of the three
                    // lines ends in the empty catch. base.Dispose still runs.
                    if (ObjectGroupFactory != null)
                    {
                        ObjectGroupFactory.Project.Structure.TabularData.Editor.OnChangeDatabase -= Editor_OnChangeDatabase;
                    }

                    ObjectGroupFactory.Project.ConfigurationManager.Extension.Editor.EditorEvents.OnStartEditing -=
                        OnStartEditing;
                    ObjectGroupFactory.Project.ConfigurationManager.Extension.Editor.EditorEvents.OnStopEditing -=
                        OnStopEditing;
                }
                catch (Exception)
                {
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region SelectedIndex changed
        /// <summary>
        /// Reloads the curve combo on every database change, whatever the type and id passed in.
        /// </summary>
        private void Editor_OnChangeDatabase(short type, string id)
        {
            cmbHeadLossCurve.FillValues();
        }

        /// <summary>
        /// Rebuilds the type-to-widget map on each call, then hides and disables all six widgets
        /// and the edit button before showing the one for the selected type. Selecting TCV shows
        /// only nmTCVLossCoefficient, while GPV shows cmbHeadLossCurve together with
        /// bttHeadLossCurveEdit. A null selection, or a type that has no entry in the map, leaves
        /// all of them hidden.
        /// </summary>
        private void cmbValveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var valveType2Control = new Dictionary<EpanetControlValveType, System.Windows.Forms.Control>()
            {
                {EpanetControlValveType.FCV,  nmFCVFlow}, 
                {EpanetControlValveType.PBV,  nmPBVPressure},
                {EpanetControlValveType.PRV,  nmPRVPressure},
                {EpanetControlValveType.PSV,  nmPSVPressure},
                {EpanetControlValveType.TCV,  nmTCVLossCoefficient},
                {EpanetControlValveType.GPV,  cmbHeadLossCurve}
            };

            foreach (var c in valveType2Control.Values)
            {
                c.Enabled = false;
                c.Visible = false;
            }
            bttHeadLossCurveEdit.Enabled = false;
            bttHeadLossCurveEdit.Visible = false;

            if (cmbValveType.SelectedDomainValue != null)
            {
                // The selected domain value is converted to the enum, with
                // default(EpanetControlValveType) passed as the fallback argument.
                var type = FogValuesConverter.ToEnum(cmbValveType.SelectedDomainValue, default(EpanetControlValveType));
                System.Windows.Forms.Control control;
                if (valveType2Control.TryGetValue(type, out control))
                {
                    control.Enabled = control.Visible = true;
                    if (type == EpanetControlValveType.GPV)
                        bttHeadLossCurveEdit.Enabled = bttHeadLossCurveEdit.Visible = true;
                }
            }
        }
        #endregion

        #region Edit Status

        private void OnStartEditing()
        {
            CheckEditStatus(true);
        }

        /// <summary>
        /// The save flag is ignored; the conversion controls are disabled whether the session was
        /// saved or discarded.
        /// </summary>
        private void OnStopEditing(bool save)
        {
            CheckEditStatus(false);
        }

        /// <summary>
        /// Checks the edit status.
        /// </summary>
        /// <param name="edit">if set to <c>true</c> [edit].</param>
        private void CheckEditStatus(bool edit)
        {
            try
            {
                bttConvertToPipe.Enabled = edit;
                lnkConvertToPipe.Enabled = edit;
                bttConvertToPump.Enabled = edit;
                lnkConvertToPump.Enabled = edit;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: creates the widgets, applies localized resources and wires only the
        /// four conversion click handlers. The valve type handler is attached in the constructor
        /// instead. Layout is suspended while children are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EpanetControlValveControl));
            this.lnkConvertToPump = new System.Windows.Forms.LinkLabel();
            this.lnkConvertToPipe = new System.Windows.Forms.LinkLabel();
            this.bttConvertToPipe = new System.Windows.Forms.Button();
            this.bttConvertToPump = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.bttCategoryEdit = new System.Windows.Forms.Button();
            this.nmInnerDiameter = new FOG.Common.FogNumericControl(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbCategory = new FOG.Common.FOGDomainControl(this.components);
            this.label23 = new System.Windows.Forms.Label();
            this.cmbDataOriginSource = new FOG.Common.FOGDomainControl(this.components);
            this.txtPipeComment = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.bttPipeIDFind = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.txtControlValveID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbc = new System.Windows.Forms.TabControl();
            this.tbpLink = new System.Windows.Forms.TabPage();
            this.grpPipeIntoManhole = new System.Windows.Forms.GroupBox();
            this.nmFromLevel = new FOG.Common.FogNumericControl(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.nmToLevel = new FOG.Common.FogNumericControl(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.grpZoneData = new System.Windows.Forms.GroupBox();
            this.cmbDemandZone = new FOG.Common.FOGDomainControl(this.components);
            this.chcPressureZoneLock = new System.Windows.Forms.CheckBox();
            this.chcDemandZoneLock = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbPressureZone = new FOG.Common.FOGDomainControl(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.grpPipeData = new System.Windows.Forms.GroupBox();
            this.nmPipeYear = new FOG.Common.FogNumericControl(this.components);
            this.label33 = new System.Windows.Forms.Label();
            this.chcAllocateDemand = new System.Windows.Forms.CheckBox();
            this.nmNominalDiameter = new FOG.Common.FogNumericControl(this.components);
            this.label26 = new System.Windows.Forms.Label();
            this.txtMaterial = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.nmToManholeElevation = new FOG.Common.FogNumericControl(this.components);
            this.label22 = new System.Windows.Forms.Label();
            this.nmFromManholeElevation = new FOG.Common.FogNumericControl(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.chcLengthUse = new System.Windows.Forms.CheckBox();
            this.nmLossCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.label21 = new System.Windows.Forms.Label();
            this.nmLength = new FOG.Common.FogNumericControl(this.components);
            this.label20 = new System.Windows.Forms.Label();
            this.nmManualLength = new FOG.Common.FogNumericControl(this.components);
            this.label19 = new System.Windows.Forms.Label();
            this.chcToManholeIDSelect = new System.Windows.Forms.CheckBox();
            this.txtFromManholeID = new System.Windows.Forms.TextBox();
            this.chcFromManholeIDSelect = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bttToManholeIDFind = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.bttFromManholeIDFind = new System.Windows.Forms.Button();
            this.txtToManholeID = new System.Windows.Forms.TextBox();
            this.tbpValve = new System.Windows.Forms.TabPage();
            this.bttHeadLossCurveEdit = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.cmbHeadLossCurve = new FOG.Common.FOGTableFieldControl(this.components);
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbFixedStatus = new FOG.Common.FOGDomainControl(this.components);
            this.nmTCVLossCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.nmFCVFlow = new FOG.Common.FogNumericControl(this.components);
            this.nmPBVPressure = new FOG.Common.FogNumericControl(this.components);
            this.nmPSVPressure = new FOG.Common.FogNumericControl(this.components);
            this.nmPRVPressure = new FOG.Common.FogNumericControl(this.components);
            this.label16 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbValveType = new FOG.Common.FOGDomainControl(this.components);
            this.tbpResult = new System.Windows.Forms.TabPage();
            this.pnResult = new FOGEpanetObjectResultControl();
            this.tbc.SuspendLayout();
            this.tbpLink.SuspendLayout();
            this.grpPipeIntoManhole.SuspendLayout();
            this.grpZoneData.SuspendLayout();
            this.grpPipeData.SuspendLayout();
            this.tbpValve.SuspendLayout();
            this.tbpResult.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.lnkConvertToPump, "lnkConvertToPump");
            this.lnkConvertToPump.Name = "lnkConvertToPump";
            this.lnkConvertToPump.TabStop = true;
            this.lnkConvertToPump.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToPump_LinkClicked);

            resources.ApplyResources(this.lnkConvertToPipe, "lnkConvertToPipe");
            this.lnkConvertToPipe.Name = "lnkConvertToPipe";
            this.lnkConvertToPipe.TabStop = true;
            this.lnkConvertToPipe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkConvertToPipe_LinkClicked);

            resources.ApplyResources(this.bttConvertToPipe, "bttConvertToPipe");
            this.bttConvertToPipe.Name = "bttConvertToPipe";
            this.bttConvertToPipe.UseVisualStyleBackColor = true;
            this.bttConvertToPipe.Click += new System.EventHandler(this.bttConvertToPipe_Click);

            resources.ApplyResources(this.bttConvertToPump, "bttConvertToPump");
            this.bttConvertToPump.Name = "bttConvertToPump";
            this.bttConvertToPump.UseVisualStyleBackColor = true;
            this.bttConvertToPump.Click += new System.EventHandler(this.bttConvertToPump_Click);

            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";

            resources.ApplyResources(this.bttCategoryEdit, "bttCategoryEdit");
            this.bttCategoryEdit.Name = "bttCategoryEdit";
            this.bttCategoryEdit.UseVisualStyleBackColor = true;

            this.nmInnerDiameter.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmInnerDiameter.Editable = true;
            resources.ApplyResources(this.nmInnerDiameter, "nmInnerDiameter");
            this.nmInnerDiameter.Max = double.MaxValue;
            this.nmInnerDiameter.Min = double.MinValue;
            this.nmInnerDiameter.Name = "nmInnerDiameter";
            this.nmInnerDiameter.Value = null;

            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";

            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";

            this.cmbCategory.CanNullValue = false;
            this.cmbCategory.Domain = null;
            this.cmbCategory.DomainNamesFilter = null;
            this.cmbCategory.DomainValuesFilter = null;
            this.cmbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbCategory, "cmbCategory");
            this.cmbCategory.FormattingEnabled = true;
            this.cmbCategory.MaxViewNames = 8;
            this.cmbCategory.Name = "cmbCategory";
            this.cmbCategory.SelectedDomainIndex = -1;
            this.cmbCategory.SelectedDomainName = null;
            this.cmbCategory.SelectedDomainValue = null;

            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";

            this.cmbDataOriginSource.CanNullValue = false;
            this.cmbDataOriginSource.Domain = null;
            this.cmbDataOriginSource.DomainNamesFilter = null;
            this.cmbDataOriginSource.DomainValuesFilter = null;
            this.cmbDataOriginSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataOriginSource.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDataOriginSource, "cmbDataOriginSource");
            this.cmbDataOriginSource.MaxViewNames = 8;
            this.cmbDataOriginSource.Name = "cmbDataOriginSource";
            this.cmbDataOriginSource.SelectedDomainIndex = -1;
            this.cmbDataOriginSource.SelectedDomainName = null;
            this.cmbDataOriginSource.SelectedDomainValue = null;

            resources.ApplyResources(this.txtPipeComment, "txtPipeComment");
            this.txtPipeComment.Name = "txtPipeComment";

            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";

            resources.ApplyResources(this.bttPipeIDFind, "bttPipeIDFind");
            this.bttPipeIDFind.ImageList = this.imageList1;
            this.bttPipeIDFind.Name = "bttPipeIDFind";
            this.bttPipeIDFind.UseVisualStyleBackColor = true;

            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");

            resources.ApplyResources(this.txtControlValveID, "txtControlValveID");
            this.txtControlValveID.Name = "txtControlValveID";

            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            this.tbc.Controls.Add(this.tbpLink);
            this.tbc.Controls.Add(this.tbpValve);
            this.tbc.Controls.Add(this.tbpResult);
            resources.ApplyResources(this.tbc, "tbc");
            this.tbc.Name = "tbc";
            this.tbc.SelectedIndex = 0;

            this.tbpLink.Controls.Add(this.grpPipeIntoManhole);
            this.tbpLink.Controls.Add(this.grpZoneData);
            this.tbpLink.Controls.Add(this.grpPipeData);
            resources.ApplyResources(this.tbpLink, "tbpLink");
            this.tbpLink.Name = "tbpLink";
            this.tbpLink.UseVisualStyleBackColor = true;

            this.grpPipeIntoManhole.Controls.Add(this.nmFromLevel);
            this.grpPipeIntoManhole.Controls.Add(this.label5);
            this.grpPipeIntoManhole.Controls.Add(this.nmToLevel);
            this.grpPipeIntoManhole.Controls.Add(this.label6);
            resources.ApplyResources(this.grpPipeIntoManhole, "grpPipeIntoManhole");
            this.grpPipeIntoManhole.Name = "grpPipeIntoManhole";
            this.grpPipeIntoManhole.TabStop = false;

            this.nmFromLevel.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmFromLevel.Editable = true;
            resources.ApplyResources(this.nmFromLevel, "nmFromLevel");
            this.nmFromLevel.Max = double.MaxValue;
            this.nmFromLevel.Min = double.MinValue;
            this.nmFromLevel.Name = "nmFromLevel";
            this.nmFromLevel.Value = null;

            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";

            this.nmToLevel.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmToLevel.Editable = true;
            resources.ApplyResources(this.nmToLevel, "nmToLevel");
            this.nmToLevel.Max = double.MaxValue;
            this.nmToLevel.Min = double.MinValue;
            this.nmToLevel.Name = "nmToLevel";
            this.nmToLevel.Value = null;

            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";

            this.grpZoneData.Controls.Add(this.cmbDemandZone);
            this.grpZoneData.Controls.Add(this.chcPressureZoneLock);
            this.grpZoneData.Controls.Add(this.chcDemandZoneLock);
            this.grpZoneData.Controls.Add(this.label9);
            this.grpZoneData.Controls.Add(this.cmbPressureZone);
            this.grpZoneData.Controls.Add(this.label7);
            this.grpZoneData.Controls.Add(this.label4);
            resources.ApplyResources(this.grpZoneData, "grpZoneData");
            this.grpZoneData.Name = "grpZoneData";
            this.grpZoneData.TabStop = false;

            this.cmbDemandZone.CanNullValue = false;
            this.cmbDemandZone.Domain = null;
            this.cmbDemandZone.DomainNamesFilter = null;
            this.cmbDemandZone.DomainValuesFilter = null;
            this.cmbDemandZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDemandZone, "cmbDemandZone");
            this.cmbDemandZone.FormattingEnabled = true;
            this.cmbDemandZone.MaxViewNames = 8;
            this.cmbDemandZone.Name = "cmbDemandZone";
            this.cmbDemandZone.SelectedDomainIndex = -1;
            this.cmbDemandZone.SelectedDomainName = null;
            this.cmbDemandZone.SelectedDomainValue = null;

            resources.ApplyResources(this.chcPressureZoneLock, "chcPressureZoneLock");
            this.chcPressureZoneLock.Name = "chcPressureZoneLock";
            this.chcPressureZoneLock.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.chcDemandZoneLock, "chcDemandZoneLock");
            this.chcDemandZoneLock.Name = "chcDemandZoneLock";
            this.chcDemandZoneLock.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";

            this.cmbPressureZone.CanNullValue = false;
            this.cmbPressureZone.Domain = null;
            this.cmbPressureZone.DomainNamesFilter = null;
            this.cmbPressureZone.DomainValuesFilter = null;
            this.cmbPressureZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbPressureZone, "cmbPressureZone");
            this.cmbPressureZone.FormattingEnabled = true;
            this.cmbPressureZone.MaxViewNames = 8;
            this.cmbPressureZone.Name = "cmbPressureZone";
            this.cmbPressureZone.SelectedDomainIndex = -1;
            this.cmbPressureZone.SelectedDomainName = null;
            this.cmbPressureZone.SelectedDomainValue = null;

            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";

            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";

            this.grpPipeData.Controls.Add(this.nmPipeYear);
            this.grpPipeData.Controls.Add(this.label33);
            this.grpPipeData.Controls.Add(this.chcAllocateDemand);
            this.grpPipeData.Controls.Add(this.nmNominalDiameter);
            this.grpPipeData.Controls.Add(this.label26);
            this.grpPipeData.Controls.Add(this.txtMaterial);
            this.grpPipeData.Controls.Add(this.label25);
            this.grpPipeData.Controls.Add(this.nmToManholeElevation);
            this.grpPipeData.Controls.Add(this.label22);
            this.grpPipeData.Controls.Add(this.nmFromManholeElevation);
            this.grpPipeData.Controls.Add(this.label24);
            this.grpPipeData.Controls.Add(this.chcLengthUse);
            this.grpPipeData.Controls.Add(this.nmLossCoefficient);
            this.grpPipeData.Controls.Add(this.label21);
            this.grpPipeData.Controls.Add(this.nmLength);
            this.grpPipeData.Controls.Add(this.label20);
            this.grpPipeData.Controls.Add(this.nmManualLength);
            this.grpPipeData.Controls.Add(this.label19);
            this.grpPipeData.Controls.Add(this.chcToManholeIDSelect);
            this.grpPipeData.Controls.Add(this.txtFromManholeID);
            this.grpPipeData.Controls.Add(this.chcFromManholeIDSelect);
            this.grpPipeData.Controls.Add(this.label2);
            this.grpPipeData.Controls.Add(this.bttToManholeIDFind);
            this.grpPipeData.Controls.Add(this.label3);
            this.grpPipeData.Controls.Add(this.bttFromManholeIDFind);
            this.grpPipeData.Controls.Add(this.txtToManholeID);
            resources.ApplyResources(this.grpPipeData, "grpPipeData");
            this.grpPipeData.Name = "grpPipeData";
            this.grpPipeData.TabStop = false;

            this.nmPipeYear.DataType = FOG.Common.FogNumericControl.NumericType.Integer;
            this.nmPipeYear.Editable = true;
            resources.ApplyResources(this.nmPipeYear, "nmPipeYear");
            this.nmPipeYear.Max = int.MaxValue;
            this.nmPipeYear.Min = int.MinValue;
            this.nmPipeYear.Name = "nmPipeYear";
            this.nmPipeYear.Value = null;

            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";

            resources.ApplyResources(this.chcAllocateDemand, "chcAllocateDemand");
            this.chcAllocateDemand.Name = "chcAllocateDemand";
            this.chcAllocateDemand.UseVisualStyleBackColor = true;

            this.nmNominalDiameter.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmNominalDiameter.Editable = true;
            resources.ApplyResources(this.nmNominalDiameter, "nmNominalDiameter");
            this.nmNominalDiameter.Max = double.MaxValue;
            this.nmNominalDiameter.Min = double.MinValue;
            this.nmNominalDiameter.Name = "nmNominalDiameter";
            this.nmNominalDiameter.Value = null;

            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";

            resources.ApplyResources(this.txtMaterial, "txtMaterial");
            this.txtMaterial.Name = "txtMaterial";

            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";

            this.nmToManholeElevation.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmToManholeElevation.Editable = false;
            resources.ApplyResources(this.nmToManholeElevation, "nmToManholeElevation");
            this.nmToManholeElevation.Max = double.MaxValue;
            this.nmToManholeElevation.Min = double.MinValue;
            this.nmToManholeElevation.Name = "nmToManholeElevation";
            this.nmToManholeElevation.ReadOnly = true;
            this.nmToManholeElevation.Value = null;

            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";

            this.nmFromManholeElevation.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmFromManholeElevation.Editable = false;
            resources.ApplyResources(this.nmFromManholeElevation, "nmFromManholeElevation");
            this.nmFromManholeElevation.Max = double.MaxValue;
            this.nmFromManholeElevation.Min = double.MinValue;
            this.nmFromManholeElevation.Name = "nmFromManholeElevation";
            this.nmFromManholeElevation.ReadOnly = true;
            this.nmFromManholeElevation.Value = null;

            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";

            resources.ApplyResources(this.chcLengthUse, "chcLengthUse");
            this.chcLengthUse.Name = "chcLengthUse";
            this.chcLengthUse.UseVisualStyleBackColor = true;

            this.nmLossCoefficient.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmLossCoefficient.Editable = true;
            resources.ApplyResources(this.nmLossCoefficient, "nmLossCoefficient");
            this.nmLossCoefficient.Max = double.MaxValue;
            this.nmLossCoefficient.Min = double.MinValue;
            this.nmLossCoefficient.Name = "nmLossCoefficient";
            this.nmLossCoefficient.Value = null;

            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";

            this.nmLength.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmLength.Editable = false;
            resources.ApplyResources(this.nmLength, "nmLength");
            this.nmLength.Max = double.MaxValue;
            this.nmLength.Min = double.MinValue;
            this.nmLength.Name = "nmLength";
            this.nmLength.ReadOnly = true;
            this.nmLength.Value = null;

            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";

            this.nmManualLength.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmManualLength.Editable = false;
            resources.ApplyResources(this.nmManualLength, "nmManualLength");
            this.nmManualLength.Max = double.MaxValue;
            this.nmManualLength.Min = double.MinValue;
            this.nmManualLength.Name = "nmManualLength";
            this.nmManualLength.ReadOnly = true;
            this.nmManualLength.Value = null;

            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";

            resources.ApplyResources(this.chcToManholeIDSelect, "chcToManholeIDSelect");
            this.chcToManholeIDSelect.ImageList = this.imageList1;
            this.chcToManholeIDSelect.Name = "chcToManholeIDSelect";
            this.chcToManholeIDSelect.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.txtFromManholeID, "txtFromManholeID");
            this.txtFromManholeID.Name = "txtFromManholeID";

            resources.ApplyResources(this.chcFromManholeIDSelect, "chcFromManholeIDSelect");
            this.chcFromManholeIDSelect.ImageList = this.imageList1;
            this.chcFromManholeIDSelect.Name = "chcFromManholeIDSelect";
            this.chcFromManholeIDSelect.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            resources.ApplyResources(this.bttToManholeIDFind, "bttToManholeIDFind");
            this.bttToManholeIDFind.ImageList = this.imageList1;
            this.bttToManholeIDFind.Name = "bttToManholeIDFind";
            this.bttToManholeIDFind.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            resources.ApplyResources(this.bttFromManholeIDFind, "bttFromManholeIDFind");
            this.bttFromManholeIDFind.ImageList = this.imageList1;
            this.bttFromManholeIDFind.Name = "bttFromManholeIDFind";
            this.bttFromManholeIDFind.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.txtToManholeID, "txtToManholeID");
            this.txtToManholeID.Name = "txtToManholeID";

            this.tbpValve.Controls.Add(this.bttHeadLossCurveEdit);
            this.tbpValve.Controls.Add(this.cmbHeadLossCurve);
            this.tbpValve.Controls.Add(this.label18);
            this.tbpValve.Controls.Add(this.label17);
            this.tbpValve.Controls.Add(this.cmbFixedStatus);
            this.tbpValve.Controls.Add(this.nmTCVLossCoefficient);
            this.tbpValve.Controls.Add(this.nmFCVFlow);
            this.tbpValve.Controls.Add(this.nmPBVPressure);
            this.tbpValve.Controls.Add(this.nmPSVPressure);
            this.tbpValve.Controls.Add(this.nmPRVPressure);
            this.tbpValve.Controls.Add(this.label16);
            this.tbpValve.Controls.Add(this.txtComment);
            this.tbpValve.Controls.Add(this.label15);
            this.tbpValve.Controls.Add(this.label12);
            this.tbpValve.Controls.Add(this.cmbValveType);
            resources.ApplyResources(this.tbpValve, "tbpValve");
            this.tbpValve.Name = "tbpValve";
            this.tbpValve.UseVisualStyleBackColor = true;

            resources.ApplyResources(this.bttHeadLossCurveEdit, "bttHeadLossCurveEdit");
            this.bttHeadLossCurveEdit.ImageList = this.imageList2;
            this.bttHeadLossCurveEdit.Name = "bttHeadLossCurveEdit";
            this.bttHeadLossCurveEdit.UseVisualStyleBackColor = true;

            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "edit.png");
            this.imageList2.Images.SetKeyName(1, "delete.png");

            this.cmbHeadLossCurve.CanNullValue = true;
            this.cmbHeadLossCurve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeadLossCurve.FormattingEnabled = true;
            this.cmbHeadLossCurve.IDFieldIndex = -1;
            this.cmbHeadLossCurve.Items.AddRange(new object[] {
            resources.GetString("cmbHeadLossCurve.Items")});
            resources.ApplyResources(this.cmbHeadLossCurve, "cmbHeadLossCurve");
            this.cmbHeadLossCurve.Name = "cmbHeadLossCurve";
            this.cmbHeadLossCurve.NullValue = "<null>";
            this.cmbHeadLossCurve.SelectedID = null;
            this.cmbHeadLossCurve.SelectedOID = -1;
            this.cmbHeadLossCurve.Table = null;
            this.cmbHeadLossCurve.ValueFieldIndex = -1;

            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";

            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";

            this.cmbFixedStatus.CanNullValue = false;
            this.cmbFixedStatus.Domain = null;
            this.cmbFixedStatus.DomainNamesFilter = null;
            this.cmbFixedStatus.DomainValuesFilter = null;
            this.cmbFixedStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFixedStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cmbFixedStatus, "cmbFixedStatus");
            this.cmbFixedStatus.MaxViewNames = 8;
            this.cmbFixedStatus.Name = "cmbFixedStatus";
            this.cmbFixedStatus.SelectedDomainIndex = -1;
            this.cmbFixedStatus.SelectedDomainName = null;
            this.cmbFixedStatus.SelectedDomainValue = null;

            this.nmTCVLossCoefficient.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmTCVLossCoefficient.Editable = true;
            resources.ApplyResources(this.nmTCVLossCoefficient, "nmTCVLossCoefficient");
            this.nmTCVLossCoefficient.Max = double.MaxValue;
            this.nmTCVLossCoefficient.Min = double.MinValue;
            this.nmTCVLossCoefficient.Name = "nmTCVLossCoefficient";
            this.nmTCVLossCoefficient.Value = null;

            this.nmFCVFlow.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmFCVFlow.Editable = true;
            resources.ApplyResources(this.nmFCVFlow, "nmFCVFlow");
            this.nmFCVFlow.Max = double.MaxValue;
            this.nmFCVFlow.Min = double.MinValue;
            this.nmFCVFlow.Name = "nmFCVFlow";
            this.nmFCVFlow.Value = null;

            this.nmPBVPressure.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmPBVPressure.Editable = true;
            resources.ApplyResources(this.nmPBVPressure, "nmPBVPressure");
            this.nmPBVPressure.Max = double.MaxValue;
            this.nmPBVPressure.Min = double.MinValue;
            this.nmPBVPressure.Name = "nmPBVPressure";
            this.nmPBVPressure.Value = null;

            this.nmPSVPressure.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmPSVPressure.Editable = true;
            resources.ApplyResources(this.nmPSVPressure, "nmPSVPressure");
            this.nmPSVPressure.Max = double.MaxValue;
            this.nmPSVPressure.Min = double.MinValue;
            this.nmPSVPressure.Name = "nmPSVPressure";
            this.nmPSVPressure.Value = null;

            this.nmPRVPressure.DataType = FOG.Common.FogNumericControl.NumericType.Double;
            this.nmPRVPressure.Editable = true;
            resources.ApplyResources(this.nmPRVPressure, "nmPRVPressure");
            this.nmPRVPressure.Max = double.MaxValue;
            this.nmPRVPressure.Min = double.MinValue;
            this.nmPRVPressure.Name = "nmPRVPressure";
            this.nmPRVPressure.Value = null;

            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";

            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";

            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";

            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";

            this.cmbValveType.CanNullValue = false;
            this.cmbValveType.Domain = null;
            this.cmbValveType.DomainNamesFilter = null;
            this.cmbValveType.DomainValuesFilter = null;
            this.cmbValveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbValveType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbValveType, "cmbValveType");
            this.cmbValveType.MaxViewNames = 8;
            this.cmbValveType.Name = "cmbValveType";
            this.cmbValveType.SelectedDomainIndex = -1;
            this.cmbValveType.SelectedDomainName = null;
            this.cmbValveType.SelectedDomainValue = null;

            this.tbpResult.Controls.Add(this.pnResult);
            resources.ApplyResources(this.tbpResult, "tbpResult");
            this.tbpResult.Name = "tbpResult";
            this.tbpResult.UseVisualStyleBackColor = true;

            this.pnResult.FOGObject = null;
            resources.ApplyResources(this.pnResult, "pnResult");
            this.pnResult.Name = "pnResult";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbc);
            this.Controls.Add(this.lnkConvertToPump);
            this.Controls.Add(this.lnkConvertToPipe);
            this.Controls.Add(this.bttConvertToPipe);
            this.Controls.Add(this.bttConvertToPump);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.bttCategoryEdit);
            this.Controls.Add(this.nmInnerDiameter);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cmbCategory);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.cmbDataOriginSource);
            this.Controls.Add(this.txtPipeComment);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.bttPipeIDFind);
            this.Controls.Add(this.txtControlValveID);
            this.Controls.Add(this.label1);
            this.Name = "EpanetControlValveControl";
            this.tbc.ResumeLayout(false);
            this.tbpLink.ResumeLayout(false);
            this.grpPipeIntoManhole.ResumeLayout(false);
            this.grpPipeIntoManhole.PerformLayout();
            this.grpZoneData.ResumeLayout(false);
            this.grpZoneData.PerformLayout();
            this.grpPipeData.ResumeLayout(false);
            this.grpPipeData.PerformLayout();
            this.tbpValve.ResumeLayout(false);
            this.tbpValve.PerformLayout();
            this.tbpResult.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Owns the FOG widgets and image lists created with it; Dispose disposes it first and then
        /// removes the event subscriptions.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel lnkConvertToPump;
        private System.Windows.Forms.LinkLabel lnkConvertToPipe;
        private System.Windows.Forms.Button bttConvertToPipe;
        private System.Windows.Forms.Button bttConvertToPump;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button bttCategoryEdit;
        private FOG.Common.FogNumericControl nmInnerDiameter;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private FOG.Common.FOGDomainControl cmbCategory;
        private System.Windows.Forms.Label label23;
        private FOG.Common.FOGDomainControl cmbDataOriginSource;
        private System.Windows.Forms.TextBox txtPipeComment;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bttPipeIDFind;
        private System.Windows.Forms.TextBox txtControlValveID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tbc;
        private System.Windows.Forms.TabPage tbpLink;
        private System.Windows.Forms.TabPage tbpValve;
        private System.Windows.Forms.TabPage tbpResult;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.GroupBox grpPipeData;
        private System.Windows.Forms.CheckBox chcAllocateDemand;
        private FOG.Common.FogNumericControl nmNominalDiameter;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtMaterial;
        private System.Windows.Forms.Label label25;
        private FOG.Common.FogNumericControl nmToManholeElevation;
        private System.Windows.Forms.Label label22;
        private FOG.Common.FogNumericControl nmFromManholeElevation;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckBox chcLengthUse;
        private FOG.Common.FogNumericControl nmLossCoefficient;
        private System.Windows.Forms.Label label21;
        private FOG.Common.FogNumericControl nmLength;
        private System.Windows.Forms.Label label20;
        private FOG.Common.FogNumericControl nmManualLength;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox chcToManholeIDSelect;
        private System.Windows.Forms.TextBox txtFromManholeID;
        private System.Windows.Forms.CheckBox chcFromManholeIDSelect;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bttToManholeIDFind;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button bttFromManholeIDFind;
        private System.Windows.Forms.TextBox txtToManholeID;
        private System.Windows.Forms.GroupBox grpZoneData;
        private FOG.Common.FOGDomainControl cmbDemandZone;
        private System.Windows.Forms.CheckBox chcPressureZoneLock;
        private System.Windows.Forms.CheckBox chcDemandZoneLock;
        private System.Windows.Forms.Label label9;
        private FOG.Common.FOGDomainControl cmbPressureZone;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox grpPipeIntoManhole;
        private FOG.Common.FogNumericControl nmFromLevel;
        private System.Windows.Forms.Label label5;
        private FOG.Common.FogNumericControl nmToLevel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label12;
        private FOG.Common.FOGDomainControl cmbValveType;
        /// <summary>
        /// Its location is the anchor to which the other five per-type widgets and the curve edit
        /// button are moved in the constructor.
        /// </summary>
        private FOG.Common.FogNumericControl nmPRVPressure;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private FOG.Common.FOGDomainControl cmbFixedStatus;
        private FOGEpanetObjectResultControl pnResult;
        private FOG.Common.FogNumericControl nmTCVLossCoefficient;
        private FOG.Common.FogNumericControl nmFCVFlow;
        private FOG.Common.FogNumericControl nmPBVPressure;
        private FOG.Common.FogNumericControl nmPSVPressure;
        /// <summary>
        /// Lists only head-loss-curve rows through the filter set in the constructor, and is
        /// refilled on each tabular data change.
        /// </summary>
        private FOG.Common.FOGTableFieldControl cmbHeadLossCurve;
        private System.Windows.Forms.Button bttHeadLossCurveEdit;
        private FOG.Common.FogNumericControl nmPipeYear;
        private System.Windows.Forms.Label label33;

        #endregion
    }
}
