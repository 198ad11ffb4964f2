/*
 * A WinForms property page lets the user pick the direction field, the inversion field and the
 * arrow marker symbol for a direction-line renderer, inside the ArcGIS renderer dialog. The host
 * passes a set of objects to SetObjects. That method keeps the renderer and active view, fills
 * both drop-downs from the feature class's fields, and preselects the renderer's current values.
 * Any control change marks the page dirty. Apply then refreshes the view, writes the selections
 * into the renderer and clears the flag. CreateCompatibleObject wraps another renderer as the base
 * of a new one built by the subclass, and static COM functions register the page in the renderer
 * property page category.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Fog.Extension.Impl;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Properties;

namespace Fog.Extension.Customization.DirectionLine
{
    public abstract class FogDirectionLineRendererPropertyPage : BasePropertyPage, IRendererPropertyPage, IComEmbeddedPropertyPage
    {
        /// <summary>
        /// The renderer being edited. SetObjects takes it from the host's set, Apply writes the
        /// selections into it, and QueryObject copies values into it.
        /// </summary>
        private IFOGDirectionLineRenderer m_featureRenderer;
        /// <summary>
        /// Set to null at the start of each SetObjects call and in Deactivate, so Apply only
        /// refreshes a view supplied by the current SetObjects call.
        /// </summary>
        private IActiveView m_activeView;
        /// <summary>
        /// Wraps btnArrow and holds the arrow marker symbol being edited; its SymbolChanged event
        /// marks the page dirty.
        /// </summary>
        private ArrowButtonManager m_arrowSymbolButton;

        /// <summary>
        /// Each subclass names the renderer class that its page belongs to.
        /// </summary>
        public abstract UID RendererClassID { get;}
        /// <summary>
        /// Builds a default renderer; CreateCompatibleObject calls it when the object it receives
        /// is not already a direction-line renderer.
        /// </summary>
        protected abstract IFOGDirectionLineRenderer CreateRenderer();

        #region constructors
        protected FogDirectionLineRendererPropertyPage()
        {
            InitializeComponent();
            // Starts with a fresh arrow marker, so the button has a symbol even when SetObjects
            // finds no renderer.
            m_arrowSymbolButton = new ArrowButtonManager(btnArrow, this) { ArrowSymbol = new ArrowMarkerSymbolClass() };

            m_pageTitle = Resources.FLOW_DIRECTION_RENDERER_PAGE_TITLE;
            m_description = "Indicates flow direction.";
            m_rendererPropertyPageType = "Arrowed line";

            BitmapName = "Fog.Extension.Customization.DirectionLine.FOGDirectionLineRendererPropertyPageBitmap.bmp";
            // Both field selections and the arrow symbol set the dirty flag on change, and Apply
            // checks that flag before writing anything.
            cmbDirectionField.SelectedIndexChanged += SelectedFieldChanged;
            cmbInversionField.SelectedIndexChanged += SelectedFieldChanged;
            m_arrowSymbolButton.SymbolChanged += OnArrowSymbolChanged;
        }
        #endregion

        #region Event handlers

        private void SelectedFieldChanged(object sender, EventArgs e)
        {
            SetPageDirty(true);
        }

        private void OnArrowSymbolChanged(object sender, EventArgs e)
        {
            SetPageDirty(true);
        }

        #endregion

        #region IRendererPropertyPage Members

        /// <summary>
        /// Returns true at the first ILayer in the set; a null or empty set gives false.
        /// </summary>
        public override bool Applies(ISet objects)
        {
            if (objects == null || objects.Count == 0) return false;
            bool layerObjectFound = false;
            // Rewinds the set so that Next starts from the first element.
            objects.Reset();
            object obj;
            while ((obj = objects.Next()) != null)
            {
                if (obj is ILayer)
                {
                    layerObjectFound = true;
                    break;
                }
            }
            return layerObjectFound;
        }

        //Hooks the property page up with the renderer it represents
        public override void SetObjects(ISet objects)
        {
            if (objects == null || objects.Count == 0) return;
            // Set to null so that a view from an earlier call is not kept when the new set holds
            // none.
            m_activeView = null;
            IFeatureClass featureClass = null;
            //extract associated objects from the set
            objects.Reset();
            object obj;
            while ((obj = objects.Next()) != null)
            {
                if (obj is IActiveView)
                {
                    m_activeView = obj as IActiveView;
                }
                else if (obj is IFOGDirectionLineRenderer)
                {
                    m_featureRenderer = (IFOGDirectionLineRenderer)obj;
                }
                else if (obj is IFeatureClass)
                {
                    featureClass = (IFeatureClass)obj;
                }
            }

            // Without a feature class in the set, both drop-downs stay empty and the renderer's
            // current values are not shown.
            if (featureClass != null)
            {
                //initialize input controls   
                int maxWidth = 0;
                IFields fields = featureClass.Fields;
                for (int i = 0; i < fields.FieldCount; i++)
                {
                    IField field = fields.get_Field(i);
                    // Only string, text, small integer, integer and double fields are offered, and
                    // both lists get the same names in field order.
                    if (field.Type == esriFieldType.esriFieldTypeString
                        || field.Type == esriFieldType.esriFieldTypeText
                        || field.Type == esriFieldType.esriFieldTypeSmallInteger
                        || field.Type == esriFieldType.esriFieldTypeInteger
                        || field.Type == esriFieldType.esriFieldTypeDouble)
                    {
                        string fieldName = field.Name;
                        // maxWidth ends as the pixel width of the longest offered name, measured
                        // in the combo box font.
                        int width = TextRenderer.MeasureText(fieldName, cmbDirectionField.Font).Width;
                        if (width > maxWidth)
                            maxWidth = width;
                        cmbDirectionField.Items.Add(fieldName);
                        cmbInversionField.Items.Add(fieldName);
                    }
                }

                // Example: the longest name measures 250 px and DropDownWidth is 189. With more
                // items than MaxDropDownItems, both lists become 250 plus the scrollbar width;
                // otherwise they become exactly 250.
                if (maxWidth > cmbDirectionField.DropDownWidth)
                {
                    cmbDirectionField.DropDownWidth = cmbInversionField.DropDownWidth = maxWidth +
                        (cmbDirectionField.Items.Count > cmbDirectionField.MaxDropDownItems ?
                        SystemInformation.VerticalScrollBarWidth : 0);
                }

                if (m_featureRenderer != null)
                {
                    if (m_featureRenderer.DirectionField != null)
                    {
                        // FindField turns the stored name into an index, and the item is then
                        // selected by the feature class's own spelling of the name, so it matches
                        // an entry in the list. A name that is not found leaves the selection
                        // empty.
                        int fieldIndex = featureClass.FindField(m_featureRenderer.DirectionField);
                        if (fieldIndex > 0)
                        {
                            string fieldName = featureClass.Fields.get_Field(fieldIndex).Name;
                            cmbDirectionField.SelectedItem = fieldName;
                        }
                    }

                    if (m_featureRenderer.InversionField != null)
                    {
                        int fieldIndex = featureClass.FindField(m_featureRenderer.InversionField);
                        if (fieldIndex > 0)
                        {
                            string fieldName = featureClass.Fields.get_Field(fieldIndex).Name;
                            cmbInversionField.SelectedItem = fieldName;
                        }
                    }
                    // The button receives a clone, so editing the symbol on the page leaves the
                    // renderer's symbol untouched until Apply assigns it.
                    m_arrowSymbolButton.ArrowSymbol = ((IClone)m_featureRenderer.DirectedSymbol.ArrowSymbol).Clone() as IMarkerSymbol;
                }
            }
        }

        //Unload any cached data
        public override void Deactivate()
        {
            // Only the view reference is dropped; the renderer and the drop-down contents stay.
            m_activeView = null;
        }

        //Apply changes to the renderer
        public override void Apply()
        {
            // If nothing changed since the last Apply, no refresh and no write happen.
            if (m_dirtyFlag == true)
            {
                if (m_activeView != null)
                {
                    m_activeView.PartialRefresh(esriViewDrawPhase.esriViewGeography, null, null);
                    m_activeView.ContentsChanged();
                }

                if (m_featureRenderer != null)
                {
                    // A drop-down with no selection yields null, and the renderer stores that
                    // null.
                    m_featureRenderer.DirectionField = (string)cmbDirectionField.SelectedItem;
                    m_featureRenderer.InversionField = (string)cmbInversionField.SelectedItem;
                    m_featureRenderer.DirectedSymbol.ArrowSymbol = m_arrowSymbolButton.ArrowSymbol;
                }
                // Clearing the flag makes a repeated Apply without new edits do nothing.
                SetPageDirty(false);
            }
        }

        bool IRendererPropertyPage.CanEdit(IFeatureRenderer Renderer)
        {
            // Only renderers that implement IFOGDirectionLineRenderer are editable on this page.
            return Renderer is IFOGDirectionLineRenderer;
        }

        UID IRendererPropertyPage.ClassID
        {
            get
            {
                // ClassID is the page's own COM GUID in braced "B" format.
                UID uid = new UIDClass();
                uid.Value = GetType().GUID.ToString("B");
                return uid;
            }
        }

        //General property page description
        string IRendererPropertyPage.Description
        {
            get
            {
                return m_description;
            }
        }
        string IRendererPropertyPage.Name
        {
            get
            {
                return m_pageTitle;
            }
        }

        //Handle of property page image (you may return zero if you do not have one)
        int IRendererPropertyPage.PreviewImage
        {
            get
            {
                return Bitmap.Hbitmap;
            }
        }

        //Renderer type name- not shown to end user but can be referenced when styling a layer in ArcXML 
        string IRendererPropertyPage.Type
        {
            get
            {
                return m_rendererPropertyPageType;
            }
        }
        #endregion

        #region IComEmbeddedPropertyPage Members

        //Generate a compatible object  
        public override object CreateCompatibleObject(object kind)
        {
            IFOGDirectionLineRenderer featureRenderer = null;
            //create a new ArrowRenderer with default settings
            if (!(kind is IFOGDirectionLineRenderer))
            {
                // Anything that is not already a direction-line renderer is replaced by a new
                // default renderer drawing with it as its base; a matching object is returned as is.
                featureRenderer = CreateRenderer();
                // The incoming object becomes the base that the new renderer wraps; it is null
                // when the object is not a feature renderer.
                featureRenderer.BaseRenderer = kind as IFeatureRenderer;
            }
            else
            {
                featureRenderer = (IFOGDirectionLineRenderer)kind;
            }
            return featureRenderer;
        }

        //Assigns the specified object to the IComEmbeddedPropertyPage 
        public override void QueryObject(object theObject)
        {
            // Objects that are not direction-line renderers are ignored.
            IFOGDirectionLineRenderer featureRenderer = theObject as IFOGDirectionLineRenderer;
            if (featureRenderer != null)
            {
                // Copies the base renderer and both field names into the page's renderer; the
                // directed symbol is not copied here.
                m_featureRenderer.BaseRenderer = featureRenderer.BaseRenderer;
                m_featureRenderer.DirectionField = featureRenderer.DirectionField;
                m_featureRenderer.InversionField = featureRenderer.InversionField;
            }
        }
        /// <summary>
        /// The explicit interface members forward to the public overrides, so COM callers and the
        /// base class reach the same code.
        /// </summary>
        object IComEmbeddedPropertyPage.CreateCompatibleObject(object kind)
        {
            return CreateCompatibleObject(kind);
        }

        void IComEmbeddedPropertyPage.QueryObject(object theObject)
        {
            QueryObject(theObject);
        }

        #endregion

        #region ArcGIS Component Category Registration

        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction, ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region Component Category Registration

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // Doubled braces in the format string produce literal braces around the GUID, giving
            // the class's CLSID key.
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            // Adds the key to the ArcGIS renderer property page category, which lets the host list
            // this page.
            RendererPropertyPages.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            RendererPropertyPages.Unregister(regKey);
        }

        #endregion
        #endregion

        #region Disposing

        //Override the default dispose method
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            if (m_arrowSymbolButton != null)
            {
                m_arrowSymbolButton.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set once in the constructor and returned by IRendererPropertyPage.Description and Type.
        /// </summary>
        private readonly string m_description;
        private readonly string m_rendererPropertyPageType;
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components;
        private Label lblDirectionField;
        private Label lblInversionField;
        private ComboBox cmbDirectionField;
        private ComboBox cmbInversionField;
        private ToolTip toolTip1;
        private Label label1;
        private Button btnArrow;

        /// <summary>
        /// Designer-built layout: labels and drop-down lists for the two fields, tooltips that
        /// explain the value conventions, and the arrow symbol button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblDirectionField = new System.Windows.Forms.Label();
            this.lblInversionField = new System.Windows.Forms.Label();
            this.cmbDirectionField = new System.Windows.Forms.ComboBox();
            this.cmbInversionField = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnArrow = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDirectionField
            // 
            this.lblDirectionField.AutoSize = true;
            this.lblDirectionField.Location = new System.Drawing.Point(15, 36);
            this.lblDirectionField.Name = "lblDirectionField";
            this.lblDirectionField.Size = new System.Drawing.Size(71, 13);
            this.lblDirectionField.TabIndex = 0;
            this.lblDirectionField.Text = "Direction field";
            this.toolTip1.SetToolTip(this.lblDirectionField, "Field containing direction information. Nagative or \'false\' means backward direction and positive or " +
        "\'true\' - forward. Zero means no direction.");
            // 
            // lblInversionField
            // 
            this.lblInversionField.AutoSize = true;
            this.lblInversionField.Location = new System.Drawing.Point(15, 83);
            this.lblInversionField.Name = "lblInversionField";
            this.lblInversionField.Size = new System.Drawing.Size(72, 13);
            this.lblInversionField.TabIndex = 2;
            this.lblInversionField.Text = "Inversion field";
            this.toolTip1.SetToolTip(this.lblInversionField, "Optional string or nummeric field containing if the geometry of the feature goes" +
        " in the correct (\'true\', positive) or in the inversed (\'false\', zero, negative) dir" +
        "ection");
            // 
            // cmbDirectionField
            // 
            this.cmbDirectionField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDirectionField.FormattingEnabled = true;
            this.cmbDirectionField.Location = new System.Drawing.Point(119, 32);
            this.cmbDirectionField.Name = "cmbDirectionField";
            this.cmbDirectionField.Size = new System.Drawing.Size(189, 21);
            this.cmbDirectionField.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cmbDirectionField, "Field containing direction information. Nagative or \'false\' means backward direction and positive or " +
        "\'true\' - forward. Zero means no direction.");
            // 
            // cmbInversionField
            // 
            this.cmbInversionField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInversionField.FormattingEnabled = true;
            this.cmbInversionField.Location = new System.Drawing.Point(119, 79);
            this.cmbInversionField.Name = "cmbInversionField";
            this.cmbInversionField.Size = new System.Drawing.Size(189, 21);
            this.cmbInversionField.TabIndex = 3;
            this.toolTip1.SetToolTip(this.cmbInversionField, "Optional string or nummeric field containing if the geometry of the feature goes" +
        " in the correct (\'true\', positive) or in the inversed (\'false\', zero, negative) dir" +
        "ection");
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Arrow symbol";
            // 
            // btnArrow
            // 
            this.btnArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnArrow.Location = new System.Drawing.Point(120, 121);
            this.btnArrow.Name = "btnArrow";
            this.btnArrow.Size = new System.Drawing.Size(71, 31);
            this.btnArrow.TabIndex = 5;
            this.btnArrow.UseVisualStyleBackColor = true;
            // 
            // FogDirectionLineRendererPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnArrow);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbInversionField);
            this.Controls.Add(this.cmbDirectionField);
            this.Controls.Add(this.lblInversionField);
            this.Controls.Add(this.lblDirectionField);
            this.Name = "FogDirectionLineRendererPropertyPage";
            this.Size = new System.Drawing.Size(341, 224);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
