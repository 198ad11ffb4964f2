/*
 * Adds a COM-visible menu command that opens the application's About window through the extension.
 * The constructor sets the category and then the caption, message and tooltip before assigning the
 * command name. The text is built by inserting the application name into a resource template. The
 * command is always enabled and stays usable in the Available demo mode.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid("9472AA81-A42D-48ab-A425-535BD0ED5C7B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.AboutCommand")]
    [ComVisible(true)]
    public sealed class AboutCommand : FOG.Common.FOGMxCommand
    {
        #region Constructors

        public AboutCommand()
            : base()
        {
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Base_AboutCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand

        public override void ResetCaptionMessageTooltip()
        {
            // The four project type flags are combined with bitwise OR, so one call gives every
            // listed project type the same formatted text.
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                string.Format(
                    Resources.ABOUT_FOG_COMMAND_TEMPLATE,
                    FOG.Project.ApplicationManagement.AbstractApplicationDescription.ApplicationName
                )
            );
        }

        #endregion implementation FogMxCommand

        #region event handlers

        protected override void OnClicked()
        {
            Extension.ShowAbout();
        }

        #endregion event handlers

        #region private methods

        protected override bool IsEnabled()
        {
            return true;
        }

        #endregion private methods

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.Available)
                return;
            base.ValidateDemoMode(demoMode);
        }
    }
}
