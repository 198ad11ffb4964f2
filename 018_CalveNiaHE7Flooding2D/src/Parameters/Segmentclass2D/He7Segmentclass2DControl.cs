/*
 * Windows Forms editor for the 2D segment classes of a parameter set. It shows a sorted list with
 * add, delete, rename and copy buttons, plus fields for the class ID, overflow height and
 * description of the selected item. A private mediator subclass holds the dataset and combines two
 * helpers: a list mediator for the buttons and list box, and an item-controls mediator that copies
 * values between the current item and the fields. The constructor only wires controls, and data
 * reaches the mediator in OnLoad. Whenever the current item or one of its properties changes, the
 * mediator calls back into ValidateControl, which flags a negative overflow height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;
using FOG.Project.GUI.RowProviderStrategies;
using FOG.Project.SpecificObjects.Parameters;
using FOG.Project.HystemExtran7.SpecificObjects.Parameters;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.Parameters.Segmentclass2D
{
  /// <summary>
  /// Control for editing the 2D segment classes.
  /// </summary>
  internal class He7Segmentclass2DControl : FogParameterControl, IFogParameterControlHelpCode
  {
    #region Fields

    /// <summary>
    /// Mediator for list of HE7 items and control
    /// </summary>
    private He7SegmentClass2DControlMediator m_mediator;

    /// <summary>
    /// Error provider for invalid data
    /// </summary>
    private ErrorProvider m_errorProvider;

    private IContainer components;
    private Panel panel1;
    private Button btnRename;
    private Button btnDelete;
    private Button btnAdd;
    private Label label2;
    private Label label1;
    private Label labelID;
    private TextBox textBoxWorkDirectory;
    private FogNumericControl numOverflowHeight;
    private FogNumericControl numID;
    private ListBox lbItems;
    private ImageList imageList;
    private ToolTip toolTip;
    private Button btnCopy;

    #endregion Fields

    #region Constructors and destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="He7Segmentclass2DControl"/> class.
    /// </summary>
    public He7Segmentclass2DControl()
    {
      // The designer controls must exist before the mediators below take references to them.
      InitializeComponent();

      m_errorProvider = new ErrorProvider();

      // The mediator keeps this control as its parent, so its change hooks can call the private
      // ValidateControl.
      m_mediator = new He7SegmentClass2DControlMediator(this);
      m_mediator.ListMediator = new DatasetItemListMediator<IHe7Segmentclass2D>
      {
        AddButton = btnAdd,
        DeleteButton = btnDelete,
        RenameButton = btnRename,
        CopyButton = btnCopy,
        ItemsList = lbItems,
        NameManipulationStrategy = new SimpleItemNameManipulationStrategy<IHe7Segmentclass2D>
        {
          NewNameDialogText = Resources.INPUT_NEW_ITEM_NAME
        }
      };
      // New and renamed items must have names that parse as integers from 0 to 99;
      // SegmentClassValidator enforces this.
      m_mediator.ListMediator.NameValidator = new SegmentClassValidator();

      FogDataItemControlMediator<IHe7Segmentclass2D> itemControlsMediator = new FogDataItemControlMediator<IHe7Segmentclass2D>();
      m_mediator.ItemControlsMediator = itemControlsMediator;

      // The control value is turned into text and parsed back as a nullable int; an empty control
      // sets ClassID to null.
      itemControlsMediator.BindNumericControlToProperty(numID,
        (numericControl, item) => { numericControl.Value = item.ClassID; },
        (numericControl, item) => { item.ClassID = numericControl.Value == null ? (int?)null : ((object)numericControl.Value).ToString().ConvertStringToNullable<int>(); });

      // Overflow height is copied as a nullable double with no range limit here, so a negative
      // value is only flagged by ValidateControl.
      itemControlsMediator.BindNumericControlToProperty(numOverflowHeight,
        (numericControl, item) => { numericControl.Value = item.OverflowHeight; },
        (numericControl, item) => { item.OverflowHeight = (double?)numericControl.Value; });

      // The text box textBoxWorkDirectory is bound to Description in both directions.
      itemControlsMediator.BindTextBoxToProperty(textBoxWorkDirectory,
        (textbox, item) => { textbox.Text = item.Description; },
        (textbox, item) => { item.Description = textbox.Text; });
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the image list, the tool tip and both numeric controls, because each was
      // created with it in InitializeComponent.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// DefaultItemId is handed to the mediator before it is asked to select, because the mediator
    /// performs the selection.
    /// </summary>
    protected override void SelectDefaultItem()
    {
      m_mediator.DefaultItemId = DefaultItemId;
      m_mediator.SelectDefaultItem();
    }

    /// <summary>
    /// Gets the dataset.
    /// </summary>
    private IFogUniqueIdRowProviderDataset<IHe7Segmentclass2D> Dataset
    {
      // The cast expects ParameterSet to implement IHe7Segmentclass2DParameterSet; any other set
      // causes an InvalidCastException.
      get { return ((IHe7Segmentclass2DParameterSet)ParameterSet).Dataset; }
    }

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Control.Load"></see> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      // Any failure while loading is shown to the user as the full exception text and does not
      // propagate.
      try
      {
        base.OnLoad(e);

        // The default ID, dataset and maximum ID length are assigned before Initialize, so it runs
        // with these values.
        m_mediator.DefaultItemId = DefaultItemId;
        m_mediator.Dataset = Dataset;
        m_mediator.MaxIdLength = ParameterSet.MaxIdLength;
        m_mediator.Initialize();
      }
      catch (Exception ex)
      {
        // The message box is parented to this control.
        CommonUtils.ShowErrorMessage(this, ex.ToString());
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Validates whether control is filled in correctly.
    /// </summary>
    private void ValidateControl()
    {
      // Old markers are cleared first, so a corrected value loses its error. With no current item,
      // nothing else is checked.
      m_errorProvider.Clear();
      IHe7Segmentclass2D curSegClass = m_mediator.CurrentItem;
      if (curSegClass == null) return;
      // Example: an OverflowHeight of -0.2 puts the "must be greater or equal 0" message on the
      // field, while null or 0 leave it clear.
      if (curSegClass.OverflowHeight < 0 && curSegClass.OverflowHeight != null)
        m_errorProvider.SetError(numOverflowHeight, string.Format(Resources.VALUE_MUST_BE_GREATER_OR_EQUAL, 0d));
    }

    private void numManningStrickler_TextChanged(object sender, EventArgs e)
    {

    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(He7Segmentclass2DControl));
      panel1 = new Panel();
      btnCopy = new Button();
      imageList = new ImageList(components);
      btnRename = new Button();
      btnDelete = new Button();
      btnAdd = new Button();
      label2 = new Label();
      label1 = new Label();
      labelID = new Label();
      textBoxWorkDirectory = new TextBox();
      numOverflowHeight = new FogNumericControl(components);
      numID = new FogNumericControl(components);
      lbItems = new ListBox();
      toolTip = new ToolTip(components);
      panel1.SuspendLayout();
      SuspendLayout();
      // 
      // panel1
      // 
      resources.ApplyResources(panel1, "panel1");
      panel1.Controls.Add(btnCopy);
      panel1.Controls.Add(btnRename);
      panel1.Controls.Add(btnDelete);
      panel1.Controls.Add(btnAdd);
      panel1.Name = "panel1";
      // 
      // btnCopy
      // 
      resources.ApplyResources(btnCopy, "btnCopy");
      btnCopy.ImageList = imageList;
      btnCopy.Name = "btnCopy";
      toolTip.SetToolTip(btnCopy, resources.GetString("btnCopy.ToolTip"));
      btnCopy.UseVisualStyleBackColor = true;
      // 
      // imageList
      // 
      imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
      imageList.TransparentColor = Color.FromArgb(212, 208, 200);
      imageList.Images.SetKeyName(0, "add.bmp");
      imageList.Images.SetKeyName(1, "delete.bmp");
      imageList.Images.SetKeyName(2, "movedown.bmp");
      imageList.Images.SetKeyName(3, "moveup.bmp");
      imageList.Images.SetKeyName(4, "select.bmp");
      imageList.Images.SetKeyName(5, "unselect.bmp");
      imageList.Images.SetKeyName(6, "Rename.bmp");
      imageList.Images.SetKeyName(7, "FindOnMap.bmp");
      imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
      imageList.Images.SetKeyName(9, "copy.png");
      // 
      // btnRename
      // 
      resources.ApplyResources(btnRename, "btnRename");
      btnRename.ImageList = imageList;
      btnRename.Name = "btnRename";
      toolTip.SetToolTip(btnRename, resources.GetString("btnRename.ToolTip"));
      btnRename.UseVisualStyleBackColor = true;
      // 
      // btnDelete
      // 
      resources.ApplyResources(btnDelete, "btnDelete");
      btnDelete.ImageList = imageList;
      btnDelete.Name = "btnDelete";
      toolTip.SetToolTip(btnDelete, resources.GetString("btnDelete.ToolTip"));
      btnDelete.UseVisualStyleBackColor = true;
      // 
      // btnAdd
      // 
      resources.ApplyResources(btnAdd, "btnAdd");
      btnAdd.ImageList = imageList;
      btnAdd.Name = "btnAdd";
      toolTip.SetToolTip(btnAdd, resources.GetString("btnAdd.ToolTip"));
      btnAdd.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // labelID
      // 
      resources.ApplyResources(labelID, "labelID");
      labelID.Name = "labelID";
      // 
      // textBoxWorkDirectory
      // 
      resources.ApplyResources(textBoxWorkDirectory, "textBoxWorkDirectory");
      textBoxWorkDirectory.Name = "textBoxWorkDirectory";
      // 
      // numOverflowHeight
      // 
      resources.ApplyResources(numOverflowHeight, "numOverflowHeight");
      numOverflowHeight.Max = double.MaxValue;
      numOverflowHeight.Min = double.MinValue;
      numOverflowHeight.Name = "numOverflowHeight";
      numOverflowHeight.Precision = -1;
      numOverflowHeight.Value = null;
      numOverflowHeight.TextChanged += new EventHandler(numManningStrickler_TextChanged);
      // 
      // numID
      // 
      resources.ApplyResources(numID, "numID");
      numID.Max = double.MaxValue;
      numID.Min = double.MinValue;
      numID.Name = "numID";
      numID.Precision = 0;
      numID.ReadOnly = true;
      numID.Value = null;
      // 
      // lbItems
      // 
      resources.ApplyResources(lbItems, "lbItems");
      lbItems.FormattingEnabled = true;
      lbItems.Name = "lbItems";
      lbItems.SelectionMode = SelectionMode.MultiExtended;
      lbItems.Sorted = true;
      // 
      // He7Segmentclass2DControl
      // 
      Controls.Add(panel1);
      Controls.Add(label2);
      Controls.Add(label1);
      Controls.Add(labelID);
      Controls.Add(textBoxWorkDirectory);
      Controls.Add(numOverflowHeight);
      Controls.Add(numID);
      Controls.Add(lbItems);
      Name = "He7Segmentclass2DControl";
      resources.ApplyResources(this, "$this");
      panel1.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    #region IFogParameterControlHelpCode Members

    /// <summary>
    /// Help topic code reported for this editor.
    /// </summary>
    public FogHelpCodes HelpCode
    {
      get { return FogHelpCodes.HE7_2D_SEGMENTCLASS; }
    }

    #endregion

    #region Nested types

    /// <summary>
    /// Mediator that intercepts item changes and validates the parent control.
    /// </summary>
    private class He7SegmentClass2DControlMediator : FogParametersListToControlMediator<IHe7Segmentclass2D>
    {
      /// <summary>
      /// Parent
      /// </summary>
      private He7Segmentclass2DControl m_parent;

      /// <summary>
      /// Initializes a new instance of the <see cref="He7SegmentClass2DControlMediator"/> class.
      /// </summary>
      /// <param name="parent">The parent.</param>
      public He7SegmentClass2DControlMediator(He7Segmentclass2DControl parent)
      {
        m_parent = parent;
      }

      /// <summary>
      /// Called when an item is changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
      protected override void OnItemChanged(object sender, EventArgs e)
      {
        // Base handling runs first, then the parent re-validates the item that is now current.
        base.OnItemChanged(sender, e);
        m_parent.ValidateControl();
      }

      /// <summary>
      /// Called when an item's property is changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
      protected override void OnItemPropertyChanged(object sender, EventArgs e)
      {
        // Every property edit on the current item re-runs validation, so the error marker follows
        // each change.
        base.OnItemPropertyChanged(sender, e);
        m_parent.ValidateControl();
      }
    }

    #endregion
  }
}
