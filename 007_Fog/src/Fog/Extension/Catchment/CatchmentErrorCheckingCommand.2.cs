/*
 * Runs the current catchment's error checker and enables the command only when a checker exists
 * and there is something to check. Any exception from the check is shown as its full text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("7E209570-77F8-4CCF-B5CA-194D706C5788")]
	[ComVisible(true)]
	[ProgId(PROG_ID)]
	public sealed class CatchmentErrorCheckingCommand : FOGMxCommand
	{
		/// <summary>
		/// Shared with the ProgId attribute, so the COM registration name is defined once.
		/// </summary>
		private const string PROG_ID = "FOG.Extension.Catchment.CatchmentErrorCheckingCommand";

		#region Constructors

		public CatchmentErrorCheckingCommand()
		{
			BitmapName = "FOG.Extension.Catchment.res.CatchmentErrorCheckingCommand.bmp";
			ResetCategory();
			
			ResetCaptionMessageTooltip();

			m_commandName = "Catchment_CatchmentErrorCheckingCommand";
		}

		#endregion

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.CATCHMENT_ERROR_CHECKING_COMMAND);
		}

		protected override void OnClicked()
		{
			try
			{
				var checker = CurrentProject.Structure.Catchment.ErrorChecking;
				if (checker != null)
					checker.Check();
			}
			catch (Exception ex)
			{
				Context.ShowErrorMessage(ex.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			var project = CurrentProject;

			if (base.IsEnabled())
			{
				var checker = project.Structure.Catchment.ErrorChecking;
				if (checker != null)
				{
					// Hystem projects are enabled whenever a checker exists; others also need at
					// least one item, and null Items counts as none.
					if(project.ProjectType == ProjectTypes.Hystem)
						return true;

					var items = checker.Items;
					return items != null && items.Any();
				}
			}
			return false;
		}
	}
}
