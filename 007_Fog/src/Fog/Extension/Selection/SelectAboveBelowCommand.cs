/*
 * Map tool, despite its name, that lets the user pick one pipe by a click or a rectangle through
 * BaseSinglePipeBasedTool.
 */
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;

using FOG.Common.Properties;
using Fog.Extension.Network;
using FOG.Interfaces;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Команда, выделяющая трубопроводы сверху и снизу
	/// </summary>
	public abstract class SelectAboveBelowCommand : BaseSinglePipeBasedTool
	{
		public SelectAboveBelowCommand()
		{
			CurrentCursor = Cursors.Cross;
			BitmapName = @"Fog.Extension.Selection.res.SelectAboveBelowTool.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_SelectAboveBelowTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Any,
				Fog.Extension.Properties.Resources.SELECT_ABOVE_BELOW_COMMAND);
		}
		/// <summary>
		/// Runs only after a single pipe is resolved, directly or through the choice dialog; its
		/// OID goes to the network selection's SelectAboveBelow.
		/// </summary>
		protected override void DoActionWithPipe(int pipeOid)
		{
			CurrentProject.Structure.Network.Selection.SelectAboveBelow(pipeOid);
		}
	}
}
