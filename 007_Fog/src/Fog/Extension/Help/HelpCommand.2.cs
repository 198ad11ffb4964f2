/*
 * Defines an abstract help command and a set of COM-visible subclasses that each open one help
 * topic, chosen by overriding HelpCode. The base constructor sets the bitmap and category, and
 * builds the command name from the concrete type name, for example "Help_ToolsHelpCommand". Each
 * subclass constructor then sets its own caption. A click asks the extension's current help system
 * to show the topic, and any failure is reported as a warning. These commands stay enabled
 * whatever the base rules say, and they skip the demo check for GoesWithout usage.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;
using FOG.Extension.Base;

namespace FOG.Extension.Help
{
	/// <summary>
	/// Subclasses supply only a caption and a HelpCode; click handling, enabling and demo-mode
	/// handling are shared here.
	/// </summary>
	public abstract class HelpCommand : FOGMxCommand
	{
		public HelpCommand()
			: base()
		{
			// Every help command shares this bitmap.
			BitmapName = "FOG.Extension.ProjectManagement.res.HelpCommand.bmp";

			ResetCategory();

			// Command name
			m_commandName = "Help_" + this.GetType().Name;
		}

		/// <summary>
		/// Subclasses that don't override this get 0.
		/// </summary>
		protected virtual FogHelpCodes HelpCode
		{
			get
			{
				return 0; // Show an overview topic
			}
		}

		/// <summary>
		/// Only GoesWithout bypasses the base check; every other usage value still goes through
		/// base.ValidateDemoMode.
		/// </summary>
		protected override void ValidateDemoMode(DemoModeUsage demoMode)
		{
			// Allow to use even if demo mode has expired.
			if (demoMode == DemoModeUsage.GoesWithout)
			{
				return;
			}

			base.ValidateDemoMode(demoMode);
		}

		protected override void OnClicked()
		{
			try
			{
                // HelpFactory.Current is read on every click, so whichever help system is current
                // at that moment shows the topic.
                FOG.Interfaces.IHelpSystem helpSystem = Extension.HelpFactory.Current;
				helpSystem.ShowTopic(HelpCode);

			}
			catch (Exception exp)
			{
				// Only the exception message is shown, as a warning, not the full stack text.
				Context.ShowWarningMessage(exp.Message);
			}
		}

		/// <summary>
		/// base.IsEnabled is not consulted, so no condition checked by the base class can disable a
		/// help command.
		/// </summary>
		protected override bool IsEnabled()
		{
			return true;
		}
	}

	/// <summary>
	/// Opens the ProjectManagement topic; its command name becomes
	/// "Help_ProjectManagementHelpCommand".
	/// </summary>
	[Guid("FEB4B8F6-88FD-4f39-BC30-F47EB538A8C3")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.ProjectManagementHelpCommand")]
	[ComVisible(true)]
	public class ProjectManagementHelpCommand : HelpCommand
	{
		public ProjectManagementHelpCommand()
			: base()
		{
			// Runs after the base constructor has set the bitmap, category and command name.
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.PROJECT_MANAGEMENT_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.ProjectManagement;
			}
		}
	}

	/// <summary>
	/// Opens the Tools topic.
	/// </summary>
	[Guid("92A5346D-031D-4ab3-846E-E8522D2DF709")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.ToolsHelpCommand")]
	[ComVisible(true)]
	public class ToolsHelpCommand : HelpCommand
	{
		public ToolsHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.TOOLS_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.Tools;
			}
		}
	}

	/// <summary>
	/// Opens the Selection topic.
	/// </summary>
	[Guid("2D579FBF-C8AD-446e-88F6-B3BA0FD89ED0")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.SelectionHelpCommand")]
	[ComVisible(true)]
	public class SelectionHelpCommand : HelpCommand
	{
		public SelectionHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.SELECTION_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.Selection;
			}
		}
	}

	/// <summary>
	/// Opens the InfoGroup topic.
	/// </summary>
	[Guid("A47EDE03-0CF1-4fd9-AE89-540E3B428116")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.InfoGroupEditHelpCommand")]
	[ComVisible(true)]
	public class InfoGroupEditHelpCommand : HelpCommand
	{
		public InfoGroupEditHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.INFO_GROUP_EDIT_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.InfoGroup;
			}
		}
	}

	/// <summary>
	/// Opens the Catchment topic.
	/// </summary>
	[Guid("1DBAFA75-6705-41c4-A1CD-E42F380974F5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.CatchmentHelpCommand")]
	[ComVisible(true)]
	public class CatchmentHelpCommand : HelpCommand
	{
		public CatchmentHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.CATCHMENT_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.Catchment;
			}
		}
	}

	/// <summary>
	/// Opens the DesignCatchment topic.
	/// </summary>
	[Guid("CF568E3B-8EC1-40c0-8EB3-CB470DA848EE")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.DesignCatchmentHelpCommand")]
	[ComVisible(true)]
	public class DesignCatchmentHelpCommand : HelpCommand
	{
		public DesignCatchmentHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.DESIGN_CATCHMENT_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.DesignCatchment;
			}
		}
	}

	/// <summary>
	/// Opens the DesignConnectionPoint topic.
	/// </summary>
	[Guid("52F4C0F4-51BE-4342-8F37-795129804417")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.DesignConnectionPointHelpCommand")]
	[ComVisible(true)]
	public class DesignConnectionPointHelpCommand : HelpCommand
	{
		public DesignConnectionPointHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.DESIGN_CONNECTION_POINTS_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.DesignConnectionPoint;
			}
		}
	}

	/// <summary>
	/// Returns 0, the same value as the base default, so it opens the same topic as a command that
	/// does not override HelpCode.
	/// </summary>
	[Guid("02F9688D-491D-45b9-A4DA-EB2586B3FBF9")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.SimulationHelpCommand")]
	[ComVisible(true)]
	public class SimulationHelpCommand : HelpCommand
	{
		public SimulationHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.SIMULATION_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Opens the Network topic.
	/// </summary>
	[Guid("ED14AA6F-7CCE-472a-9423-17BCDABB540B")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.NetworkHelpCommand")]
	[ComVisible(true)]
	public class NetworkHelpCommand : HelpCommand
	{
		public NetworkHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.NETWORK_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.Network;
			}
		}
	}

	/// <summary>
	/// Opens the DesignNetwork topic.
	/// </summary>
	[Guid("F40D52DF-8704-4aec-AFD4-16744287B63B")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Help.DesignNetworkHelpCommand")]
	[ComVisible(true)]
	public class DesignNetworkHelpCommand : HelpCommand
	{
		public DesignNetworkHelpCommand()
			: base()
		{
			ResetCaptionMessageTooltip();
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.DESIGN_NETWORK_HELP_COMMAND);
		}

		protected override FogHelpCodes HelpCode
		{
			get
			{
				return FogHelpCodes.DesignNetwork;
			}
		}
	}
}
