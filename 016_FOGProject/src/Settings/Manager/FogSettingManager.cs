/*
 * Owns a project's settings pages and the dialog that edits them, and saves and loads their values
 * as XML in the project folder. GetSettings builds the page list once from
 * CreateNewSettingsCollection and filters it through the application's settings filter; the dialog
 * is created lazily over that list. When the dialog is disposed with an OK result, every page
 * applies its values and Store writes them; page controls are disposed either way. Store and Load
 * walk the pages recursively, mapping each page and sub-page to a named array property under a
 * task with a fixed ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using FOG.Common;
using Fog.Application.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project.Settings.Manager
{
    public class FogSettingManager : IFogSettingsManager
    {
        private const string DEFAULT_SETTINGS_FILE_NAME = "Setting.xml";
        protected const string DEFAULT_SETTINGS_TASK_ID = "Settings";

        private List<IFogSettings> m_settings;
        /// <summary>
        /// CreateDlgInstance recreates this whenever it is missing or disposed, so each show after
        /// a close gets a fresh dialog over the same page list.
        /// </summary>
        private CalveNiaSettingsDialog m_settingDlg;
        private readonly IWin32Window m_parentWnd;

        private ILongitudinalProfileSettingProvider m_profileSettingsProvider;

        public FogSettingManager(IFogExtension fogExtension)
        {
            Extension = fogExtension;
            m_parentWnd = CommonUtils.GetWin32ApplicationWnd(fogExtension.Application.hWnd);
        }

        /// <summary>
        /// Project-bound constructors set Project, which GetSettingsFileName needs. A manager built
        /// from only an extension has no file, so Store does nothing.
        /// </summary>
        public FogSettingManager(ICalveNia project)
            : this(project.ConfigurationManager.Extension, new CalveNiaSettings(project))
        {
            Project = project;
        }

        protected FogSettingManager(IFogExtension fogExtension, IGeneralProjectSettings projectSettings)
            : this(fogExtension)
        {
            ProjectSettings = projectSettings;
        }

        protected FogSettingManager(ICalveNia project, IGeneralProjectSettings projectSettings)
            : this(project.ConfigurationManager.Extension, projectSettings)
        {
            Project = project;
        }

        #region Implementation of IFogSettingsManager

        public DialogResult ShowGeneralDialogAsModal()
        {
            CreateDlgInstance();
            DialogResult result = DialogResult.None;
            // If the dialog is already open from ShowGeneralDialog, nothing is shown and None is
            // returned.
            if (!m_settingDlg.Visible)
            {
                result = m_settingDlg.ShowDialog(m_parentWnd);
                // A modal form is not disposed when ShowDialog returns, so disposing it here is
                // what raises SettingDialogDisposed, which applies and stores the values on OK.
                m_settingDlg.Dispose();
            }
            return result;
        }

        public void ShowGeneralDialog()
        {
            CreateDlgInstance();
            if (!m_settingDlg.Visible)
            {
                // A modeless form is disposed when it closes, which raises the same Disposed
                // handler.
                m_settingDlg.Show(m_parentWnd);
            }
        }

        public IGeneralProjectSettings ProjectSettings { get; private set; }

        public ILongitudinalProfileSettingProvider LongitudinalProfileSettingsProvider
        {
            get
            {
                // Created from the current user on first read, then reused.
                return m_profileSettingsProvider
                    ?? (m_profileSettingsProvider = new LongitudinalProfileSettingProvider(Extension.ConfigurationManager.CurrentUser));
            }
        }
        #endregion

        #region protected properties

        protected IFogExtension Extension { get; private set; }

        protected ICalveNia Project { get; private set; }

        #endregion

    
        /// <summary>
        /// creates the settings file name
        /// </summary>
        /// <returns>the setting file name</returns>
        protected string GetSettingsFileName()
        {
            // Without a project there is no file name; Store then returns early and Load finds no
            // file.
            if (Project == null)
            {
                return string.Empty;
            }
            return Path.Combine(Project.ProjectPath, DEFAULT_SETTINGS_FILE_NAME);
        }
        #region private methods

        private void CreateDlgInstance()
        {
            if (m_settingDlg == null || m_settingDlg.IsDisposed)
            {
                m_settingDlg = new CalveNiaSettingsDialog(GetSettings());
                m_settingDlg.Disposed += SettingDialogDisposed;
            }
        }

        private void SettingDialogDisposed(object sender, EventArgs e)
        {
            // The OK and Cancel handlers set DialogResult before Close. Only OK applies and saves,
            // and the page controls are disposed in both cases.
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                Apply();
                Store();
            }
            DisposeSettingControls();
        }

        private void DisposeSettingControls()
        {
            if (m_settings != null)
            {
                foreach (IFogSettings setting in m_settings)
                {
                    if (setting != null)
                    {
                        setting.DisposeControls();
                    }
                }
            }
        }

        private void Apply()
        {
            if (m_settings != null)
            {
                foreach (IFogSettings setting in m_settings)
                {
                    if (setting != null)
                    {
                        setting.Apply();
                    }
                }
            }
        }

        protected List<IFogSettings> GetSettings()
        {
            if (m_settings == null)
            {
                m_settings = CreateNewSettingsCollection();

                // The filter receives the same list instance that is then cached and returned.
                Extension.FogApplication.SettingsFilter.FilterProjectSettings(m_settings, Extension, Project);
            }
            return m_settings;
        }

        /// <summary>
        /// Subclasses override this to supply other pages. The default holds the logon page and
        /// ProjectSettings, which is null when the manager was built with only an extension. Null
        /// entries are skipped by Apply, by the tree and by the file walkers.
        /// </summary>
        protected virtual List<IFogSettings> CreateNewSettingsCollection()
        {
            List<IFogSettings> settings = new List<IFogSettings>
            {
                new FogLogonSettings(Extension),
                ProjectSettings
            };
            return settings;
        }

        #endregion

        #region public methods

        public void Store()
        {
            try
            {
                string fileName = GetSettingsFileName();
                if (String.IsNullOrEmpty(fileName))
                {
                    return;
                }
                List<IFogSettings> settings = GetSettings();
                if (settings == null || settings.Count == 0)
                {
                    return;
                }

                IFogTask fogTask = new FogTask
                {
                    ID = DEFAULT_SETTINGS_TASK_ID
                };
                // The lambda is declared before it is assigned so it can call itself for
                // sub-settings. For example, a page with two sub-pages becomes one named array
                // property holding two nested ones.
                Action<IEnumerable<IFogSettings>, IFOGArrayProperties> filler = null;
                filler = (settings1, arrayProperties) =>
                {
                    // OfType skips null entries and pages that are not FogSettings, so those are
                    // not written.
                    foreach (FogSettings setting in settings1.OfType<FogSettings>())
                    {
                        IFOGArrayProperty arrayProperty = new FOGArrayProperty
                        {
                            Name = setting.Name
                        };
                        setting.WriteToProperties(arrayProperty);
                        arrayProperties.AddProperty(arrayProperty);
                        if (setting.HasSubSettings)
                        {
                            filler(setting.SubSettings, arrayProperty.ArrayProperties);
                        }
                    }
                };
                filler(settings, fogTask.ArrayProperties);

                // FileMode.Create truncates an existing file, so each store replaces the whole
                // file.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    XmlSerializer formatter =
                        new XmlSerializer(typeof(FogTask));
                    formatter.Serialize(fs, fogTask);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                // the user is told that the settings could not be written
                CommonUtils.ShowErrorMessage(m_parentWnd, ex.Message);
            }
        }

        public virtual void Load()
        {
            try
            {
                string fileName = GetSettingsFileName();
                List<IFogSettings> settings = GetSettings();
                if (settings == null || settings.Count == 0)
                {
                    return;
                }

                if (!File.Exists(fileName))
                {
                    return;
                }
                IFogTask fogtask;
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // An empty file is treated as nothing to load rather than as a deserialization
                    // error.
                    if (fs.Length == 0)
                    {
                        return;
                    }
                    XmlSerializer formatter = new XmlSerializer(typeof(FogTask));
                    fogtask = (IFogTask)formatter.Deserialize(fs);
                    fs.Close();
                }
                // A file whose task ID differs from the fixed ID that Store writes is ignored.
                if (fogtask == null || fogtask.ID != DEFAULT_SETTINGS_TASK_ID)
                {
                    return;
                }

                Action<IEnumerable<IFogSettings>, IFOGArrayProperties> filler = null;
                filler = (settings1, arrayProperties) =>
                {
                    foreach (FogSettings setting in settings1.OfType<FogSettings>())
                    {
                        // Pages are matched by Name, taking the first property with that name. A
                        // page with no entry keeps its current values, and its sub-pages are not
                        // visited.
                        IFOGArrayProperty arrayProperty = arrayProperties.GetPropertyByName(setting.Name).FirstOrDefault();
                        if (arrayProperty != null)
                        {
                            setting.InitializeFromProperties(arrayProperty);
                            if (setting.HasSubSettings)
                            {
                                filler(setting.SubSettings, arrayProperty.ArrayProperties);
                            }
                        }
                    }
                };
                filler(settings, fogtask.ArrayProperties);

            }
            catch (Exception)
            {
                //ignore exceptions At the moment
            }
        }

        #endregion
    }
}
