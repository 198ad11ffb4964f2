/*
 * Toolbar that lists logon, project management, upload and download, edit session, utility,
 * licence and help commands by ProgID. The constructor fixes the order: each AddItem appends one
 * command, and each BeginGroup starts a new group before the next item.
 */
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Runtime.InteropServices;
namespace FOG.Extension.ProjectManagement
{
	[ClassInterface(ClassInterfaceType.None), ProgId("FOG.Extension.ProjectManagement.ProjectManagementToolbar"), Guid("EF8BA41D-CBC4-4b3e-835D-8E68B9BE99EC"), ComVisible(true)]
	public sealed class ProjectManagementToolbar : FogApplicationToolbar
	{
		/// <summary>
		/// PROG_ID and GUID repeat the values in the class attributes, so they must change together
		/// with them.
		/// </summary>
		public const string PROG_ID = "FOG.Extension.ProjectManagement.ProjectManagementToolbar";
		public const string GUID = "EF8BA41D-CBC4-4b3e-835D-8E68B9BE99EC";
		public ProjectManagementToolbar()
		{
			// Items are named by ProgID strings, so each string must equal the ProgId attribute of
			// the command it refers to.
			base.AddItem("Fog.HystemExtran.Extension.Logon.LogonCommand");
			base.AddItem("Fog.HystemExtran.Extension.Logon.LogoffCommand");
			base.BeginGroup();
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.NewProjectCommand");
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.OpenProjectCommand");
			base.AddItem("FOG.Extension.ProjectManagement.CloseProjectCommand");
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.EditProjectCommand");
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.CopyProjectCommand");
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.CutProjectCommand");
			base.BeginGroup();
			base.AddItem("FOG.Extension.ProjectManagement.UploadProjectCommand");
			base.AddItem("FOG.Extension.ProjectManagement.DownloadProjectCommand");
			base.BeginGroup();
			base.AddItem("Fog.HystemExtran.Extension.Base.EditSessionCommand");
			base.BeginGroup();
			base.AddItem("FOG.Extension.Base.EditOutOfProjectCommand");
			base.BeginGroup();
			base.AddItem("Fog.HystemExtran.Extension.Utilities.OptimizeMapCommand");
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.SettingsCommand");
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.CloseAllWindowsCommand");
			base.BeginGroup();
			base.AddItem("Fog.HystemExtran.Extension.ProjectManagement.LicenseCommand");
			base.AddItem("Fog.HystemExtran.Extension.Help.ProjectManagementHelpCommand");
		}
		public override string Caption
		{
			get
			{
				// The visible caption passes the localized resource text through
				// MakeFullToolbarCaption, while Name returns a fixed string that does not depend
				// on language.
				return MakeFullToolbarCaption(Resources.PROJECT_MANAGEMENT_TOOLBAR);
			}
		}
		public override string Name
		{
			get
			{
				return "ProjectManagementToolbar";
			}
		}
	}
}
