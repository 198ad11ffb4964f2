/*
 * Windows Forms property page for profile graphic elements. SetObjects picks out the selected
 * profile element and the active view, then copies the element's synchronization flags into two
 * checkboxes. Changing a checkbox marks the page dirty, and Apply writes the flags back, refreshes
 * the view and, after a replacing conversion, deletes the original element. The convert button
 * turns a convertible element into graphics in the active view, and COM registration lists the
 * page's CLSID among the frame element property pages.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.ADF.CATIDs;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Interfaces;
using FOG.GraphControls.Controls.Layout;
using FOG.GraphControls.Controls;


namespace Fog.Extension.Customization.LongitudinalProfile
{
    public abstract class ProfileElementPropertyPage : BasePropertyPage, IComEmbeddedPropertyPage, IProfileElementPropertyPage 
    {
        /// <summary>
        /// The last profile element found by SetObjects; Deactivate clears it.
        /// </summary>
        private IProfileGraphicElement m_profileElement;
        /// <summary>
        /// Active view taken from the selection set; it is used for refreshing, deleting and
        /// converting.
        /// </summary>
        private IActiveView m_activeView;
        private System.ComponentModel.IContainer components;
        private CheckBox chkLinkToData;
        private CheckBox chkLinkToExtent;
        private Button btnConvertToGraphics;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private CheckBox chkGroupGraphics;
        private CheckBox chkReplaceCurrentElement;

        /// <summary>
        /// The bitmap is named by its embedded resource path.
        /// </summary>
        protected ProfileElementPropertyPage()
        {
            InitializeComponent();

            // bitmap
            BitmapName = @"Fog.Extension.Customization.LongitudinalProfile.ProfileElementPropertyPage.bmp";

            // title
            this.m_pageTitle = @"Profile";
        }

        #region IPropertyPage Members

        /// <summary>
        /// True as soon as any object in the set is a profile graphic element; a null or empty set
        /// gives false.
        /// </summary>
        public override bool Applies(ESRI.ArcGIS.esriSystem.ISet objects)
        {
            if (objects == null || objects.Count == 0) return false;
            bool result = false;

            objects.Reset();

            object obj;
            while ((obj = objects.Next()) != null)
            {
                if (obj is IProfileGraphicElement)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// When the set holds several profile elements, the last one is kept. Setting a checkbox to
        /// a different value raises CheckedChanged, which sets m_dirtyFlag.
        /// </summary>
        public override void SetObjects(ESRI.ArcGIS.esriSystem.ISet objects)
        {
            if (objects == null || objects.Count == 0) return;

            m_profileElement = null;
            ReplaceCurrentElement = false;
            objects.Reset();

            object obj;
            while ((obj = objects.Next()) != null)
            {
                if (obj is IProfileGraphicElement)
                {
                    m_profileElement = obj as IProfileGraphicElement;
                }
                else if (obj is IActiveView)
                {
                    m_activeView = obj as IActiveView;
                }
            }

            if (m_profileElement != null)
            {
                // Both checkboxes can be edited only for independent elements; other elements show
                // both boxes checked and disabled.
                chkLinkToExtent.Enabled = m_profileElement is IIndependentProfileGraphicElement;
                chkLinkToData.Enabled = m_profileElement is IIndependentProfileGraphicElement;

                if (m_profileElement is IIndependentProfileGraphicElement)
                {
                    IIndependentProfileGraphicElement indElement = (IIndependentProfileGraphicElement)m_profileElement;
                    SynchronizeByDataset = indElement.SynchronizeByDataset;
                    // The extent box is shown checked only when the dataset is synchronized as
                    // well.
                    SynchronizeByExtent = indElement.SynchronizeByDataset && indElement.SynchronizeByExtent;
                }
                else
                {
                    SynchronizeByDataset = true;
                    SynchronizeByExtent = true;
                }
            }
        }

        public override void Deactivate()
        {
            m_profileElement = null;
        }


        /// <summary>
        /// Does nothing unless the page is dirty. An exception is reported in a message box and
        /// skips SetPageDirty(false), so the page stays dirty.
        /// </summary>
        public override void Apply()
        {
            if (m_dirtyFlag)
            {
                try
                {
                    bool existActiveView = m_activeView != null;
                    bool isIndependentElement = m_profileElement != null && m_profileElement is IIndependentProfileGraphicElement;

                    if (existActiveView)
                    {
                        m_activeView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);
                        m_activeView.ContentsChanged();
                    }

                    if (isIndependentElement)
                    {
                        IIndependentProfileGraphicElement indElement = (IIndependentProfileGraphicElement)m_profileElement;

                        indElement.SynchronizeByDataset = SynchronizeByDataset;
                        // Extent synchronization is stored only together with dataset
                        // synchronization, which matches what SetObjects displays.
                        indElement.SynchronizeByExtent = SynchronizeByDataset && SynchronizeByExtent;
                    }

                    // Set by a replacing conversion. The original element is deleted only when
                    // there is an active view and the element is independent, and the request is
                    // then cleared.
                    if (ReplaceCurrentElement)
                    {
                        if (existActiveView)
                        {
                            if (isIndependentElement)
                            {
                                ((IGraphicsContainer)m_activeView).DeleteElement((IElement)m_profileElement);
                                ReplaceCurrentElement = false;
                            }
                        }
                    }

                    SetPageDirty(false);

                }
                catch (System.Exception e)
                {
                    CommonUtils.ShowErrorMessage(this, e.Message);
                }
            }
        }

        /// <summary>
        /// Assigns the edited element's state onto the object the framework supplies, provided that
        /// object supports IClone.
        /// </summary>
        public override void QueryObject(object theObject)
        {
            IClone cloneObject = theObject as IClone;
            if (cloneObject != null && m_profileElement != null)
            {
                cloneObject.Assign((IClone)m_profileElement);
            }
        }
        #endregion

        #region IComEmbeddedPropertyPage Members

        /// <summary>
        /// These explicit interface members forward to this page's own IPropertyPageContext
        /// implementation.
        /// </summary>
        object IComEmbeddedPropertyPage.CreateCompatibleObject(object kind)
        {
            return ((IPropertyPageContext)this).CreateCompatibleObject(kind);
        }

        void IComEmbeddedPropertyPage.QueryObject(object theObject)
        {
            ((IPropertyPageContext)this).QueryObject(theObject);
        }
        #endregion


        #region IProfileElementPropertyPage Members

        public bool SynchronizeByDataset
        {
            get { return chkLinkToData.Checked; }
            set { chkLinkToData.Checked = value; }
        }

        public bool SynchronizeByExtent
        {
            get { return chkLinkToExtent.Checked; }
            set { chkLinkToExtent.Checked = value; }
        }

        #endregion

        private void chkLinkToData_CheckedChanged(object sender, EventArgs e)
        {
            m_dirtyFlag = true;
        }

        private void chkLinkToExtent_CheckedChanged(object sender, EventArgs e)
        {
            m_dirtyFlag = true;
        }

        /// <summary>
        /// Works only with an active view and an element that implements IConvertableToGraphics. A
        /// replacing conversion marks the page dirty, so the next Apply removes the original
        /// element.
        /// </summary>
        private void btnConvertToGraphics_Click(object sender, EventArgs e)
        {
            if (m_activeView != null && m_profileElement != null && m_profileElement is IConvertableToGraphics)
            {
                try
                {
                    IConvertableToGraphics convertableElement = (IConvertableToGraphics)m_profileElement;
                    ReplaceCurrentElement = chkReplaceCurrentElement.Checked;
                    FOG.GraphControls.Controls.Layout.ConvertToGraphicsSettings converSettings = new FOG.GraphControls.Controls.Layout.ConvertToGraphicsSettings()
                    {
                        GroupGraphicsElements = this.chkGroupGraphics.Checked,
                        ReplaceCurrentElement = ReplaceCurrentElement,
                    };

                    convertableElement.ConvertToGraphics(m_activeView, converSettings);
                    m_activeView.PartialRefresh(esriViewDrawPhase.esriViewGraphics, null, null);

                    if (ReplaceCurrentElement == true)
                    {
                        this.m_dirtyFlag = true;
                    }
                }
                catch (System.Exception ex)
                {
                    CommonUtils.ShowErrorMessage(this, ex.Message);
                }

            }
        }

        /// <summary>
        /// Set by the convert button; reset by SetObjects and after Apply deletes the element.
        /// </summary>
        private bool ReplaceCurrentElement { get; set; }

        /// <summary>
        /// Designer components are disposed only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileElementPropertyPage));
            this.chkLinkToData = new System.Windows.Forms.CheckBox();
            this.chkLinkToExtent = new System.Windows.Forms.CheckBox();
            this.btnConvertToGraphics = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkGroupGraphics = new System.Windows.Forms.CheckBox();
            this.chkReplaceCurrentElement = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkLinkToData
            // 
            resources.ApplyResources(this.chkLinkToData, "chkLinkToData");
            this.chkLinkToData.Name = "chkLinkToData";
            this.chkLinkToData.UseVisualStyleBackColor = true;
            this.chkLinkToData.CheckedChanged += new System.EventHandler(this.chkLinkToData_CheckedChanged);
            // 
            // chkLinkToExtent
            // 
            resources.ApplyResources(this.chkLinkToExtent, "chkLinkToExtent");
            this.chkLinkToExtent.Name = "chkLinkToExtent";
            this.chkLinkToExtent.UseVisualStyleBackColor = true;
            this.chkLinkToExtent.CheckedChanged += new System.EventHandler(this.chkLinkToExtent_CheckedChanged);
            // 
            // btnConvertToGraphics
            // 
            resources.ApplyResources(this.btnConvertToGraphics, "btnConvertToGraphics");
            this.btnConvertToGraphics.Name = "btnConvertToGraphics";
            this.btnConvertToGraphics.UseVisualStyleBackColor = true;
            this.btnConvertToGraphics.Click += new System.EventHandler(this.btnConvertToGraphics_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkLinkToExtent);
            this.groupBox1.Controls.Add(this.chkLinkToData);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkGroupGraphics);
            this.groupBox2.Controls.Add(this.chkReplaceCurrentElement);
            this.groupBox2.Controls.Add(this.btnConvertToGraphics);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // chkGroupGraphics
            // 
            resources.ApplyResources(this.chkGroupGraphics, "chkGroupGraphics");
            this.chkGroupGraphics.Checked = true;
            this.chkGroupGraphics.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGroupGraphics.Name = "chkGroupGraphics";
            this.chkGroupGraphics.UseVisualStyleBackColor = true;
            // 
            // chkReplaceCurrentElement
            // 
            resources.ApplyResources(this.chkReplaceCurrentElement, "chkReplaceCurrentElement");
            this.chkReplaceCurrentElement.Name = "chkReplaceCurrentElement";
            this.chkReplaceCurrentElement.UseVisualStyleBackColor = true;
            // 
            // ProfileElementPropertyPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "ProfileElementPropertyPage";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Register/Unregister
        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);

        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        /// <summary>
        /// The doubled braces are literal braces in string.Format, so a GUID g becomes
        /// HKEY_CLASSES_ROOT\CLSID\{g}.
        /// </summary>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            string strSubKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            FrameElementPropertyPages.Register(strSubKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string strSubKey = string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID);
            FrameElementPropertyPages.Unregister(strSubKey);
        }
        #endregion

    }


    /// <summary>
    /// Settings holder for conversion: whether the new graphics are grouped and whether they
    /// replace the current element.
    /// </summary>
    public class ConvertToGraphicsSettings :
        IConvertToGraphicsSettings
    {
        public bool ReplaceCurrentElement
        {
            get;
            set;
        }

        public bool GroupGraphicsElements
        {
            get;
            set;
        }
    }
}
