/*
 * Adapts a WinForms UserControl into an ArcGIS property page that can be hosted through three COM
 * interfaces: IComPropertyPage, IComPropertyPage2 and IPropertyPageContext. IComPropertyPage
 * carries the real behaviour. The other two interfaces cast to it and forward, so a derived page
 * overrides the public virtual members once and the change takes effect on every interface.
 * Derived pages report edits through SetPageDirty, which raises PageChanged on the site that the
 * host assigns. Activation clears the dirty state and hands back the control's window handle, so
 * the host can embed the page.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Common
{
    public class BasePropertyPage : UserControl, IComPropertyPage, IComPropertyPage2, IPropertyPageContext
    {
        #region FIELDS

        /// <summary>
        /// Returned by Title on both page interfaces; it holds whatever the host or a derived page
        /// assigns.
        /// </summary>
        protected string m_pageTitle;
        protected FogBitmap m_bitmap = null;
        /// <summary>
        /// Stays empty until a derived page assigns BitmapName.
        /// </summary>
        private string m_bitmapName = string.Empty;
        /// <summary>
        /// Set by the host through either PageSite setter; until then, SetPageDirty changes the
        /// flag without notifying anyone.
        /// </summary>
        protected IComPropertyPageSite m_pageSite = null;
        protected bool m_dirtyFlag = false;
        private System.ComponentModel.IContainer components;

        #endregion

        #region CONSTRUCTORS
        protected BasePropertyPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The page bitmap is released here, at finalization; Dispose(bool) below only disposes the
        /// designer container.
        /// </summary>
        ~BasePropertyPage()
        {
            if (m_bitmap != null)
                m_bitmap.Dispose();

            m_bitmap = null;
        }

        #endregion

        /// <summary>
        /// Manifest name of the page's image; setting it loads the image into <see cref="Bitmap"/>
        /// from the page's assembly (or its base type's).
        /// </summary>
        protected string BitmapName
        {
            get { return m_bitmapName; }
            set
            {
                m_bitmapName = value;
                // The FogBitmap is created on the first assignment and reused on later ones, so
                // each new name reloads into the same instance.
                if (m_bitmap == null)
                    m_bitmap = new FogBitmap();
                m_bitmap.LoadFromAssemblyHierarchy(GetType(), m_bitmapName);
            }
        }

        protected FogBitmap Bitmap
        {
            get { return m_bitmap; }
        }

        /// <summary>
        /// Acts only when the flag actually changes. The site hears about it only on a
        /// clean-to-dirty transition, so clearing the flag never raises PageChanged.
        /// </summary>
        protected void SetPageDirty(bool dirty)
        {
            if (m_dirtyFlag != dirty)
            {
                m_dirtyFlag = dirty;

                // Going from false to true with a site attached calls PageChanged once; further
                // SetPageDirty(true) calls do nothing until the flag is cleared.
                if (m_pageSite != null && m_dirtyFlag)
                    m_pageSite.PageChanged();
            }
        }

        #region IComPropertyPage Members

        string IComPropertyPage.Title
        {
            get { return m_pageTitle; }
            set { m_pageTitle = value; }
        }

        int IComPropertyPage.Width
        {
            // Reports the current size of the UserControl, so the page's designed size is what the
            // host lays out.
            get { return this.Width; }
        }

        int IComPropertyPage.Height
        {
            get { return this.Height; }
        }

        IComPropertyPageSite IComPropertyPage.PageSite
        {
            set { m_pageSite = value; }
        }

        /// <summary>
        /// Defaults to false, so a page that does not override Applies is never offered for any
        /// object set.
        /// </summary>
        public virtual bool Applies(ISet objects)
        {
            return false;
        }

        public virtual void SetObjects(ISet objects)
        {
        }

        bool IComPropertyPage.IsPageDirty
        {
            get { return m_dirtyFlag; }
        }

        /// <summary>
        /// Clears dirty without notifying the site, then returns the control's window handle as a
        /// 32-bit int. Reading Handle forces the window to be created if it does not exist yet.
        /// </summary>
        int IComPropertyPage.Activate()
        {
            SetPageDirty(false);
            return this.Handle.ToInt32();
        }

        public virtual void Deactivate()
        {
        }

        public virtual void Apply()
        {
        }

        /// <summary>
        /// Rolls back only the dirty flag; field values a derived page changed are not restored
        /// here.
        /// </summary>
        public void Cancel()
        {
            //Rollback changes
            if (m_dirtyFlag)
                SetPageDirty(false);
        }

        void IComPropertyPage.Show()
        {
            this.Show();
        }

        void IComPropertyPage.Hide()
        {
            this.Hide();
        }

        string IComPropertyPage.HelpFile
        {
            get { return string.Empty; }
        }

        int IComPropertyPage.get_HelpContextID(int controlID)
        {
            return 0;
        }

        /// <summary>
        /// Always reports 0 and ignores assignment unless a derived page overrides it; the
        /// IComPropertyPage2 and IPropertyPageContext priorities read this value.
        /// </summary>
        public virtual int Priority
        {
            get { return 0; }
            set { }
        }

        #endregion

        #region IComPropertyPage2 Members

        /// <summary>
        /// Each IComPropertyPage2 member below casts to IComPropertyPage. Calls therefore reach the
        /// public virtual implementations, and overrides in derived pages apply here too.
        /// </summary>
        int IComPropertyPage2.Activate()
        {
            return ((IComPropertyPage)this).Activate();
        }

        bool IComPropertyPage2.Applies(ISet objects)
        {
            return ((IComPropertyPage)this).Applies(objects);
        }

        void IComPropertyPage2.Apply()
        {
            ((IComPropertyPage)this).Apply();
        }

        void IComPropertyPage2.Cancel()
        {
            ((IComPropertyPage)this).Cancel();
        }

        void IComPropertyPage2.Deactivate()
        {
            ((IComPropertyPage)this).Deactivate();
        }

        int IComPropertyPage2.Height
        {
            get { return ((IComPropertyPage)this).Height; }
        }

        string IComPropertyPage2.HelpFile
        {
            get { return ((IComPropertyPage)this).HelpFile; }
        }

        void IComPropertyPage2.Hide()
        {
            ((IComPropertyPage)this).Hide();
        }

        bool IComPropertyPage2.IsPageDirty
        {
            get { return ((IComPropertyPage)this).IsPageDirty; }
        }

        IComPropertyPageSite IComPropertyPage2.PageSite
        {
            set { ((IComPropertyPage)this).PageSite = value; }
        }

        int IComPropertyPage2.Priority
        {
            get { return ((IComPropertyPage)this).Priority; }
            set { ((IComPropertyPage)this).Priority = value; }
        }

        /// <summary>
        /// Always allows cancelling.
        /// </summary>
        bool IComPropertyPage2.QueryCancel()
        {
            return true;
        }

        void IComPropertyPage2.SetObjects(ISet objects)
        {
            ((IComPropertyPage)this).SetObjects(objects);
        }

        void IComPropertyPage2.Show()
        {
            ((IComPropertyPage)this).Show();
        }

        string IComPropertyPage2.Title
        {
            get { return ((IComPropertyPage)this).Title; }
            set { ((IComPropertyPage)this).Title = value; }
        }

        int IComPropertyPage2.Width
        {
            get { return ((IComPropertyPage)this).Width; }
        }

        int IComPropertyPage2.get_HelpContextID(int controlID)
        {
            return ((IComPropertyPage)this).get_HelpContextID(controlID);
        }

        #endregion

        #region IPropertyPageContext Members

        /// <summary>
        /// Expects an object array. Each element is copied into a new SetClass, and the result goes
        /// to the same Applies used by the other interfaces.
        /// </summary>
        bool IPropertyPageContext.Applies(object unkArray)
        {
            ISet objSet = new SetClass();

            object[] arr = (object[])unkArray;
            foreach (object o in arr)
                objSet.Add(o);

            return ((IComPropertyPage)this).Applies(objSet);
        }

        void IPropertyPageContext.Cancel()
        {
            ((IComPropertyPage)this).Cancel();
        }

        /// <summary>
        /// Default yields no object for any kind.
        /// </summary>
        public virtual object CreateCompatibleObject(object kind)
        {
            return null;
        }

        string IPropertyPageContext.GetHelpFile(int controlID)
        {
            return string.Empty;
        }

        int IPropertyPageContext.GetHelpId(int controlID)
        {
            return ((IComPropertyPage)this).get_HelpContextID(controlID);
        }

        int IPropertyPageContext.Priority
        {
            get { return ((IComPropertyPage)this).Priority; }
        }

        public virtual void QueryObject(object theObject)
        {
        }

        #endregion

        /// <summary>
        /// Disposes only the designer container on explicit disposal; the base UserControl then
        /// releases its window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
