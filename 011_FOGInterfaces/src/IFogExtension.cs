/*
 * Exposes from one extension the host application and its description, the editing context,
 * document and active-view events, managers for buttons, configuration, profiles and settings, the
 * project repository, visualizer, license proxy and help factory, plus an enabled flag and
 * ShowAbout.
 */
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
	/// <summary>
	/// Summary description for IFOGExtension.
	/// </summary>
	public interface IFogExtension
	{
    IApplication Application { get; }

    IFogApplicationDescription ApplicationDescription { get; }

    IFogApplication FogApplication { get; }

    ICalveNiaEditingContext Editor { get; }

    IFogDocumentEvents DocumentEvents { get; }

    IFogActiveViewEvents ActiveViewEvents { get; }

    bool Enabled { get; }

    IFogButtonManager ButtonManager { get; }

    IFogConfigurationManager ConfigurationManager { get; }

    ICalveNiaRepository ProjectRepository { get; }

    IFogProfileManager ProfileManager { get; }

    IFogVisualizer Visualizer { get; }

    IFogSettingsManager Options { get; }


    ILicenseProxy License { get; }

    IHelpFactory HelpFactory { get; }

    void ShowAbout();
  }
}
