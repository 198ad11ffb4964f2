/*
 * A COM-registered toolbar under fixed ProgId and Guid constants, holding two commands referenced
 * by ProgId strings, then a separate group with the Epanet controls menu added by type. Its
 * caption is the application name followed by a trimmed resource caption.
 */
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;

using FOG.Common;

namespace FOG.Project.FOG4Epanet.Commands
{
	[ProgId(PROG_ID)]
	[Guid(GUID)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class EpanetCurvesToolbar : FogToolbar
	{
		public const string PROG_ID = "FOG.Extension.Curves.EpanetCurvesToolbar";
		public const string GUID = "3F828A1B-DA20-4998-B70B-078E86E517E1";
		public EpanetCurvesToolbar()
		{
			this.AddItem("Fog.HystemExtran.Extension.Network.TabularDataEditorCommand");
			this.AddItem("Fog.HystemExtran.Extension.Network.TimeSeriesCommand");
			// Starting a new group here keeps the controls menu apart from the two commands above
			// it.
			this.BeginGroup();
			this.AddItem(typeof(EpanetControlsMenu));
		}

		public override string Caption
		{
			get
			{
				return this.MakeFullToolbarCaption(Properties.Resources.EPANET_CURVES_TOOLBAR_CAPTION);
			}
		}

		public override string Name
		{
			get
			{
				return "FOGEpanetCurvesToolbar";
			}
		}

		private string MakeFullToolbarCaption(string personalName)
		{
			// For an application name "App" and resource text " Curves ", the result is "App
			// Curves"; only the resource text is trimmed.
			return Fog.Application.AbstractApplicationDescription.ApplicationName + " " + personalName.Trim();
		}
	}
}
