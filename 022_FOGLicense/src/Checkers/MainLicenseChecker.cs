/*
 * Routes license token requests and license administration dialogs to a multilocation checker, and
 * in this code every route ends at the HE checker created in the constructor. Initialize and
 * UpdateLicenseFile both re-initialize that checker with the given language. The two dialog
 * methods first pick an engine type from the project types the configuration manager reports,
 * asking the user when both kinds exist, and store the choice in m_currentlyAdministeredType.
 * Token requests and the version query go through GetLicenseCheckerAbleToHandle, which maps a
 * module type to a checker or throws.
 */
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.License.Checkers;
using FOG.License.Gui;
using FOG.License.Properties;

namespace FOG.License.Checkers
{
    // Zentraler MainLicenseChecker ohne Caching von Lizenzobjekten
    /// <summary>
    /// <para>Checks the presence of valid license needed by the application</para>
    /// </summary>
    public class MainLicenseChecker : IManagingLicenseChecker
    {
        private readonly IMultilocationLicenseChecker m_mouseLicenseChecker;
        private readonly IMultilocationLicenseChecker m_heLicenseChecker;
        private readonly IFogConfigurationManager m_configurationManager;
        /// <summary>
        /// Last engine type the user chose to administer; it starts at MouseEpanet and presets the
        /// type-selecting dialog when both project kinds are configured.
        /// </summary>
        private LicenseEngineType m_currentlyAdministeredType = LicenseEngineType.MouseEpanet;

        /// <summary>
        /// <para>Constructs main license checker</para>
        /// </summary>
        /// <param name="configurationManager"></param>
        public MainLicenseChecker(IFogConfigurationManager configurationManager)
        {
            m_configurationManager = configurationManager;
            // Only the HE checker is constructed here; every delegating call in this class uses
            // m_heLicenseChecker.
            m_heLicenseChecker = new HeMultilocationLicenseChecker();
        }

        /// <summary>
        /// <para>Initializes the license checking engines</para>
        /// </summary>
        public void Initialize(LicenseLanguage language)
        {
            m_heLicenseChecker.Initialize(language);
        }

        /// <summary>
        /// Has the same effect as Initialize: the HE checker is initialized again with the given
        /// language.
        /// </summary>
        public void UpdateLicenseFile(LicenseLanguage language)
        {
            m_heLicenseChecker.Initialize(language);
        }

        public ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType)
        {
            // Throws LicenseException when no checker handles the module type, so no token is
            // returned in that case.
            ILicenseChecker licenseChecker = GetLicenseCheckerAbleToHandle(moduleType);
            return licenseChecker.RequestDisposableLicense(moduleType);
        }

        public void TerminateAllLicenseSession()
        {
            m_heLicenseChecker.TerminateAllLicenseSession();
        }

        public void ShowLicenseFileActivationDialog(IWin32Window parentWindow)
        {
            // Unknown means the user did not confirm the type dialog; the stored type stays
            // unchanged and no dialog opens. With no project type configured at all,
            // InvalidOperationException propagates.
            LicenseEngineType engineTypeResult = SelectCurrentLicenseEngineType(parentWindow);
            if (engineTypeResult == LicenseEngineType.Unknown)
            { return; }
            m_currentlyAdministeredType = engineTypeResult;

            // Whatever engine type was chosen, the administered checker returned here is the HE
            // checker.
            IMultilocationLicenseChecker licenseChecker = GetCurrentlyAdministeredLicenseChecker();

            licenseChecker.ShowLicenseFileActivationDialog(parentWindow);
        }

        // Aufruf des LizenzManagers für HE oder Mouse als dlg für Dateiauswahl und
        // Anzeige der Lizenzinformationen
        public void ShowLicenseViewer(IWin32Window parentWindow)
        {
            LicenseEngineType engineTypeResult = SelectCurrentLicenseEngineType(parentWindow);
            if (engineTypeResult == LicenseEngineType.Unknown)
            { return; }
            m_currentlyAdministeredType = engineTypeResult;

            IMultilocationLicenseChecker licenseChecker = GetCurrentlyAdministeredLicenseChecker();

            licenseChecker.ShowLicenseViewer(parentWindow);
        }

        private IMultilocationLicenseChecker GetCurrentlyAdministeredLicenseChecker()
        {
            return m_heLicenseChecker;
        }

        /// <summary>
        /// Example: Pars configured without Mouse gives HystemExtran, Mouse alone gives
        /// MouseEpanet, both open the dialog preset to the last administered type, and neither
        /// throws InvalidOperationException.
        /// </summary>
        private LicenseEngineType SelectCurrentLicenseEngineType(IWin32Window parentWindow)
        {
            bool isHysProjectAvailable = IsProjectAvailable(ProjectTypes.Hystem);
            // Hystem counts as Pars. When Hystem is configured, the Pars lookup is skipped by
            // short-circuit evaluation.
            bool isParProjectAvailable = isHysProjectAvailable || IsProjectAvailable(ProjectTypes.Pars);
            bool isMosProjectAvailable = IsProjectAvailable(ProjectTypes.Mouse);

            if (isParProjectAvailable && (isMosProjectAvailable == false))
            {
                return LicenseEngineType.HystemExtran;
            }
            else if ((isParProjectAvailable == false) && isMosProjectAvailable)
            {
                return LicenseEngineType.MouseEpanet;
            }
            else if (isParProjectAvailable && isMosProjectAvailable)
            {
                LicenseTypeSelectingDialog selectTypeDlg = new LicenseTypeSelectingDialog { LicenseEngine = m_currentlyAdministeredType };
                // Any result other than OK, such as Cancel or closing the window, yields Unknown,
                // which callers treat as an abort.
                if (selectTypeDlg.ShowDialog(parentWindow) != DialogResult.OK)
                { return LicenseEngineType.Unknown; }
                return selectTypeDlg.LicenseEngine;
            }
            else
            {
                throw new System.InvalidOperationException(Resources.NO_LICENSE_IS_SUPPORTED);
            }
        }

        /// <summary>
        /// DcfMapMaker goes to the HE checker without asking HandlesModuleType. Other types go
        /// there only if the checker reports that it handles them, otherwise LicenseException is
        /// thrown.
        /// </summary>
        private ILicenseChecker GetLicenseCheckerAbleToHandle(LicenseModuleType moduleType)
        {
            if (moduleType == LicenseModuleType.DcfMapMaker)
            {
                return m_heLicenseChecker;
            }
            else if (m_heLicenseChecker.HandlesModuleType(moduleType))
            {
                return m_heLicenseChecker;
            }
            throw new LicenseException(Resources.MODULE_TYPE_IS_NOT_SUPPORTED);
        }

        private bool IsProjectAvailable(ProjectTypes projectType)
        {
            // A project type counts as available when the configuration manager returns any
            // non-null configuration for it.
            return m_configurationManager.GetProjectTypeConfiguration(projectType) != null;
        }

        public string GetLicenseVersion()
        {
            // The DcfMapMaker route needs no HandlesModuleType check, so this lookup never throws
            // the unsupported-module exception.
            ILicenseChecker licenseChecker = GetLicenseCheckerAbleToHandle(LicenseModuleType.DcfMapMaker);

            return licenseChecker.GetLicenseVersion();
        }
    }
}
