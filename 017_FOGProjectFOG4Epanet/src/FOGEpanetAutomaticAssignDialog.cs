/*
 * Dialog where the user picks one of four demand operations and sets that operation's options.
 * They are reassigning features to demand zones, allocating demand nodes to consumers,
 * transferring consumer demand to demand nodes, and resetting allocated demands. Each operation's
 * radio button enables its panel through data binding. The constructor enables and prechecks the
 * "selected only" boxes from the availability flags in the parameters object. It also loads the
 * allocation-method domain and the default snapping radius from the consumer fields of the current
 * project. When the dialog closes with OK, OnFormClosed copies every control's state back into
 * that same parameters object, which the caller then reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.FOG4Epanet
{
	internal class FOGEpanetAutomaticAssignDialog : StandardApplicationDialog 
	{
		/// <summary>
		/// Used to reach the current project's structure for the consumer field domain and the
		/// default snapping radius.
		/// </summary>
		private IFogExtension m_extension;
		/// <summary>
		/// Shared with the caller: it supplies the availability flags on open and receives all
		/// choices on OK; null means nothing is prefilled or written back.
		/// </summary>
		private EpanetAssignmentParameters m_parameters;
		private System.ComponentModel.IContainer components;
		
		public FOGEpanetAutomaticAssignDialog ()
		{
			InitializeComponent();
			
			// Binds each panel's Enabled to its radio button's Checked. The four operation radios
			// sit directly on the form and so form one exclusive group, which means only the
			// chosen operation's panel is enabled.
			pnlReassignDemandZones.DataBindings.Add ("Enabled", rbnReassignDemandZone, "Checked");
			pnlAllocateDemandNode.DataBindings.Add ("Enabled", rbnAllocateDemandNode, "Checked");
			pnlTransferConsumerDemand.DataBindings.Add ("Enabled", rbnTransferDemand, "Checked");
			pnlResetAllocatedDemands.DataBindings.Add ("Enabled", rbnResetAllocatedDemands, "Checked");
			
			// The method combo and radius box are enabled only while global settings are chosen;
			// they are also inside the allocate panel, so they are disabled whenever that panel
			// is.
			cmbAllocationMethod.DataBindings.Add ("Enabled", rbnUseGlobalSettings, "Checked");
			nmSnappingRadius.DataBindings.Add ("Enabled", rbnUseGlobalSettings, "Checked");
		}
		
		/// <summary>
		/// Calls the parameterless constructor first, so the bindings exist before the checks below
		/// fire them.
		/// </summary>
		public FOGEpanetAutomaticAssignDialog (IFogExtension extension, EpanetAssignmentParameters parameters)
			: this()
		{
			m_extension = extension;
			m_parameters = parameters;
			// The Leave handler is attached only here, so a dialog made with the parameterless
			// constructor never refills an empty radius.
			nmSnappingRadius.Leave += new EventHandler(nmSnappingRadius_Leave);
			
			if (parameters != null)
			{
				// Chained assignment sets each box's Enabled and Checked to the same flag. For
				// example, with CanUseSelectedConsumers false, both consumer boxes start disabled
				// and unchecked, and OnFormClosed then writes false for them.
				chbSelectedOnly.Checked = chbSelectedOnly.Enabled = parameters.CanUseSelectedDemandZones;
				chbSelectedConsumers.Enabled = chbTransferDemandSelectedConsumers.Enabled =
					chbSelectedConsumers.Checked = chbTransferDemandSelectedConsumers.Checked
					= parameters.CanUseSelectedConsumers;
				chbTransferDemandSelectedDemandNodes.Enabled = chbTransferDemandSelectedDemandNodes.Checked =
					chbResetAllocDemandsSelectedDemandNodes.Enabled = chbResetAllocDemandsSelectedDemandNodes.Checked
					= parameters.CanUseSelectedConnectionPoints;
			}
			// Checking these raises the bindings: the reassign panel starts enabled, and because
			// rbnUseConsumerSettings unchecks rbnUseGlobalSettings, the method combo and radius
			// start disabled.
			rbnReassignDemandZone.Checked = true;
			rbnUseConsumerSettings.Checked = true;
			// Offers only the two nearest-demand-node methods; the enum values are boxed as short
			// for the filter.
			cmbAllocationMethod.DomainValuesFilter = new object [] { (short) DemandNodeAllocationMethod.NearestDemandNode, (short) DemandNodeAllocationMethod.NearestDemandNodeOfEachType};
			// The domain and the default radius both come from the consumer field definitions of
			// the Populations element in the current project.
			IFogElement consumers = m_extension.ProjectRepository.CurrentProject.Structure [EpanetStructureConstants.Populations.ELEMENT_NAME];
			cmbAllocationMethod.Domain = consumers.Fields.FindESRIField (EpanetStructureConstants.Consumer.ALLOCATION_METHOD).
				Domain;
			nmSnappingRadius.Value = consumers.Fields.FindESRIField (EpanetStructureConstants.Consumer.SNAPPING_RADIUS).
				DefaultValue;
		}
		
		/// <summary>
		/// An empty radius box is refilled with the field's default when focus leaves it, the same
		/// value the constructor sets, so the value read on OK is not left empty.
		/// </summary>
		private void nmSnappingRadius_Leave (object sender, EventArgs e)
		{
			if (nmSnappingRadius.IsNull)
			    nmSnappingRadius.Value = ((IFogElement)m_extension.ProjectRepository.CurrentProject.Structure
				[EpanetStructureConstants.Populations.ELEMENT_NAME]).Fields.FindESRIField 
				(EpanetStructureConstants.Consumer.SNAPPING_RADIUS).DefaultValue;
		}
		
		/// <summary>
		/// The base handler runs first. The parameters are then written only when the dialog closed
		/// with OK and a parameters object was supplied.
		/// </summary>
		protected override void OnFormClosed (FormClosedEventArgs e)
		{
			base.OnFormClosed (e);
			
			if (DialogResult != DialogResult.OK || m_parameters == null)
				return;
			
			// The options of every operation are written, including those of operations not
			// chosen. The caller has to rely on the four operation flags, of which only the
			// checked radio's flag is true.
			m_parameters.ReassignFeaturesToDemandZones = rbnReassignDemandZone.Checked;
			m_parameters.Reassign.SelectedDemandZonesOnly = chbSelectedOnly.Checked;
			m_parameters.Reassign.OverrideLockedRelationships = chbOverrideLockedRelationships.Checked;
			
			m_parameters.AllocateDemandNodesToConsumers = rbnAllocateDemandNode.Checked;
			m_parameters.Allocate.SelectedConsumersOnly = chbSelectedConsumers.Checked;
			m_parameters.Allocate.UseGlobalSettings = rbnUseGlobalSettings.Checked;
			// The second argument is the fallback handed to the converter, NearestDemandNode, for
			// when the selected domain value does not give a method.
			m_parameters.Allocate.GlobalAllocationMethod = FogValuesConverter.ToEnum <DemandNodeAllocationMethod> (
				cmbAllocationMethod.SelectedDomainValue, 
				DemandNodeAllocationMethod.NearestDemandNode);
			// Copied even when consumer settings are chosen, so the global radius always holds
			// whatever the box shows.
			m_parameters.Allocate.GlobalSnappingRadius = nmSnappingRadius.DoubleValue;
			
			m_parameters.TransferDemandsToDemandNodes = rbnTransferDemand.Checked;
			m_parameters.Transfer.SelectedConsumersOnly = chbTransferDemandSelectedConsumers.Checked;
			m_parameters.Transfer.SelectedDemandNodesOnly = chbTransferDemandSelectedDemandNodes.Checked;
			
			m_parameters.ResetAllocatedDemands = rbnResetAllocatedDemands.Checked;
			m_parameters.Reset.SelectedDemandNodesOnly = chbResetAllocDemandsSelectedDemandNodes.Checked;
			m_parameters.Reset.ResetManuallyAssignedDemands = chbResetManualDemands.Checked;
		}
		
		// Clean up any resources being used.
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}
		
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent () {
			// This container owns the two FOG controls created with it below, and Dispose releases
			// them through it.
			this.components = new System.ComponentModel.Container();
			// Supplies each control's localized text, position and size through ApplyResources,
			// keyed by control name.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGEpanetAutomaticAssignDialog));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.chbSelectedOnly = new System.Windows.Forms.CheckBox();
			this.chbOverrideLockedRelationships = new System.Windows.Forms.CheckBox();
			this.pnlReassignDemandZones = new System.Windows.Forms.FlowLayoutPanel();
			this.rbnReassignDemandZone = new System.Windows.Forms.RadioButton();
			this.rbnAllocateDemandNode = new System.Windows.Forms.RadioButton();
			this.chbSelectedConsumers = new System.Windows.Forms.CheckBox();
			this.rbnUseGlobalSettings = new System.Windows.Forms.RadioButton();
			this.lblMaxSnappingRadius = new System.Windows.Forms.Label();
			this.nmSnappingRadius = new FOG.Common.FogNumericControl(this.components);
			this.lblSpatialGeocoding = new System.Windows.Forms.Label();
			this.cmbAllocationMethod = new FOG.Common.FOGDomainControl(this.components);
			this.rbnUseConsumerSettings = new System.Windows.Forms.RadioButton();
			this.rbnTransferDemand = new System.Windows.Forms.RadioButton();
			this.chbTransferDemandSelectedDemandNodes = new System.Windows.Forms.CheckBox();
			this.chbTransferDemandSelectedConsumers = new System.Windows.Forms.CheckBox();
			this.pnlTransferConsumerDemand = new System.Windows.Forms.FlowLayoutPanel();
			this.pnlAllocateDemandNode = new System.Windows.Forms.Panel();
			this.rbnResetAllocatedDemands = new System.Windows.Forms.RadioButton();
			this.pnlResetAllocatedDemands = new System.Windows.Forms.FlowLayoutPanel();
			this.chbResetAllocDemandsSelectedDemandNodes = new System.Windows.Forms.CheckBox();
			this.chbResetManualDemands = new System.Windows.Forms.CheckBox();
			// Layout of the panels and the form is suspended while controls are added and sized,
			// and resumed once at the end.
			this.pnlReassignDemandZones.SuspendLayout();
			this.pnlTransferConsumerDemand.SuspendLayout();
			this.pnlAllocateDemandNode.SuspendLayout();
			this.pnlResetAllocatedDemands.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// Clicking Cancel or OK closes the modal dialog with this result, and OnFormClosed
			// checks that result before writing any parameters.
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// chbSelectedOnly
			// 
			resources.ApplyResources(this.chbSelectedOnly, "chbSelectedOnly");
			this.chbSelectedOnly.Name = "chbSelectedOnly";
			this.chbSelectedOnly.UseVisualStyleBackColor = true;
			// 
			// chbOverrideLockedRelationships
			// 
			resources.ApplyResources(this.chbOverrideLockedRelationships, "chbOverrideLockedRelationships");
			this.chbOverrideLockedRelationships.Name = "chbOverrideLockedRelationships";
			this.chbOverrideLockedRelationships.UseVisualStyleBackColor = true;
			// 
			// pnlReassignDemandZones
			// 
			this.pnlReassignDemandZones.Controls.Add(this.chbSelectedOnly);
			this.pnlReassignDemandZones.Controls.Add(this.chbOverrideLockedRelationships);
			resources.ApplyResources(this.pnlReassignDemandZones, "pnlReassignDemandZones");
			this.pnlReassignDemandZones.Name = "pnlReassignDemandZones";
			// 
			// rbnReassignDemandZone
			// 
			resources.ApplyResources(this.rbnReassignDemandZone, "rbnReassignDemandZone");
			this.rbnReassignDemandZone.Name = "rbnReassignDemandZone";
			this.rbnReassignDemandZone.UseVisualStyleBackColor = true;
			// 
			// rbnAllocateDemandNode
			// 
			resources.ApplyResources(this.rbnAllocateDemandNode, "rbnAllocateDemandNode");
			this.rbnAllocateDemandNode.Name = "rbnAllocateDemandNode";
			this.rbnAllocateDemandNode.UseVisualStyleBackColor = true;
			// 
			// chbSelectedConsumers
			// 
			resources.ApplyResources(this.chbSelectedConsumers, "chbSelectedConsumers");
			this.chbSelectedConsumers.Name = "chbSelectedConsumers";
			this.chbSelectedConsumers.UseVisualStyleBackColor = true;
			// 
			// rbnUseGlobalSettings
			// 
			resources.ApplyResources(this.rbnUseGlobalSettings, "rbnUseGlobalSettings");
			this.rbnUseGlobalSettings.Name = "rbnUseGlobalSettings";
			this.rbnUseGlobalSettings.UseVisualStyleBackColor = true;
			// 
			// lblMaxSnappingRadius
			// 
			resources.ApplyResources(this.lblMaxSnappingRadius, "lblMaxSnappingRadius");
			this.lblMaxSnappingRadius.Name = "lblMaxSnappingRadius";
			// 
			// nmSnappingRadius
			// 
			resources.ApplyResources(this.nmSnappingRadius, "nmSnappingRadius");
			// The limits span the whole double range, so the control itself places no bound on the
			// radius.
			this.nmSnappingRadius.Max = double.MaxValue;
			this.nmSnappingRadius.Min = double.MinValue;
			this.nmSnappingRadius.Name = "nmSnappingRadius";
			// Starts empty; the constructor that takes parameters fills in the field default.
			this.nmSnappingRadius.Value = null;
			// 
			// lblSpatialGeocoding
			// 
			resources.ApplyResources(this.lblSpatialGeocoding, "lblSpatialGeocoding");
			this.lblSpatialGeocoding.Name = "lblSpatialGeocoding";
			// 
			// cmbAllocationMethod
			// 
			this.cmbAllocationMethod.CanNullValue = false;
			this.cmbAllocationMethod.Domain = null;
			this.cmbAllocationMethod.DomainNamesFilter = null;
			this.cmbAllocationMethod.DomainValuesFilter = null;
			this.cmbAllocationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAllocationMethod.FormattingEnabled = true;
			resources.ApplyResources(this.cmbAllocationMethod, "cmbAllocationMethod");
			this.cmbAllocationMethod.MaxViewNames = 8;
			this.cmbAllocationMethod.Name = "cmbAllocationMethod";
			// Starts with no selection (index -1); the domain is loaded later in the constructor.
			this.cmbAllocationMethod.SelectedDomainIndex = -1;
			this.cmbAllocationMethod.SelectedDomainName = null;
			this.cmbAllocationMethod.SelectedDomainValue = null;
			// 
			// rbnUseConsumerSettings
			// 
			resources.ApplyResources(this.rbnUseConsumerSettings, "rbnUseConsumerSettings");
			this.rbnUseConsumerSettings.Name = "rbnUseConsumerSettings";
			this.rbnUseConsumerSettings.TabStop = true;
			this.rbnUseConsumerSettings.UseVisualStyleBackColor = true;
			// 
			// rbnTransferDemand
			// 
			resources.ApplyResources(this.rbnTransferDemand, "rbnTransferDemand");
			this.rbnTransferDemand.Name = "rbnTransferDemand";
			this.rbnTransferDemand.TabStop = true;
			this.rbnTransferDemand.UseVisualStyleBackColor = true;
			// 
			// chbTransferDemandSelectedDemandNodes
			// 
			resources.ApplyResources(this.chbTransferDemandSelectedDemandNodes, "chbTransferDemandSelectedDemandNodes");
			this.chbTransferDemandSelectedDemandNodes.Name = "chbTransferDemandSelectedDemandNodes";
			this.chbTransferDemandSelectedDemandNodes.UseVisualStyleBackColor = true;
			// 
			// chbTransferDemandSelectedConsumers
			// 
			resources.ApplyResources(this.chbTransferDemandSelectedConsumers, "chbTransferDemandSelectedConsumers");
			this.chbTransferDemandSelectedConsumers.Name = "chbTransferDemandSelectedConsumers";
			this.chbTransferDemandSelectedConsumers.UseVisualStyleBackColor = true;
			// 
			// pnlTransferConsumerDemand
			// 
			this.pnlTransferConsumerDemand.Controls.Add(this.chbTransferDemandSelectedDemandNodes);
			this.pnlTransferConsumerDemand.Controls.Add(this.chbTransferDemandSelectedConsumers);
			resources.ApplyResources(this.pnlTransferConsumerDemand, "pnlTransferConsumerDemand");
			this.pnlTransferConsumerDemand.Name = "pnlTransferConsumerDemand";
			// 
			// pnlAllocateDemandNode
			// 
			this.pnlAllocateDemandNode.Controls.Add(this.nmSnappingRadius);
			this.pnlAllocateDemandNode.Controls.Add(this.lblMaxSnappingRadius);
			this.pnlAllocateDemandNode.Controls.Add(this.cmbAllocationMethod);
			this.pnlAllocateDemandNode.Controls.Add(this.rbnUseGlobalSettings);
			this.pnlAllocateDemandNode.Controls.Add(this.rbnUseConsumerSettings);
			this.pnlAllocateDemandNode.Controls.Add(this.lblSpatialGeocoding);
			this.pnlAllocateDemandNode.Controls.Add(this.chbSelectedConsumers);
			resources.ApplyResources(this.pnlAllocateDemandNode, "pnlAllocateDemandNode");
			this.pnlAllocateDemandNode.Name = "pnlAllocateDemandNode";
			// 
			// rbnResetAllocatedDemands
			// 
			resources.ApplyResources(this.rbnResetAllocatedDemands, "rbnResetAllocatedDemands");
			this.rbnResetAllocatedDemands.Name = "rbnResetAllocatedDemands";
			this.rbnResetAllocatedDemands.TabStop = true;
			this.rbnResetAllocatedDemands.UseVisualStyleBackColor = true;
			// 
			// pnlResetAllocatedDemands
			// 
			resources.ApplyResources(this.pnlResetAllocatedDemands, "pnlResetAllocatedDemands");
			this.pnlResetAllocatedDemands.Controls.Add(this.chbResetManualDemands);
			this.pnlResetAllocatedDemands.Controls.Add(this.chbResetAllocDemandsSelectedDemandNodes);
			this.pnlResetAllocatedDemands.Name = "pnlResetAllocatedDemands";
			// 
			// chbResetAllocDemandsSelectedDemandNodes
			// 
			resources.ApplyResources(this.chbResetAllocDemandsSelectedDemandNodes, "chbResetAllocDemandsSelectedDemandNodes");
			this.chbResetAllocDemandsSelectedDemandNodes.Name = "chbResetAllocDemandsSelectedDemandNodes";
			this.chbResetAllocDemandsSelectedDemandNodes.UseVisualStyleBackColor = true;
			// 
			// chbResetManualDemands
			// 
			resources.ApplyResources(this.chbResetManualDemands, "chbResetManualDemands");
			this.chbResetManualDemands.Name = "chbResetManualDemands";
			this.chbResetManualDemands.UseVisualStyleBackColor = true;
			// 
			// FOGEpanetAutomaticAssignDialog
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			// The four operation radio buttons are added straight to the form and not to a panel;
			// this is what makes them one mutually exclusive group.
			this.Controls.Add(this.pnlAllocateDemandNode);
			this.Controls.Add(this.pnlResetAllocatedDemands);
			this.Controls.Add(this.pnlTransferConsumerDemand);
			this.Controls.Add(this.rbnResetAllocatedDemands);
			this.Controls.Add(this.rbnTransferDemand);
			this.Controls.Add(this.rbnAllocateDemandNode);
			this.Controls.Add(this.rbnReassignDemandZone);
			this.Controls.Add(this.pnlReassignDemandZones);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FOGEpanetAutomaticAssignDialog";
			// Each suspended container resumes without an immediate layout, then PerformLayout
			// applies the deferred layout once.
			this.pnlReassignDemandZones.ResumeLayout(false);
			this.pnlReassignDemandZones.PerformLayout();
			this.pnlTransferConsumerDemand.ResumeLayout(false);
			this.pnlTransferConsumerDemand.PerformLayout();
			this.pnlAllocateDemandNode.ResumeLayout(false);
			this.pnlAllocateDemandNode.PerformLayout();
			this.pnlResetAllocatedDemands.ResumeLayout(false);
			this.pnlResetAllocatedDemands.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.CheckBox chbSelectedOnly;
		private System.Windows.Forms.CheckBox chbOverrideLockedRelationships;
		private System.Windows.Forms.FlowLayoutPanel pnlReassignDemandZones;
		private System.Windows.Forms.RadioButton rbnReassignDemandZone;
		private System.Windows.Forms.RadioButton rbnAllocateDemandNode;
		private System.Windows.Forms.RadioButton rbnTransferDemand;
		private System.Windows.Forms.CheckBox chbTransferDemandSelectedDemandNodes;
		private System.Windows.Forms.CheckBox chbTransferDemandSelectedConsumers;
		private System.Windows.Forms.FlowLayoutPanel pnlTransferConsumerDemand;
		private System.Windows.Forms.CheckBox chbSelectedConsumers;
		private FOG.Common.FOGDomainControl cmbAllocationMethod;
		private System.Windows.Forms.Label lblSpatialGeocoding;
		private System.Windows.Forms.Label lblMaxSnappingRadius;
		private FOG.Common.FogNumericControl nmSnappingRadius;
		private System.Windows.Forms.RadioButton rbnUseConsumerSettings;
		private System.Windows.Forms.RadioButton rbnUseGlobalSettings;
		private System.Windows.Forms.Panel pnlAllocateDemandNode;
		private System.Windows.Forms.RadioButton rbnResetAllocatedDemands;
		private System.Windows.Forms.FlowLayoutPanel pnlResetAllocatedDemands;
		private System.Windows.Forms.CheckBox chbResetAllocDemandsSelectedDemandNodes;
		private System.Windows.Forms.CheckBox chbResetManualDemands;
	}
}
