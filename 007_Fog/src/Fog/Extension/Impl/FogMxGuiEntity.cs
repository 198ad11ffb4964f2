/*
 * Shared base for the extension's GUI items. It finds the host context and FOG extension, exposes
 * the current project and its type, and keeps caption, message and tooltip texts per project type.
 * OnMxEntityCreate must run first when the host hooks the item, because it reads the ProgId and
 * builds the Context that Extension and CurrentProject depend on. Afterwards OnCreated lets
 * subclasses register themselves. Text lookups fall back from the current project type to
 * ProjectTypes.Unknown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;

namespace Fog.Extension.Impl
{
    /// <summary>
	/// Ёлемент графического интерфейса пользовател€.
	/// </summary>
	/// <remarks>
    ///  лассы, реализующие графический интерфейс,
    ///  должны наследовать этот класс.
	/// </remarks>
    public abstract class FogMxGuiEntity
    {
        /// <summary>
        /// Ќастраивает €зыковые параметры дл€ графического элемента интерфейса
        /// </summary>
        /// <remarks>
        /// Ќеобходимо обратить внимание, что данные €зыкоые настройки относ€тс€ только к Extension,
        /// поэтому дл€ формируемых справок и строк статуса будут использоватьс€ €зыковые настройки
        /// ArcGIS Desktop.
        /// </remarks>
        protected FogMxGuiEntity()
        {
            // Both start empty so that reads before creation give an empty string rather than
            // null.
            CommandName = string.Empty;
            ButtonProgID = string.Empty;

            // Sets the UI culture of the constructing thread before derived constructors run, so
            // resource strings they read follow the extension's culture setting.
            Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
        }

        private IFogApplication m_fogApplication;
        /// <summary>
        /// —сылка на объект представл€ющий FOG приложение
        /// </summary>
        protected IFogApplication FogApplication
        {
            get
            {
                // Created once per item, on first use, by the factory.
                if (m_fogApplication == null)
                    m_fogApplication =
                        new Application.FogApplicationFactory().CreateApplication();
                return m_fogApplication;
            }
        }

        private IFogExtension m_extension;
        /// <summary>
        /// —сылка на текущее расширение приложени€
        /// </summary>
        protected IFogExtension Extension
        {
            get
            {
                if (m_extension == null)
                {
                    // Falls back to the current application context when creation set none; with
                    // neither, the getter throws instead of returning null.
                    if (Context == null) Context = ApplicationContext.Current;
                    if (Context == null) throw new Exception("Context is not defined");
                    // Cached once resolved; a null result is looked up again on the next read.
                    m_extension = FogApplication.ExtensionEnvironment.GetExtension(Context.Application);
                }
                return m_extension;
            }
            private set
            {
                m_extension = value;
            }
        }

        protected ApplicationContext Context { get; private set; }

        #region Project captions

        [XmlIgnore]
        public string ButtonProgID { get; private set; }

        protected void OnMxEntityCreate(ESRI.ArcGIS.ArcMapUI.IMxApplication hook)
        {
            // A hook that is not an ArcMap application leaves the item without Context or ProgID.
            if (hook == null) return;

            try
            {
                // The ProgID is read before the context, so a failure there skips building the
                // context; OnCreated is still called in either case.
                DeriveButtonProgIdFromClassAttributes();

                var app = hook as IApplication;
                Context = new ApplicationContext(app);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }

            try
            {
                OnCreated();
            }
            catch (Exception ex)
            {

                Trace.WriteLine(ex.ToString());
            }
        }

        private void DeriveButtonProgIdFromClassAttributes()
        {
            var attributeCollection = TypeDescriptor.GetAttributes(this);
            // Needs a ProgIdAttribute on the concrete class; without one the cast gives null, the
            // next line throws, and OnMxEntityCreate traces the error.
            var attribute = (ProgIdAttribute)attributeCollection[typeof(ProgIdAttribute)];
            ButtonProgID = attribute.Value;
        }

        protected virtual void OnCreated()
        {
        }

        public void CurrentProjectChanged()
        {
            try
            {
                // Notifications are passed on only while the extension is enabled and a user
                // configuration is loaded; exceptions from handlers are swallowed.
                if (Extension != null && Extension.Enabled && Extension.ConfigurationManager.CurrentUser != null)
                {
                OnCurrentProjectChanged();
                }
            }
            catch (Exception e)
            {

            }
        }        

        protected virtual void OnCurrentProjectChanged()
        {
        }

        /// <summary>
        /// Current CalveNia
        /// </summary>
        protected ICalveNia CurrentProject
        {
            get
            {
                // Null when there is no extension or it has no project repository.
                if ((Extension == null) || (Extension.ProjectRepository == null))
                    return null;
                return Extension.ProjectRepository.CurrentProject;
            }
        }

        /// <summary>
        /// “екуща€ структура FOG проекта
        /// </summary>
        protected IFogStructure CurrentProjectStructure
        {
            get 
            {
                if (CurrentProject == null) 
                    return null;
                return CurrentProject.Structure;
            }
        }

        /// <summary>
        /// “ип текущего проекта.
        /// </summary>
        protected ProjectTypes CurrentProjectType
        {
            get
            {
                if (CurrentProject == null)
                    return ProjectTypes.Unknown;

                return CurrentProject.ProjectType;
            }
        }

        /// <summary>
        /// Является ли текущий проект проектом HystemExtran.
        /// </summary>
        protected bool IsCurrentProjectHystemExtran
        {
            get
            {
                return CurrentProjectType == ProjectTypes.HystemExtran;
            }
        }

        #endregion Project captions

        public string Category
        {
            get { return FogApplication.ExtensionEnvironment.ExtensionCategory; }
        }

        /// <summary>
        /// The category is always the extension environment's (see <see cref="Category"/>), so
        /// there is no other value to reset it from.
        /// </summary>
        public void ResetCategory()
        {
        }

        public string CommandName { get; protected set; }

        protected void SetCaptionMessageTooltip(ProjectTypes projectType, params string[] texts)
        {
            // Texts are positional: caption, message, tooltip. A missing text copies the previous
            // one, so ("Save") gives "Save" for all three, and ("Save", "Saves edits") also uses
            // "Saves edits" as the tooltip.
            if (texts == null || texts.Length == 0)
            {
                throw new ArgumentNullException("texts", "At least one text must be specified for command item caption, message and tooltip");
            }

            //Caption
            m_captions[projectType] = texts[0];

            //Message
            m_messages[projectType] = texts.Length > 1 ? texts[1] : m_captions[projectType];

            //Tooltip
            m_tooltips[projectType] = texts.Length > 2 ? texts[2] : m_messages[projectType];
        }

        /// <summary>
        /// The same texts for every project type.
        /// </summary>
        protected void SetCaptionMessageTooltip(params string[] texts)
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, texts);
        }

        protected void SetHystemExtranCaptionMessageTooltip(params string[] texts)
        {
            SetCaptionMessageTooltip(ProjectTypes.HystemExtran, texts);
        }

        protected string GetTooltipByProjectType()
        {
            return GetValueByProjectType(m_tooltips);
        }

        protected string GetMessageByProjectType()
        {
            return GetValueByProjectType(m_messages);
        }

        protected string GetCaptionByProjectType()
        {
            return GetValueByProjectType(m_captions);
        }

        /// <summary>
        /// Example: with texts set only for Unknown, a HystemExtran project gets the Unknown texts;
        /// with no entry for either type, the result is an empty string.
        /// </summary>
        private string GetValueByProjectType(IDictionary<ProjectTypes, string> valuesDictionary)
        {
            string resultValue;

            var projectType = CurrentProjectType;
            if (valuesDictionary.TryGetValue(projectType, out resultValue))
            {
                return resultValue;
            }

            if (valuesDictionary.TryGetValue(ProjectTypes.Unknown, out resultValue))
            {
                return resultValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Keyed by project type, with Unknown as the default entry; entries are overwritten and
        /// never removed.
        /// </summary>
        private readonly Dictionary<ProjectTypes, string> m_captions = new Dictionary<ProjectTypes, string>();
        private readonly Dictionary<ProjectTypes, string> m_messages = new Dictionary<ProjectTypes, string>();
        private readonly Dictionary<ProjectTypes, string> m_tooltips = new Dictionary<ProjectTypes, string>();
    }
}
