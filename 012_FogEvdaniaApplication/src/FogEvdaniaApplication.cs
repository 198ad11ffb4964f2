/*
 * Exported to the composition container under the contract name "Evdania App" as an
 * IFogApplication. The constructor fills in the version, description, settings filter and
 * licensing service that define this application. ShowAbout opens the about dialog modally over
 * the host's main window and disposes it once it closes.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Fog.Application;
using FOG.Common;
using FOG.Interfaces;
using Fog.Evdania.Application.Settings;
using Fog.Evdania.Application.License;

namespace Fog.Evdania.Application
{
    /// <summary>
    /// A EvdaniaApplication Extension.
    /// </summary>
    [Export("Evdania App", typeof (IFogApplication))]
    public sealed class FogEvdaniaApplication : FogAbstractApplication
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FogEvdaniaApplication()
            : base()
        {
            // Initialize members that define the specific settings of EvdaniaApplication
            Version     = new FogEvdaniaApplicationVersion();
            // Version must be assigned first, because the description reads the release name from
            // it and throws ArgumentNullException when it is null.
            Description = new FogApplicationDescription(Version);
            SettingsFilter = new EvdaniaSettingsFilter();
            Licensing = new EvdaniaApplicationLicensing(this);
        }

        /// <summary>
        /// Shows the about dialog.
        /// </summary>
        public override void ShowAbout()
        {
            // The dialog gets the extension so it can reach the license service and the
            // application version.
            using (var aboutDialog = new He7AboutDialog(FogExtension))
            {
                aboutDialog.ShowDialog(FOG.Common.ApplicationContext.Current.ApplicationWnd);
            }
        }
    }
}
