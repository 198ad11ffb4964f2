namespace FOG.Common
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using ESRI.ArcGIS.ArcMapUI;
    using FOG.Interfaces;
    #endregion

    /// <summary>
    /// Base for every add-in GUI entity; holds the extension and application context, and keeps
    /// caption, message and tooltip per project type with a fallback to ProjectTypes.Undefined.
    /// </summary>
    public abstract class FogMxGuiEntity
    {
        #region Constants

        /// <summary>
        /// Default FOG extension category name.
        /// </summary>
        protected static string DEFAULT_FOG_CATEGORY
        {
            get { return Properties.Resources.FOG_INVARIANT_NAME; }
        }

        #endregion

        #region Constructors and Destructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FogMxGuiEntity"/> class.
        /// </summary>
        protected FogMxGuiEntity()
        {
            this.ButtonProgID = string.Empty;
            // The UI culture is set on the calling thread before any caption is read, so resource
            // lookups made later on this thread come back in the add-in's culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
        }

        #endregion
        
        #region Fields

        // Category name of this extension
        protected string m_category = string.Empty;

        // Command name of the button
        protected string m_commandName = string.Empty;

        // Title captions by project types
        private readonly Dictionary<ProjectTypes, string> m_captions = new Dictionary<ProjectTypes, string>();

        // Help messages by project types
        private readonly Dictionary<ProjectTypes, string> m_messages = new Dictionary<ProjectTypes, string>();

        // Help tooltips by project types
        private readonly Dictionary<ProjectTypes, string> m_tooltips = new Dictionary<ProjectTypes, string>();

        #endregion
        
        #region Protected Properties

        /// <summary>
        /// Gets the FOG extension.
        /// </summary>
        protected IFogExtension Extension { get; private set; }

        /// <summary>
        /// Gets the current application context.
        /// </summary>
        protected ApplicationContext Context { get; private set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the ProgID of the current button.
        /// </summary>
        [XmlIgnore]
        public string ButtonProgID { get; private set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Called by OnCreate when the ESRI MxApplication is passed as an argument.
        /// This method will be called from all MxCommand created interface: IFOGMenu, IFOGButton etc.
        /// </summary>
        /// <param name="hook">The ESRI.ArcGIS.ArcMapUI.IMxApplication hook.</param>
        protected void OnMxEntityCreate(IMxApplication hook)
        {
            // A host that is not an IMxApplication arrives here as null; the entity then stays
            // without Context and Extension, and every member that checks for them treats it as
            // inactive.
            if (hook == null)
                return;

            // The two blocks are kept apart so that OnCreated still runs when the ProgID, context
            // or extension lookup throws; overrides must therefore allow for a null Extension or
            // Context.
            try
            {
                // Runs first so that ButtonProgID is already set for the registration done in
                // OnCreated.
                this.DeriveButtonProgIdFromClassAttributes();
                this.Context = new ApplicationContext(hook as ESRI.ArcGIS.Framework.IApplication);
                this.Extension = this.Context.GetFogExtension();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            try
            {
                this.OnCreated();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Invoked when current project has been changed.
        /// </summary>
        public void CurrentProjectChanged()
        {
            try
            {
                // Subclasses get the notification only while the extension is enabled and a user
                // is signed in; otherwise it is dropped with no retry.
                if (this.Extension != null && this.Extension.Enabled
                    && this.Extension.ConfigurationManager.CurrentUser != null)
                {
                    this.OnCurrentProjectChanged();
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnCreated()
        {
        }

        /// <summary>
        /// Called when current CalveNia has been changed.
        /// </summary>
        protected virtual void OnCurrentProjectChanged()
        {
        }

        /// <summary>
        /// Gets current project.
        /// </summary>
        protected ICalveNia CurrentProject
        {
            get
            {
                // Null when there is no extension or no repository, so every derived property
                // falls back to null or ProjectTypes.Undefined instead of throwing.
                return this.Extension == null || this.Extension.ProjectRepository == null
                           ? null
                           : ((IFOGRepository)this.Extension.ProjectRepository).CurrentProject;
            }
        }

        /// <summary>
        /// Gets the current project structure.
        /// </summary>
        protected IFogStructure CurrentProjectStructure
        {
            get
            {
                ICalveNia project = this.CurrentProject;
                return project == null ? null : project.Structure;
            }
        }

        /// <summary>
        /// Gets the type of the current project.
        /// </summary>
        /// <returns>The current project type</returns>
        protected ProjectTypes CurrentProjectType
        {
            get
            {
                var project = this.CurrentProject;
                return project != null ? project.ProjectType : ProjectTypes.Undefined;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current project type is HystemExtran.
        /// </summary>
        protected bool IsCurrentProjectHystemExtran
        {
            get { return this.CurrentProjectType == ProjectTypes.HystemExtran; }
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Resets the category name of this extension.
        /// </summary>
        public void ResetCategory()
        {
            // Sets the category back to the invariant, non-localized name, whatever was assigned
            // earlier.
            this.m_category = DEFAULT_FOG_CATEGORY;
        }
        
        #endregion

        #region Helpers

        private void DeriveButtonProgIdFromClassAttributes()
        {
            AttributeCollection attributes = TypeDescriptor.GetAttributes(this);
            // If the concrete class has no ProgId attribute, the cast gives null and ButtonProgID
            // stays empty.
            var progIdAttribute = (System.Runtime.InteropServices.ProgIdAttribute)attributes[typeof(System.Runtime.InteropServices.ProgIdAttribute)];
            this.ButtonProgID = progIdAttribute != null ? progIdAttribute.Value : string.Empty;
        }

        /// <summary>
        /// Texts go in the order caption, message, tooltip, and each one left out copies the one
        /// before it: ("Export") sets all three to "Export", and ("Export", "Export data") makes
        /// the tooltip "Export data". Calling again for the same project type overwrites.
        /// </summary>
        protected void SetCaptionMessageTooltip(ProjectTypes projectType, params string[] texts)
        {
            if (texts == null || texts.Length == 0)
                throw new ArgumentNullException("At least one text must be specified for command item caption, message and tooltip");
            this.m_captions[projectType] = texts[0];
            this.m_messages[projectType] = texts.Length > 1 ? texts[1] : this.m_captions[projectType];
            this.m_tooltips[projectType] = texts.Length > 2 ? texts[2] : this.m_messages[projectType];
        }

        protected void SetHystemExtranCaptionMessageTooltip(params string[] texts)
        {
            this.SetCaptionMessageTooltip(ProjectTypes.HystemExtran, texts);
        }

        protected string GetTooltipByProjectType()
        {
            return this.GetValueByProjectType(this.m_tooltips);
        }

        protected string GetMessageByProjectType()
        {
            return this.GetValueByProjectType(this.m_messages);
        }

        protected string GetCaptionByProjectType()
        {
            return this.GetValueByProjectType(this.m_captions);
        }

        /// <summary>
        /// Lookup order is the current project type, then ProjectTypes.Undefined as the shared
        /// default, then an empty string, so a caption set only for Undefined shows for every
        /// project type.
        /// </summary>
        private string GetValueByProjectType(IDictionary<ProjectTypes, string> valuesDictionary)
        {
            string value;
            var projectType = this.CurrentProjectType;

            if (valuesDictionary.TryGetValue(projectType, out value))
                return value;
            
            if (valuesDictionary.TryGetValue(ProjectTypes.Undefined, out value))
                return value;

            return string.Empty;
        }

        #endregion
    }
}
