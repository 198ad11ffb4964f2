/*
 * A WinForms editor panel for one consumer record, or for several records at once, in a water
 * network project. The constructor binds each input control to a named property of the edited
 * object by registering control strategies, and then calls Init to load values; AfterInit fills in
 * defaults. Changing the allocation method, snapping radius, demand node, pipe or boundary reruns
 * Snap. Snap asks the catchment engine for a pipe ID and a node ID and writes both back onto the
 * object. A time series change handler is subscribed in the constructor and removed in Dispose.
 * Group editing disables the per-feature controls and turns snapping off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Project.FOG4Epanet.Catchment.Consumers;
using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet
{
	class EpanetConsumerControl : FogObjectControl
	{
        #region Fields

        /// <summary>
        /// Radius used when the object has no snapping radius. It comes from the field default of
        /// the edited group, or is 200 when that field has no default.
        /// </summary>
        private readonly double m_defaultSnappingRadius;
        /// <summary>
        /// Map context that the demand node find button uses to flash the node geometry.
        /// </summary>
        private readonly ApplicationContext m_appContext;
        /// <summary>
        /// Set while Snap runs; Snap returns at once while it is set, so value changes made during
        /// snapping do not start a nested snap.
        /// </summary>
        private bool m_snapping;
        /// <summary>
        /// Kept so that Dispose can unsubscribe the same delegate instance it subscribed.
        /// </summary>
        private readonly DatasetChanged m_onChangeDatabaseEventHandler;

        #endregion Fields

        #region Designer Fields

        private IContainer components;
        private ImageList imageList1;
        private ImageList imageList2;
        public FOGDomainControl cmbDataOriginSource;
        public Label label23;
        public GroupBox groupBox3;
        public FOGDomainControl cmbAllocationMethod;
        public CheckBox chcDemandNodeIDSelect;
        public FOGTextControl txtPipeID;
        public CheckBox chcDemandPipeIDSelect;
        public Label label17;
        public Button bttDemandNodeIDFind;
        public Label label18;
        public Button bttDemandPipeIDFind;
        public FOGTextControl txtDemandNodeID;
        public FogNumericControl nmSnappingRadius;
        public Label label16;
        public Label label15;
        public GroupBox groupBox2;
        public CheckBox chcDemandBoundary;
        public FOGTableFieldControl cmbDemandZoneID;
        public FOGTableFieldControl cmbPressureZoneID;
        public Label label5;
        public Label label6;
        public GroupBox groupBox1;
        public Button bttPatternID;
        public FOGTableFieldControl cmbPatternID;
        public CheckBox chcLockDemand;
        public Label label8;
        public FogNumericControl nmDemand;
        public FogNumericControl nmCoefficient;
        public FogNumericControl nmFactor;
        public FogNumericControl nmAmount;
        public FOGTextControl txtType;
        public Label label14;
        public Label label13;
        public Label label12;
        public Label label11;
        public Label label10;
        public Label lblFactor;
        public Label lblAmount;
        public Label label7;
        public FOGTextControl txtSiteID2;
        public Label label4;
        public FOGTextControl txtSiteID1;
        public Label label3;
        public FOGTextControl txtComment;
        public Label label2;
        public Button bttConsumerID;
        public FOGTextControl txtConsumerID;
        public Label label1;

        #endregion Designer Fields

		#region Constructors

        public EpanetConsumerControl()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Binding to the element comes first and the strategies are registered before
		/// Init(fogObject), so Init has controls to fill. The allocation method handler is also
		/// attached before Init, so a selection Init makes on that combo sets the enable states.
		/// </summary>
		public EpanetConsumerControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
			: this()
		{
			InitializeControlBindingToElement(objectGroupFactory, groupName);
			m_appContext = new ApplicationContext(objectGroupFactory.Project.Structure.Application);
            // Only populations, industries and meters relabel the amount and factor fields; any
            // other group keeps the designer text.
            if(groupName == EpanetStructureConstants.Populations.ELEMENT_NAME)
            {
                lblAmount.Text = Resources.NUMBER_OF_PERSONS;
                lblFactor.Text = Resources.SPECIFIC_DEMAND;
            }
            else if(groupName == EpanetStructureConstants.Industries.ELEMENT_NAME || groupName == EpanetStructureConstants.Meters.ELEMENT_NAME)
            {
                lblAmount.Text = Resources.CONSUMER_CONTROL_AMOUNT;
                lblFactor.Text = Resources.CONVERSION_FACTOR;
            }
			// The ID property name is built from the group name: for a group "Meters" the bound
			// property is "MetersID".
			AddControlStrategy(new FogDataControlStrategy(groupName + "ID", FogObjectPropertyType.General, txtConsumerID));
			AddControlStrategy(new FogDataControlStrategy("Comment", FogObjectPropertyType.General, txtComment));
			AddControlStrategy(new FogDataControlStrategy("SiteID1", FogObjectPropertyType.General, txtSiteID1));
			AddControlStrategy(new FogDataControlStrategy("SiteID2", FogObjectPropertyType.General, txtSiteID2));
			AddControlStrategy(new FogDataControlStrategy("Type", FogObjectPropertyType.General, txtType));
			AddControlStrategy(new FogDataControlStrategy("Amount", FogObjectPropertyType.Double, nmAmount));
			AddControlStrategy(new FogDataControlStrategy("Factor", FogObjectPropertyType.Double, nmFactor));
			AddControlStrategy(new FogDataControlStrategy("Coefficient", FogObjectPropertyType.Double, nmCoefficient));
			AddControlStrategy(new FogDataControlStrategy("Demand", FogObjectPropertyType.Double, nmDemand));
			AddControlStrategy(new FogDataControlStrategy("LockDemand", FogObjectPropertyType.Boolean, chcLockDemand));
            // The pattern combo is filled from the time series element, with bttPatternID as its
            // lookup button.
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.PATTERN_ID, FogObjectPropertyType.Enum, cmbPatternID) { Lookup = new FogControlLookupSource(StructureConstants.TimeSeries.ELEMENT_NAME, bttPatternID)});
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.ALLOCATION_METHOD, FogObjectPropertyType.Domain, cmbAllocationMethod));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.SNAPPING_RADIUS, FogObjectPropertyType.Double, nmSnappingRadius));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.DEMAND_NODE_ID, FogObjectPropertyType.General, txtDemandNodeID));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.PIPE_ID, FogObjectPropertyType.General, txtPipeID));
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.DEMAND_ZONE_ID, FogObjectPropertyType.Enum, cmbDemandZoneID) { Lookup = new FogControlLookupSource(StructureConstants.Catchments.ELEMENT_NAME)});
            AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Consumer.DEMAND_BOUNDARY, FogObjectPropertyType.Boolean, chcDemandBoundary));
            AddControlStrategy(new FogDataControlStrategy("PressureZoneID", FogObjectPropertyType.Enum, cmbPressureZoneID) { Lookup = new FogControlLookupSource(EpanetStructureConstants.PressureZones.ELEMENT_NAME) });
            AddControlStrategy(new FogDataControlStrategy("DataOriginSource", FogObjectPropertyType.Domain, cmbDataOriginSource));
            // The find button for the consumer itself searches the element named by groupName.
            AddControlStrategy(new FogFindControlStrategy(string.Format("{0}ID", groupName), groupName, bttConsumerID));
            AddControlStrategy(new FogFindControlStrategy(EpanetStructureConstants.Consumer.PIPE_ID, StructureConstants.Pipes.ELEMENT_NAME, bttDemandPipeIDFind));
            // The node find button is handled here rather than by a strategy. It queries
            // connection points whose ID field equals the trimmed text, doubling single quotes so
            // that O'Neil becomes O''Neil in the where clause.
            bttDemandNodeIDFind.Click += (sender, e) =>
                                             {
                                                 try
                                                 {
                                                     IFogElement nodeElement = objectGroupFactory.Project.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                                                     IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", nodeElement.Fields.IDField.ESRIName, txtDemandNodeID.Text.Trim().Replace("'", "''")));
                                                     using (var cr = FOGCursor.MakeSearchCursor(nodeElement.ESRIFeatureClass, filter, true))
                                                     {
                                                         // Only the first matching feature is read, and it is
                                                         // flashed only when it has a non-empty shape.
                                                         if (cr.GetNext())
                                                         {
                                                             if (!cr.CurrentFeature.Shape.IsNullOrEmpty())
                                                             {
                                                                 m_appContext.DefaultMapContext.FlashGeometry(cr.CurrentFeature.Shape, 300);
                                                             }
										                 }
									                 }
                                                     filter.ReleaseComObject();
								                 }
                                                 catch (Exception)
                                                 {
								                 }
							                 };
            AddControlStrategy(new FogSelectControlStrategy(EpanetStructureConstants.Consumer.PIPE_ID, StructureConstants.Pipes.ELEMENT_NAME, chcDemandPipeIDSelect));
            AddControlStrategy(new FogSelectControlStrategy(EpanetStructureConstants.Consumer.DEMAND_NODE_ID, StructureConstants.ConnectionPoints.ELEMENT_NAME, chcDemandNodeIDSelect));

            // Restricts the pattern combo to time series rows whose type field holds the Pattern
            // value, compared as a short.
            cmbPatternID.AddSimpleFilter<short>(objectGroupFactory.Project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE),
                (short) TypeEpanetTimeSeries.Pattern);
            // IDs, find buttons and select toggles refer to a single feature, so they are disabled
            // when several objects are edited together.
            if (IsGroupEditing)
            {
                txtConsumerID.Enabled = false;
                bttConsumerID.Enabled = false;
                bttDemandNodeIDFind.Enabled = false;
                bttDemandPipeIDFind.Enabled = false;
                chcDemandNodeIDSelect.Enabled = false;
                chcDemandPipeIDSelect.Enabled = false;
            }

		    var snappingRadiusDefault = objectGroupFactory.Project.Structure[groupName].Fields[EpanetStructureConstants.Consumer.SNAPPING_RADIUS].DefaultValue;
            m_defaultSnappingRadius = Convert.ToDouble(snappingRadiusDefault ?? 200.0);
		    cmbAllocationMethod.SelectedIndexChanged += cmbAllocationMethod_SelectedIndexChanged;
			Init(fogObject);
            // Exceptions are swallowed, so the control still opens when the time series editor
            // cannot be reached. The handler field is assigned before the += line, so Dispose
            // still tries to remove it.
            try
            {
                m_onChangeDatabaseEventHandler = TimeSeriesChanged;
                ObjectGroupFactory.Project.Structure.TimeSeriesSet.Editor.OnChangeDatabase += m_onChangeDatabaseEventHandler;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Map selections are processed with knowledge of the project structure.
        /// </summary>
        protected override IFogObjectMapSelectionProcessor CreateMapSelectionProcessor()
        {
            return new EpanetConsumerMapSelectionProcessor { Structure = ObjectGroupFactory.Project.Structure };
        }

        /// <summary>
        /// Refills the pattern list when no type filter is set or when the changed time series has
        /// the filtered type. With the filter on Pattern, a change to a series of any other type is
        /// ignored.
        /// </summary>
        private void TimeSeriesChanged(short type, string guid)
        {
            if (cmbPatternID.FilteringFieldValue == null || cmbPatternID.FilteringFieldValue.Equals(type))
            {
                cmbPatternID.FillValues();
            }
        }

        #endregion Constructors

		#region Functions

		/// <summary>
		/// For single-item editing only: a missing snapping radius is shown as the default radius,
		/// and an empty pattern ID is taken from the Pattern column of the first simulation row.
		/// Errors are ignored, and base.AfterInit runs in every case.
		/// </summary>
		public override void AfterInit()
		{
		    try
		    {
                if (IsSingleItemEditing)
                {
                    if (((IFOGDynamicObject)m_object).GetValue(EpanetStructureConstants.Consumer.SNAPPING_RADIUS) == null)
                    {
                        nmSnappingRadius.Value = m_defaultSnappingRadius;
                    }

                    if (string.IsNullOrEmpty((string)((IFOGDynamicObject)m_object).GetValue(EpanetStructureConstants.Consumer.PATTERN_ID)))
                    {
                        // get default value
                        IFogElement simElement = m_object.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
                        using (var cr = FOGCursor.MakeSearchCursor(simElement.ESRITable, null, true))
                        {
                            if (cr.GetNext())
                            {
                                base.ApplyValueToControl(EpanetStructureConstants.Consumer.PATTERN_ID, GdbUtils.GetRowValue(cr.CurrentRow, simElement.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN)));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
		    base.AfterInit();
		}

        /// <summary>
        /// Sets which location controls the user may edit for the chosen allocation method. A null
        /// or unrecognised selection is treated as SnapToPipeThenToNode. In the two snap modes the
        /// radius is editable and the IDs are computed. In the user-selected modes the radius is
        /// cleared and the chosen pipe or node ID becomes editable. Find buttons are enabled only
        /// in single-item editing.
        /// </summary>
        private void cmbAllocationMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            var allocationMethod = cmbAllocationMethod.SelectedDomainValue.ToNullableEnum<DemandNodeAllocationMethod>() ?? DemandNodeAllocationMethod.SnapToPipeThenToNode;
            // setup controls
            switch (allocationMethod)
            {
                case DemandNodeAllocationMethod.SnapToPipeThenToNode:
                    nmSnappingRadius.Editable = true;
                    txtPipeID.Editable = false;
                    bttDemandPipeIDFind.Enabled = IsSingleItemEditing;
                    chcDemandPipeIDSelect.Enabled = false;
                    txtDemandNodeID.Editable = false;
                    bttDemandNodeIDFind.Enabled = IsSingleItemEditing;
                    chcDemandNodeIDSelect.Enabled = false;
                    break;
                case DemandNodeAllocationMethod.SnapToNode:
                    nmSnappingRadius.Editable = true;
                    // SnapToNode never uses a pipe, so the pipe text is cleared directly on the
                    // control.
                    txtPipeID.Value = null;
                    txtPipeID.Editable = false;
                    bttDemandPipeIDFind.Enabled = false;
                    chcDemandPipeIDSelect.Enabled = false;
                    txtDemandNodeID.Editable = false;
                    bttDemandNodeIDFind.Enabled = IsSingleItemEditing;
                    chcDemandNodeIDSelect.Enabled = false;
                    break;
                case DemandNodeAllocationMethod.UserSelectedPipe:
                    // Clearing the radius through the overridden ApplyValueToControl also triggers
                    // Snap unless m_ignoreChangeEvents is set.
                    ApplyValueToControl(EpanetStructureConstants.Consumer.SNAPPING_RADIUS, null);
                    nmSnappingRadius.Editable = false;
                    txtPipeID.Editable = true;
                    bttDemandPipeIDFind.Enabled = IsSingleItemEditing;
                    chcDemandPipeIDSelect.Enabled = IsSingleItemEditing;
                    txtDemandNodeID.Editable = false;
                    bttDemandNodeIDFind.Enabled = IsSingleItemEditing;
                    chcDemandNodeIDSelect.Enabled = false;
                    break;
                case DemandNodeAllocationMethod.UserSelectedNode:
                    ApplyValueToControl(EpanetStructureConstants.Consumer.SNAPPING_RADIUS, null);
                    nmSnappingRadius.Editable = false;
                    // A user-selected node needs neither radius nor pipe, so both are cleared.
                    ApplyValueToControl(EpanetStructureConstants.Consumer.PIPE_ID, null);
                    txtPipeID.Editable = false;
                    bttDemandPipeIDFind.Enabled = false;
                    chcDemandPipeIDSelect.Enabled = false;
                    txtDemandNodeID.Editable = true;
                    bttDemandNodeIDFind.Enabled = IsSingleItemEditing;
                    chcDemandNodeIDSelect.Enabled = IsSingleItemEditing;
                    break;
            }
            // The select toggles are unchecked after every method change, whichever method was
            // chosen.
            chcDemandPipeIDSelect.Checked = false;
            chcDemandNodeIDSelect.Checked = false;
        }

        /// <summary>
        /// Applies the value through the base class first and then reacts to it. Location fields
        /// rerun Snap. The demand zone reruns Snap only while the demand boundary value is true.
        /// LockDemand switches which inputs are editable: with true, the demand is editable and
        /// amount, factor and coefficient are not; with false, it is the reverse.
        /// </summary>
        public override void ApplyValueToControl(string sName, object value)
        {
            base.ApplyValueToControl(sName, value);
            if (sName == EpanetStructureConstants.Consumer.ALLOCATION_METHOD || sName == EpanetStructureConstants.Consumer.SNAPPING_RADIUS ||
                sName == EpanetStructureConstants.Consumer.DEMAND_NODE_ID || sName == EpanetStructureConstants.Consumer.PIPE_ID || sName == EpanetStructureConstants.Consumer.DEMAND_BOUNDARY)
            {
                // Snapping is skipped while m_ignoreChangeEvents is set.
                if(!m_ignoreChangeEvents)
                    Snap();
            }
            else if (sName == EpanetStructureConstants.Consumer.DEMAND_ZONE_ID)
            {
                // A zone change matters only when snapping is limited to the zone boundary.
                if (Convert.ToBoolean(GetValue(EpanetStructureConstants.Consumer.DEMAND_BOUNDARY)))
                {
                    if (!m_ignoreChangeEvents)
                        Snap();
                }
            }
            else if (sName == "LockDemand")
            {
                var locking = Convert.ToBoolean(value);
                nmDemand.Editable = locking;
                nmAmount.Editable = !locking;
                nmFactor.Editable = !locking;
                nmCoefficient.Editable = !locking;
            }
        }

        #region Snapping
        /// <summary>
        /// Recomputes the demand pipe and node from the object's geometry with the current
        /// allocation method and radius. The current pipeID and nodeID are passed by ref, so they
        /// act as inputs and receive the results. The results are written back without validation.
        /// </summary>
        private void Snap()
        {
            // Several objects have no single geometry to snap, so group editing never snaps.
            if (m_snapping || IsGroupEditing) return;
            m_snapping = true;
            try
            {
                var allocationMethod = GetValue(EpanetStructureConstants.Consumer.ALLOCATION_METHOD).ToNullableEnum<DemandNodeAllocationMethod>() ?? DemandNodeAllocationMethod.SnapToPipeThenToNode;
                // A null radius falls back to the default, so an object with no radius in a group
                // whose field default is 200 snaps within 200.
                var snappingRadius = Convert.ToDouble(GetValue(EpanetStructureConstants.Consumer.SNAPPING_RADIUS) ?? m_defaultSnappingRadius);
                var pipeID = (string)GetValue(EpanetStructureConstants.Consumer.PIPE_ID);
                var nodeID = (string)GetValue(EpanetStructureConstants.Consumer.DEMAND_NODE_ID);

                // find the boundary
                string boundaryID = null;
                // The boundary zone is passed only when the checkbox is checked; otherwise it
                // stays null.
                if(chcDemandBoundary.Checked)
                {
                    // The zone ID is read from the edited object, not from the combo.
                    boundaryID = (string) ((IFOGDynamicObject)m_object).GetValue(EpanetStructureConstants.Consumer.DEMAND_ZONE_ID);
                }

                ((EpanetCatchmentEngine)m_object.Structure.Catchment).SnapConsumer(allocationMethod, m_object.Geometry, snappingRadius,
                    boundaryID, ref pipeID, ref nodeID);
                ((IFOGDynamicObject)m_object).SetValueNoValidation(EpanetStructureConstants.Consumer.PIPE_ID, pipeID);
                ((IFOGDynamicObject)m_object).SetValueNoValidation(EpanetStructureConstants.Consumer.DEMAND_NODE_ID, nodeID);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of being thrown to the caller.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
            // The flag is reset after the catch, so a failed snap does not block later snaps.
            m_snapping = false;
        }
        #endregion

        /// <summary>
        /// The time series handler is removed only when disposing managed resources. Failures in
        /// removing it are ignored so that base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                try
                {
                    if (m_onChangeDatabaseEventHandler != null && ObjectGroupFactory != null)
                    {
                        ObjectGroupFactory.Project.Structure.TimeSeriesSet.Editor.OnChangeDatabase -=
                            m_onChangeDatabaseEventHandler;
                    }
                }
                catch (Exception)
                {
                }
            }
            base.Dispose(disposing);
        }

		#endregion Functions

        #region Component Designer generated code

        /// <summary>
        /// Creates the child controls and applies the localized layout from resources. Control
        /// strategies and event handlers are attached later, in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EpanetConsumerControl));
            cmbDataOriginSource = new FOGDomainControl(components);
            label23 = new Label();
            groupBox3 = new GroupBox();
            cmbAllocationMethod = new FOGDomainControl(components);
            chcDemandNodeIDSelect = new CheckBox();
            imageList1 = new ImageList(components);
            txtPipeID = new FOGTextControl(components);
            chcDemandPipeIDSelect = new CheckBox();
            label17 = new Label();
            bttDemandNodeIDFind = new Button();
            label18 = new Label();
            bttDemandPipeIDFind = new Button();
            txtDemandNodeID = new FOGTextControl(components);
            nmSnappingRadius = new FogNumericControl(components);
            label16 = new Label();
            label15 = new Label();
            groupBox2 = new GroupBox();
            chcDemandBoundary = new CheckBox();
            cmbDemandZoneID = new FOGTableFieldControl(components);
            cmbPressureZoneID = new FOGTableFieldControl(components);
            label5 = new Label();
            label6 = new Label();
            groupBox1 = new GroupBox();
            bttPatternID = new Button();
            imageList2 = new ImageList(components);
            cmbPatternID = new FOGTableFieldControl(components);
            chcLockDemand = new CheckBox();
            label8 = new Label();
            nmDemand = new FogNumericControl(components);
            nmCoefficient = new FogNumericControl(components);
            nmFactor = new FogNumericControl(components);
            nmAmount = new FogNumericControl(components);
            txtType = new FOGTextControl(components);
            label14 = new Label();
            label13 = new Label();
            label12 = new Label();
            label11 = new Label();
            label10 = new Label();
            lblFactor = new Label();
            lblAmount = new Label();
            label7 = new Label();
            txtSiteID2 = new FOGTextControl(components);
            label4 = new Label();
            txtSiteID1 = new FOGTextControl(components);
            label3 = new Label();
            txtComment = new FOGTextControl(components);
            label2 = new Label();
            bttConsumerID = new Button();
            txtConsumerID = new FOGTextControl(components);
            label1 = new Label();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            //
            // cmbDataOriginSource
            //
            cmbDataOriginSource.CanNullValue = false;
            cmbDataOriginSource.Domain = null;
            cmbDataOriginSource.DomainNamesFilter = null;
            cmbDataOriginSource.DomainValuesFilter = null;
            cmbDataOriginSource.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDataOriginSource.FormattingEnabled = true;
            resources.ApplyResources(cmbDataOriginSource, "cmbDataOriginSource");
            cmbDataOriginSource.MaxViewNames = 8;
            cmbDataOriginSource.Name = "cmbDataOriginSource";
            cmbDataOriginSource.SelectedDomainIndex = -1;
            cmbDataOriginSource.SelectedDomainName = null;
            cmbDataOriginSource.SelectedDomainValue = null;
            //
            // label23
            //
            resources.ApplyResources(label23, "label23");
            label23.Name = "label23";
            //
            // groupBox3
            //
            groupBox3.Controls.Add(cmbAllocationMethod);
            groupBox3.Controls.Add(chcDemandNodeIDSelect);
            groupBox3.Controls.Add(txtPipeID);
            groupBox3.Controls.Add(chcDemandPipeIDSelect);
            groupBox3.Controls.Add(label17);
            groupBox3.Controls.Add(bttDemandNodeIDFind);
            groupBox3.Controls.Add(label18);
            groupBox3.Controls.Add(bttDemandPipeIDFind);
            groupBox3.Controls.Add(txtDemandNodeID);
            groupBox3.Controls.Add(nmSnappingRadius);
            groupBox3.Controls.Add(label16);
            groupBox3.Controls.Add(label15);
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            //
            // cmbAllocationMethod
            //
            cmbAllocationMethod.CanNullValue = false;
            cmbAllocationMethod.Domain = null;
            cmbAllocationMethod.DomainNamesFilter = null;
            cmbAllocationMethod.DomainValuesFilter = null;
            cmbAllocationMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAllocationMethod.FormattingEnabled = true;
            resources.ApplyResources(cmbAllocationMethod, "cmbAllocationMethod");
            cmbAllocationMethod.MaxViewNames = 8;
            cmbAllocationMethod.Name = "cmbAllocationMethod";
            cmbAllocationMethod.SelectedDomainIndex = -1;
            cmbAllocationMethod.SelectedDomainName = null;
            cmbAllocationMethod.SelectedDomainValue = null;
            //
            // chcDemandNodeIDSelect
            //
            resources.ApplyResources(chcDemandNodeIDSelect, "chcDemandNodeIDSelect");
            chcDemandNodeIDSelect.ImageList = imageList1;
            chcDemandNodeIDSelect.Name = "chcDemandNodeIDSelect";
            chcDemandNodeIDSelect.UseVisualStyleBackColor = true;
            //
            // imageList1
            //
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "");
            imageList1.Images.SetKeyName(1, "");
            //
            // txtPipeID
            //
            txtPipeID.Editable = true;
            resources.ApplyResources(txtPipeID, "txtPipeID");
            txtPipeID.Name = "txtPipeID";
            txtPipeID.Value = "";
            //
            // chcDemandPipeIDSelect
            //
            resources.ApplyResources(chcDemandPipeIDSelect, "chcDemandPipeIDSelect");
            chcDemandPipeIDSelect.ImageList = imageList1;
            chcDemandPipeIDSelect.Name = "chcDemandPipeIDSelect";
            chcDemandPipeIDSelect.UseVisualStyleBackColor = true;
            //
            // label17
            //
            resources.ApplyResources(label17, "label17");
            label17.Name = "label17";
            //
            // bttDemandNodeIDFind
            //
            resources.ApplyResources(bttDemandNodeIDFind, "bttDemandNodeIDFind");
            bttDemandNodeIDFind.ImageList = imageList1;
            bttDemandNodeIDFind.Name = "bttDemandNodeIDFind";
            bttDemandNodeIDFind.UseVisualStyleBackColor = true;
            //
            // label18
            //
            resources.ApplyResources(label18, "label18");
            label18.Name = "label18";
            //
            // bttDemandPipeIDFind
            //
            resources.ApplyResources(bttDemandPipeIDFind, "bttDemandPipeIDFind");
            bttDemandPipeIDFind.ImageList = imageList1;
            bttDemandPipeIDFind.Name = "bttDemandPipeIDFind";
            bttDemandPipeIDFind.UseVisualStyleBackColor = true;
            //
            // txtDemandNodeID
            //
            txtDemandNodeID.Editable = true;
            resources.ApplyResources(txtDemandNodeID, "txtDemandNodeID");
            txtDemandNodeID.Name = "txtDemandNodeID";
            txtDemandNodeID.Value = "";
            //
            // nmSnappingRadius
            //
            resources.ApplyResources(nmSnappingRadius, "nmSnappingRadius");
            nmSnappingRadius.Max = double.MaxValue;
            nmSnappingRadius.Min = double.MinValue;
            nmSnappingRadius.Name = "nmSnappingRadius";
            nmSnappingRadius.Value = null;
            //
            // label16
            //
            resources.ApplyResources(label16, "label16");
            label16.Name = "label16";
            //
            // label15
            //
            resources.ApplyResources(label15, "label15");
            label15.Name = "label15";
            //
            // groupBox2
            //
            groupBox2.Controls.Add(chcDemandBoundary);
            groupBox2.Controls.Add(cmbDemandZoneID);
            groupBox2.Controls.Add(cmbPressureZoneID);
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(label6);
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            //
            // chcDemandBoundary
            //
            resources.ApplyResources(chcDemandBoundary, "chcDemandBoundary");
            chcDemandBoundary.Name = "chcDemandBoundary";
            chcDemandBoundary.UseVisualStyleBackColor = true;
            //
            // cmbDemandZoneID
            //
            cmbDemandZoneID.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDemandZoneID.FormattingEnabled = true;
            resources.ApplyResources(cmbDemandZoneID, "cmbDemandZoneID");
            cmbDemandZoneID.Name = "cmbDemandZoneID";
            //
            // cmbPressureZoneID
            //
            cmbPressureZoneID.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPressureZoneID.FormattingEnabled = true;
            resources.ApplyResources(cmbPressureZoneID, "cmbPressureZoneID");
            cmbPressureZoneID.Name = "cmbPressureZoneID";
            //
            // label5
            //
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            //
            // label6
            //
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            //
            // groupBox1
            //
            groupBox1.Controls.Add(bttPatternID);
            groupBox1.Controls.Add(cmbPatternID);
            groupBox1.Controls.Add(chcLockDemand);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(nmDemand);
            groupBox1.Controls.Add(nmCoefficient);
            groupBox1.Controls.Add(nmFactor);
            groupBox1.Controls.Add(nmAmount);
            groupBox1.Controls.Add(txtType);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(label12);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(lblFactor);
            groupBox1.Controls.Add(lblAmount);
            groupBox1.Controls.Add(label7);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            //
            // bttPatternID
            //
            resources.ApplyResources(bttPatternID, "bttPatternID");
            bttPatternID.ImageList = imageList2;
            bttPatternID.Name = "bttPatternID";
            bttPatternID.UseVisualStyleBackColor = true;
            //
            // imageList2
            //
            imageList2.ImageStream = (ImageListStreamer)resources.GetObject("imageList2.ImageStream");
            imageList2.TransparentColor = Color.Transparent;
            imageList2.Images.SetKeyName(0, "find.png");
            imageList2.Images.SetKeyName(1, "edit.png");
            imageList2.Images.SetKeyName(2, "delete.png");
            imageList2.Images.SetKeyName(3, "2.png");
            imageList2.Images.SetKeyName(4, "1.png");
            imageList2.Images.SetKeyName(5, "3.png");
            //
            // cmbPatternID
            //
            cmbPatternID.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPatternID.FormattingEnabled = true;
            resources.ApplyResources(cmbPatternID, "cmbPatternID");
            cmbPatternID.Name = "cmbPatternID";
            //
            // chcLockDemand
            //
            resources.ApplyResources(chcLockDemand, "chcLockDemand");
            chcLockDemand.Name = "chcLockDemand";
            chcLockDemand.UseVisualStyleBackColor = true;
            //
            // label8
            //
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            //
            // nmDemand
            //
            resources.ApplyResources(nmDemand, "nmDemand");
            nmDemand.Max = double.MaxValue;
            nmDemand.Min = double.MinValue;
            nmDemand.Name = "nmDemand";
            nmDemand.ReadOnly = true;
            nmDemand.Value = null;
            //
            // nmCoefficient
            //
            resources.ApplyResources(nmCoefficient, "nmCoefficient");
            nmCoefficient.Max = double.MaxValue;
            nmCoefficient.Min = double.MinValue;
            nmCoefficient.Name = "nmCoefficient";
            nmCoefficient.Value = null;
            //
            // nmFactor
            //
            resources.ApplyResources(nmFactor, "nmFactor");
            nmFactor.Max = double.MaxValue;
            nmFactor.Min = double.MinValue;
            nmFactor.Name = "nmFactor";
            nmFactor.Value = null;
            //
            // nmAmount
            //
            resources.ApplyResources(nmAmount, "nmAmount");
            nmAmount.Max = double.MaxValue;
            nmAmount.Min = double.MinValue;
            nmAmount.Name = "nmAmount";
            nmAmount.Value = null;
            //
            // txtType
            //
            txtType.Editable = true;
            resources.ApplyResources(txtType, "txtType");
            txtType.Name = "txtType";
            txtType.Value = "";
            //
            // label14
            //
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            //
            // label13
            //
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            //
            // label12
            //
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            //
            // label11
            //
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            //
            // label10
            //
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            //
            // lblFactor
            //
            resources.ApplyResources(lblFactor, "lblFactor");
            lblFactor.Name = "lblFactor";
            //
            // lblAmount
            //
            resources.ApplyResources(lblAmount, "lblAmount");
            lblAmount.Name = "lblAmount";
            //
            // label7
            //
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            //
            // txtSiteID2
            //
            txtSiteID2.Editable = true;
            resources.ApplyResources(txtSiteID2, "txtSiteID2");
            txtSiteID2.Name = "txtSiteID2";
            txtSiteID2.Value = "";
            //
            // label4
            //
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            //
            // txtSiteID1
            //
            txtSiteID1.Editable = true;
            resources.ApplyResources(txtSiteID1, "txtSiteID1");
            txtSiteID1.Name = "txtSiteID1";
            txtSiteID1.Value = "";
            //
            // label3
            //
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            //
            // txtComment
            //
            txtComment.Editable = true;
            resources.ApplyResources(txtComment, "txtComment");
            txtComment.Name = "txtComment";
            txtComment.Value = "";
            //
            // label2
            //
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            //
            // bttConsumerID
            //
            resources.ApplyResources(bttConsumerID, "bttConsumerID");
            bttConsumerID.ImageList = imageList1;
            bttConsumerID.Name = "bttConsumerID";
            bttConsumerID.UseVisualStyleBackColor = true;
            //
            // txtConsumerID
            //
            txtConsumerID.Editable = true;
            resources.ApplyResources(txtConsumerID, "txtConsumerID");
            txtConsumerID.Name = "txtConsumerID";
            txtConsumerID.Value = "";
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // EpanetConsumerControl
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(cmbDataOriginSource);
            Controls.Add(label23);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Controls.Add(txtSiteID2);
            Controls.Add(label4);
            Controls.Add(txtSiteID1);
            Controls.Add(label3);
            Controls.Add(txtComment);
            Controls.Add(label2);
            Controls.Add(bttConsumerID);
            Controls.Add(txtConsumerID);
            Controls.Add(label1);
            Name = "EpanetConsumerControl";
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Component Designer generated code
	}
}
