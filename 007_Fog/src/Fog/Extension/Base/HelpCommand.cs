/*
 * Adds an always-enabled COM command that shows help contents from the extension's current help
 * provider. The constructor sets the bitmap, category and text. The tooltip is built by inserting
 * the application name into a help resource template for the four listed project types.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [ProgId("FOG.Extension.Base.HelpCommand")]
    [Guid("A0343DBC-8C36-4a02-B654-C46C704267FE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class HelpCommand : FOG.Common.FOGMxCommand
    {
        #region Constructors

        public HelpCommand()
            : base()
        {
            BitmapName = "FOG.Extension.Base.res.HelpCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Base_HelpCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand
        
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                string.Format(
                    Resources.HELP_COMMAND_TEMPLATE,
                    FOG.Project.ApplicationManagement.AbstractApplicationDescription.ApplicationName
                )
            );
        }

        #endregion implementation FogMxCommand

        #region event handlers

        protected override void OnClicked()
        {
            try
            {
                // Any exception while reaching or showing help is caught and ignored, so a failed
                // click shows no message.
                Extension.HelpFactory.Current.ShowContent();
            }
            catch (Exception)
            {
            }
        }

        protected override bool IsEnabled()
        {
            // Returns true without consulting the base class, so the command is enabled whatever
            // the project state.
            return true;
        }

        #endregion event handlers
    }
}
