/*
 * Builds and runs an editing panel for a reservoir object in an EPANET model, on top of
 * FogObjectControl. The constructor binds each input control to a named object property through
 * data-control strategies, hands the object to base.Init, and then adjusts the controls for group
 * or single-item editing. It listens to editor start and stop events so that the convert buttons
 * and links follow the workspace edit state. It also listens to the time-series editor so that the
 * pattern list refills. Dispose detaches these handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;
using FOG.Project.Objects;
namespace FOG.Project.FOG4Epanet
{
	internal sealed class EpanetReservoirControl : FogObjectControl
	{
		private IContainer components;
		private ImageList imageList1;
		private Label label8;
		private Label label31;
		private FOGDomainControl cmbDemandZone;
		private TabPage tbpReservoir;
		private TextBox txtComment;
		private Label label3;
		private TabPage tbpResult;
		private GroupBox groupBox1;
		private CheckBox chcLockDemandZone;
		private TabControl tbc;
		private FOGDomainControl cmbDataOriginSource;
		private Label label21;
		private FOGDomainControl cmbHeadStatus;
		private FogNumericControl nmTotalHead;
		private Label label20;
		private TextBox txtManholeComment;
		private Label label16;
		private Label label29;
		private FogNumericControl nmInitialQuality;
		private ImageList imageList2;
		private FogNumericControl nmInitialSourceQuality;
		private Label label23;
		private Button bttManholeIDFind;
		private Button bttConvertToNode;
		private Button bttConvertToTank;
		private Label label30;
		private LinkLabel lnkConvertToNode;
		private GroupBox grpWaterQuality;
		private Label label28;
		private LinkLabel lnkConvertToTank;
		private TextBox txtReservoirID;
		private Label label1;
		private Button bttPatternIDEdit;
		private FOGEpanetObjectResultControl pnResult;
		private FOGTableFieldControl cmbPatternID;
		public EpanetReservoirControl()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Chains to the parameterless constructor so that every designer control exists before a
		/// strategy below refers to it.
		/// </summary>
		public EpanetReservoirControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
			: this()
		{
			this.InitializeControlBindingToElement(objectGroupFactory, groupName);
			base.AddControlStrategy(new FogDataControlStrategy(StructureConstants.Reservoirs.RESERVOIR_ID, FogObjectPropertyType.String, this.txtReservoirID));
			base.AddControlStrategy(new FogDataControlStrategy("ManholeComment", FogObjectPropertyType.String, this.txtManholeComment));
			base.AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Reservoirs.COMMENT, FogObjectPropertyType.String, this.txtComment));
			base.AddControlStrategy(new FogDataControlStrategy("TotalHead", FogObjectPropertyType.Single, this.nmTotalHead));
			base.AddControlStrategy(new FogDataControlStrategy("HeadStatus", FogObjectPropertyType.Short, this.cmbHeadStatus));
			base.AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Reservoirs.DATA_ORIGIN_SOURCE, FogObjectPropertyType.Short, this.cmbDataOriginSource));
			base.AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Reservoirs.INITIAL_QUALITY, FogObjectPropertyType.Single, this.nmInitialQuality));
			base.AddControlStrategy(new FogDataControlStrategy(EpanetStructureConstants.Reservoirs.INITIAL_SOURCE_QUALITY, FogObjectPropertyType.Single, this.nmInitialSourceQuality));
			// The pattern field is bound as a table field, and its lookup ties the edit button to
			// the time-series element.
			FogDataControlStrategy fogDataControlStrategy = new FogDataControlStrategy(EpanetStructureConstants.Reservoirs.PATTERN_ID, FogObjectPropertyType.TableField, this.cmbPatternID);
			fogDataControlStrategy.Lookup = new FogControlLookupSource(StructureConstants.TimeSeries.ELEMENT_NAME, this.bttPatternIDEdit);
			base.AddControlStrategy(fogDataControlStrategy);
			// Links the find button to the manholes element, keyed on the reservoir ID property.
			base.AddControlStrategy(new FogFindControlStrategy(StructureConstants.Reservoirs.RESERVOIR_ID, StructureConstants.Manholes.ELEMENT_NAME, this.bttManholeIDFind));
			// Limits the pattern list to time-series rows whose TYPE field, resolved to its ESRI
			// index, equals 2.
			this.cmbPatternID.AddSimpleFilter<short>(objectGroupFactory.Project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME].Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), 2);
			// Every strategy is registered before the object is passed to base.Init.
			base.Init(fogObject);
			this.SubmitToEditorEvents();
			// In group editing the per-object fields and the find button are locked, and the
			// results tab is removed.
			if (base.IsGroupEditing)
			{
				this.txtReservoirID.Enabled = false;
				this.txtManholeComment.Enabled = false;
				this.nmTotalHead.Enabled = false;
				this.cmbHeadStatus.Enabled = false;
				this.bttManholeIDFind.Enabled = false;
				this.tbc.TabPages.Remove(this.tbpResult);
			}
			// The total head display precision comes from the project's network-level precision
			// setting.
			this.nmTotalHead.Precision = objectGroupFactory.Project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
			if (base.IsSingleItemEditing)
			{
				this.pnResult.FOGObject = fogObject;
				ICalveNia project = this.m_object.Group.GroupFactory.Project;
				EpanetSimulationResults results = ((EpanetSimulation)project.Structure.Simulation).Results;
				// IndexOf returns -1 when the results tab was removed, so the tab is selected only
				// if it is still present and the simulation has results.
				int resultTabIndex = this.tbc.TabPages.IndexOf(this.tbpResult);
				if (resultTabIndex > -1 && results != null)
				{
					this.tbc.SelectedIndex = resultTabIndex;
				}
			}
			// Any failure while subscribing is swallowed, so the panel still opens, but the
			// pattern list then won't refill on time-series changes.
			try
			{
				base.ObjectGroupFactory.Project.Structure.TimeSeriesSet.Editor.OnChangeDatabase += new DatasetChanged(this.OnTimeSeriesChanged);
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Sets the convert controls from the workspace's current edit state first, because the
		/// start and stop events only report later changes.
		/// </summary>
		private void SubmitToEditorEvents()
		{
			IFogExtension extension = base.ObjectGroupFactory.Project.ConfigurationManager.Extension;
			ApplicationContext applicationContext = new ApplicationContext(extension.Application);
			this.CheckEditStatus(applicationContext.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));
			IFogEditorEvents editorEvents = extension.Editor.EditorEvents;
			editorEvents.OnStartEditing += new IFOGEditorEvents_OnStartEditingEventHandler(this.OnStartEditing);
			editorEvents.OnStopEditing += new IFOGEditorEvents_OnStopEditingEventHandler(this.OnStopEditing);
		}
		/// <summary>
		/// Both arguments are ignored, so any time-series change refills the whole pattern list.
		/// </summary>
		private void OnTimeSeriesChanged(short type, string guid)
		{
			this.cmbPatternID.FillValues();
		}
		private void OnStartEditing()
		{
			this.CheckEditStatus(true);
		}
		private void OnStopEditing(bool save)
		{
			this.CheckEditStatus(false);
		}
		/// <summary>
		/// Enables or disables all four convert controls together, keeping each button in step with
		/// its link.
		/// </summary>
		private void CheckEditStatus(bool edit)
		{
			this.bttConvertToNode.Enabled = edit;
			this.lnkConvertToNode.Enabled = edit;
			this.bttConvertToTank.Enabled = edit;
			this.lnkConvertToTank.Enabled = edit;
		}
		private void bttConvertToNode_Click(object sender, EventArgs e)
		{
			this.ConvertToManhole();
		}
		private void lnkConvertToNode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.ConvertToManhole();
		}
		/// <summary>
		/// For a single object the conversion happens at once through the object itself. In group
		/// editing the Node target is only stored in the group parameters, and a notice names the
		/// target layer. Any exception is shown to the user with its full text.
		/// </summary>
		private void ConvertToManhole()
		{
			try
			{
				if (base.IsSingleItemEditing)
				{
					((EpanetReservoirObject)this.m_object).ConvertTo(StructureConstants.Manholes.ELEMENT_NAME);
				}
				else
				{
					base.UpdateGroupParameter(delegate(IFogGroupEditedObjectParameters p)
					{
						((IEpanetGroupEditedObjectParameters)p).ConvertToPointStructureType = new EpanetManholeStructureType?(EpanetManholeStructureType.Node);
					});
					CommonUtils.ShowInfoMessage(this, string.Format(Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, base.Structure[StructureConstants.Manholes.ELEMENT_NAME].LayerName));
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}
		private void bttConvertToTank_Click(object sender, EventArgs e)
		{
			this.ConvertToTank();
		}
		private void lnkConvertToTank_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.ConvertToTank();
		}
		/// <summary>
		/// Follows the same path as ConvertToManhole, but with the tank element and the Tank target
		/// type.
		/// </summary>
		private void ConvertToTank()
		{
			try
			{
				if (base.IsSingleItemEditing)
				{
					((EpanetReservoirObject)this.m_object).ConvertTo(EpanetStructureConstants.Tanks.ELEMENT_NAME);
				}
				else
				{
					base.UpdateGroupParameter(delegate(IFogGroupEditedObjectParameters p)
					{
						((IEpanetGroupEditedObjectParameters)p).ConvertToPointStructureType = new EpanetManholeStructureType?(EpanetManholeStructureType.Tank);
					});
					CommonUtils.ShowInfoMessage(this, string.Format(Resources.ITEMS_CONVERTION_WARNING_TEMPLATE, base.Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME].LayerName));
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(this, ex.ToString());
			}
		}
		/// <summary>
		/// Detaches the time-series and editor handlers only when disposing and when designer
		/// components exist. Any exception during this is discarded, and base.Dispose runs in every
		/// case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
				try
				{
					if (base.ObjectGroupFactory != null)
					{
						base.ObjectGroupFactory.Project.Structure.TimeSeriesSet.Editor.OnChangeDatabase -= new DatasetChanged(this.OnTimeSeriesChanged);
					}
					IFogEditorEvents editorEvents = base.ObjectGroupFactory.Project.ConfigurationManager.Extension.Editor.EditorEvents;
					editorEvents.OnStartEditing -= new IFOGEditorEvents_OnStartEditingEventHandler(this.OnStartEditing);
					editorEvents.OnStopEditing -= new IFOGEditorEvents_OnStopEditingEventHandler(this.OnStopEditing);
				}
				catch (Exception)
				{
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Creates the designer controls, applies their localized resources, nests them in tabs and
		/// group boxes, and wires the convert click handlers. It must run before the constructor
		/// binds strategies to these fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(EpanetReservoirControl));
			this.imageList1 = new ImageList(this.components);
			this.label8 = new Label();
			this.label31 = new Label();
			this.cmbDemandZone = new FOGDomainControl(this.components);
			this.tbpReservoir = new TabPage();
			this.cmbPatternID = new FOGTableFieldControl(this.components);
			this.bttPatternIDEdit = new Button();
			this.txtComment = new TextBox();
			this.label3 = new Label();
			this.tbpResult = new TabPage();
			this.pnResult = new FOGEpanetObjectResultControl();
			this.groupBox1 = new GroupBox();
			this.chcLockDemandZone = new CheckBox();
			this.tbc = new TabControl();
			this.cmbDataOriginSource = new FOGDomainControl(this.components);
			this.label21 = new Label();
			this.cmbHeadStatus = new FOGDomainControl(this.components);
			this.nmTotalHead = new FogNumericControl(this.components);
			this.label20 = new Label();
			this.txtManholeComment = new TextBox();
			this.label16 = new Label();
			this.label29 = new Label();
			this.nmInitialQuality = new FogNumericControl(this.components);
			this.imageList2 = new ImageList(this.components);
			this.nmInitialSourceQuality = new FogNumericControl(this.components);
			this.label23 = new Label();
			this.bttManholeIDFind = new Button();
			this.bttConvertToNode = new Button();
			this.bttConvertToTank = new Button();
			this.label30 = new Label();
			this.lnkConvertToNode = new LinkLabel();
			this.grpWaterQuality = new GroupBox();
			this.label28 = new Label();
			this.lnkConvertToTank = new LinkLabel();
			this.txtReservoirID = new TextBox();
			this.label1 = new Label();
			this.tbpReservoir.SuspendLayout();
			this.tbpResult.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tbc.SuspendLayout();
			this.grpWaterQuality.SuspendLayout();
			base.SuspendLayout();
			this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "find.png");
			this.imageList1.Images.SetKeyName(1, "edit.png");
			this.imageList1.Images.SetKeyName(2, "delete.png");
			componentResourceManager.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			componentResourceManager.ApplyResources(this.label31, "label31");
			this.label31.Name = "label31";
			this.cmbDemandZone.CanNullValue = false;
			this.cmbDemandZone.Domain = null;
			this.cmbDemandZone.DomainNamesFilter = null;
			this.cmbDemandZone.DomainValuesFilter = null;
			this.cmbDemandZone.DropDownStyle = ComboBoxStyle.DropDownList;
			componentResourceManager.ApplyResources(this.cmbDemandZone, "cmbDemandZone");
			this.cmbDemandZone.FormattingEnabled = true;
			this.cmbDemandZone.MaxViewNames = 8;
			this.cmbDemandZone.Name = "cmbDemandZone";
			this.cmbDemandZone.SelectedDomainIndex = -1;
			this.cmbDemandZone.SelectedDomainName = null;
			this.cmbDemandZone.SelectedDomainValue = null;
			this.tbpReservoir.Controls.Add(this.cmbPatternID);
			this.tbpReservoir.Controls.Add(this.bttPatternIDEdit);
			this.tbpReservoir.Controls.Add(this.label8);
			this.tbpReservoir.Controls.Add(this.txtComment);
			this.tbpReservoir.Controls.Add(this.label3);
			componentResourceManager.ApplyResources(this.tbpReservoir, "tbpReservoir");
			this.tbpReservoir.Name = "tbpReservoir";
			this.tbpReservoir.UseVisualStyleBackColor = true;
			this.cmbPatternID.CanNullValue = false;
			this.cmbPatternID.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbPatternID.FormattingEnabled = true;
			this.cmbPatternID.IDFieldIndex = -1;
			componentResourceManager.ApplyResources(this.cmbPatternID, "cmbPatternID");
			this.cmbPatternID.Name = "cmbPatternID";
			this.cmbPatternID.NullValue = "<null>";
			this.cmbPatternID.SelectedID = null;
			this.cmbPatternID.SelectedOID = -1;
			this.cmbPatternID.Table = null;
			this.cmbPatternID.ValueFieldIndex = -1;
			componentResourceManager.ApplyResources(this.bttPatternIDEdit, "bttPatternIDEdit");
			this.bttPatternIDEdit.ImageList = this.imageList1;
			this.bttPatternIDEdit.Name = "bttPatternIDEdit";
			this.bttPatternIDEdit.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.txtComment, "txtComment");
			this.txtComment.Name = "txtComment";
			componentResourceManager.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.tbpResult.Controls.Add(this.pnResult);
			componentResourceManager.ApplyResources(this.tbpResult, "tbpResult");
			this.tbpResult.Name = "tbpResult";
			this.tbpResult.UseVisualStyleBackColor = true;
			this.pnResult.FOGObject = null;
			componentResourceManager.ApplyResources(this.pnResult, "pnResult");
			this.pnResult.Name = "pnResult";
			this.groupBox1.Controls.Add(this.chcLockDemandZone);
			this.groupBox1.Controls.Add(this.label31);
			this.groupBox1.Controls.Add(this.cmbDemandZone);
			componentResourceManager.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			componentResourceManager.ApplyResources(this.chcLockDemandZone, "chcLockDemandZone");
			this.chcLockDemandZone.Name = "chcLockDemandZone";
			this.chcLockDemandZone.UseVisualStyleBackColor = true;
			this.tbc.Controls.Add(this.tbpReservoir);
			this.tbc.Controls.Add(this.tbpResult);
			componentResourceManager.ApplyResources(this.tbc, "tbc");
			this.tbc.Name = "tbc";
			this.tbc.SelectedIndex = 0;
			this.cmbDataOriginSource.CanNullValue = false;
			this.cmbDataOriginSource.Domain = null;
			this.cmbDataOriginSource.DomainNamesFilter = null;
			this.cmbDataOriginSource.DomainValuesFilter = null;
			this.cmbDataOriginSource.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbDataOriginSource.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.cmbDataOriginSource, "cmbDataOriginSource");
			this.cmbDataOriginSource.MaxViewNames = 8;
			this.cmbDataOriginSource.Name = "cmbDataOriginSource";
			this.cmbDataOriginSource.SelectedDomainIndex = -1;
			this.cmbDataOriginSource.SelectedDomainName = null;
			this.cmbDataOriginSource.SelectedDomainValue = null;
			componentResourceManager.ApplyResources(this.label21, "label21");
			this.label21.Name = "label21";
			this.cmbHeadStatus.CanNullValue = false;
			this.cmbHeadStatus.Domain = null;
			this.cmbHeadStatus.DomainNamesFilter = null;
			this.cmbHeadStatus.DomainValuesFilter = null;
			this.cmbHeadStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbHeadStatus.FormattingEnabled = true;
			componentResourceManager.ApplyResources(this.cmbHeadStatus, "cmbHeadStatus");
			this.cmbHeadStatus.MaxViewNames = 8;
			this.cmbHeadStatus.Name = "cmbHeadStatus";
			this.cmbHeadStatus.SelectedDomainIndex = -1;
			this.cmbHeadStatus.SelectedDomainName = null;
			this.cmbHeadStatus.SelectedDomainValue = null;
			this.nmTotalHead.DataType = FogNumericControl.NumericType.Single;
			this.nmTotalHead.Editable = true;
			componentResourceManager.ApplyResources(this.nmTotalHead, "nmTotalHead");
			this.nmTotalHead.Max = Double.MaxValue;
			this.nmTotalHead.Min = Double.MinValue;
			this.nmTotalHead.Name = "nmTotalHead";
			this.nmTotalHead.Value = null;
			componentResourceManager.ApplyResources(this.label20, "label20");
			this.label20.Name = "label20";
			componentResourceManager.ApplyResources(this.txtManholeComment, "txtManholeComment");
			this.txtManholeComment.Name = "txtManholeComment";
			componentResourceManager.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			componentResourceManager.ApplyResources(this.label29, "label29");
			this.label29.Name = "label29";
			this.nmInitialQuality.DataType = FogNumericControl.NumericType.Single;
			this.nmInitialQuality.Editable = true;
			componentResourceManager.ApplyResources(this.nmInitialQuality, "nmInitialQuality");
			this.nmInitialQuality.Max = Double.MaxValue;
			this.nmInitialQuality.Min = Double.MinValue;
			this.nmInitialQuality.Name = "nmInitialQuality";
			this.nmInitialQuality.Value = null;
			this.imageList2.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList2.ImageStream");
			this.imageList2.TransparentColor = Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "find.png");
			this.imageList2.Images.SetKeyName(1, "edit.png");
			this.imageList2.Images.SetKeyName(2, "delete.png");
			this.nmInitialSourceQuality.DataType = FogNumericControl.NumericType.Single;
			this.nmInitialSourceQuality.Editable = true;
			componentResourceManager.ApplyResources(this.nmInitialSourceQuality, "nmInitialSourceQuality");
			this.nmInitialSourceQuality.Max = Double.MaxValue;
			this.nmInitialSourceQuality.Min = Double.MinValue;
			this.nmInitialSourceQuality.Name = "nmInitialSourceQuality";
			this.nmInitialSourceQuality.Value = null;
			componentResourceManager.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			componentResourceManager.ApplyResources(this.bttManholeIDFind, "bttManholeIDFind");
			this.bttManholeIDFind.ImageList = this.imageList2;
			this.bttManholeIDFind.Name = "bttManholeIDFind";
			this.bttManholeIDFind.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.bttConvertToNode, "bttConvertToNode");
			this.bttConvertToNode.Name = "bttConvertToNode";
			this.bttConvertToNode.UseVisualStyleBackColor = true;
			this.bttConvertToNode.Click += new EventHandler(this.bttConvertToNode_Click);
			componentResourceManager.ApplyResources(this.bttConvertToTank, "bttConvertToTank");
			this.bttConvertToTank.Name = "bttConvertToTank";
			this.bttConvertToTank.UseVisualStyleBackColor = true;
			this.bttConvertToTank.Click += new EventHandler(this.bttConvertToTank_Click);
			componentResourceManager.ApplyResources(this.label30, "label30");
			this.label30.Name = "label30";
			componentResourceManager.ApplyResources(this.lnkConvertToNode, "lnkConvertToNode");
			this.lnkConvertToNode.Name = "lnkConvertToNode";
			this.lnkConvertToNode.TabStop = true;
			this.lnkConvertToNode.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkConvertToNode_LinkClicked);
			this.grpWaterQuality.Controls.Add(this.nmInitialSourceQuality);
			this.grpWaterQuality.Controls.Add(this.label29);
			this.grpWaterQuality.Controls.Add(this.nmInitialQuality);
			this.grpWaterQuality.Controls.Add(this.label28);
			componentResourceManager.ApplyResources(this.grpWaterQuality, "grpWaterQuality");
			this.grpWaterQuality.Name = "grpWaterQuality";
			this.grpWaterQuality.TabStop = false;
			componentResourceManager.ApplyResources(this.label28, "label28");
			this.label28.Name = "label28";
			componentResourceManager.ApplyResources(this.lnkConvertToTank, "lnkConvertToTank");
			this.lnkConvertToTank.Name = "lnkConvertToTank";
			this.lnkConvertToTank.TabStop = true;
			this.lnkConvertToTank.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkConvertToTank_LinkClicked);
			componentResourceManager.ApplyResources(this.txtReservoirID, "txtReservoirID");
			this.txtReservoirID.Name = "txtReservoirID";
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.tbc);
			base.Controls.Add(this.cmbDataOriginSource);
			base.Controls.Add(this.label21);
			base.Controls.Add(this.cmbHeadStatus);
			base.Controls.Add(this.nmTotalHead);
			base.Controls.Add(this.label20);
			base.Controls.Add(this.txtManholeComment);
			base.Controls.Add(this.label16);
			base.Controls.Add(this.label23);
			base.Controls.Add(this.bttManholeIDFind);
			base.Controls.Add(this.bttConvertToNode);
			base.Controls.Add(this.bttConvertToTank);
			base.Controls.Add(this.label30);
			base.Controls.Add(this.lnkConvertToNode);
			base.Controls.Add(this.grpWaterQuality);
			base.Controls.Add(this.lnkConvertToTank);
			base.Controls.Add(this.txtReservoirID);
			base.Controls.Add(this.label1);
			base.Name = "EpanetReservoirControl";
			this.tbpReservoir.ResumeLayout(false);
			this.tbpReservoir.PerformLayout();
			this.tbpResult.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tbc.ResumeLayout(false);
			this.grpWaterQuality.ResumeLayout(false);
			this.grpWaterQuality.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
