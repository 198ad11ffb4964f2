/*
 * Declares the catchment construction command as a button with a menu that docks the catchment
 * construction toolbar for every project type. It adds no click or enable logic of its own, so
 * both come from the base class; only the caption texts change for EPANET consumer and
 * HystemExtran projects.
 */
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C8B13D42-10A3-4CFC-8FAF-BF55F18F271A")]
	[ComVisible(true)]
	[ProgId("FOG.Extension.Catchment.CatchmentConstructionCommand")]
	public sealed class CatchmentConstructionCommand : FOGMxCommand
	{
		public CatchmentConstructionCommand()
		{
			ButtonType = FogButtonTypes.ButtonWithMenu;

			SetDockedToolBarProgIDs(ProjectTypes.All, "FOG.Extension.Catchment.CatchmentConstructionToolbar");

			BitmapName = "FOG.Extension.Catchment.res.CatchmentConstructionCommand.bmp";
			ResetCategory();
			
			ResetCaptionMessageTooltip();

			m_commandName = "Catchment_CatchmentConstructionCommand";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.CATCHMENT_CONSTRUCTION_COMMAND);
			SetCaptionMessageTooltip(ProjectTypes.EpaNetConsumer, Resources.DEMAND_ZONE_CONSTRUCTION_COMMAND);
			SetHystemExtranCaptionMessageTooltip(Resources.AREA_CONSTRUCTION_COMMAND);
		}
	}
}
