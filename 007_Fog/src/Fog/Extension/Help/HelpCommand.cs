/*
 * Base class for commands that open a help topic: a subclass picks the topic by overriding
 * HelpCode, and a click asks the extension's current help system to show it, turning any failure
 * into a warning. The command is always enabled and skips the base demo-mode check when the usage
 * is None.
 */
using System;
using Fog.Extension.Impl;
using FOG.Interfaces;
using ESRI.ArcGIS.ADF.BaseClasses;
using System.Windows.Forms;

namespace Fog.Extension.Help
{
    public abstract class HelpCommand : FogMxCommand
    {
        protected HelpCommand()
            : base()
        {
            BitmapName = "Fog.Extension.Help.res.HelpCommand.bmp";
            // Derived from the runtime subclass, so a subclass named X gets the command name
            // "Help_X".
            CommandName = "Help_" + this.GetType().Name;
        }

        protected virtual FogHelpCodes HelpCode
        {
            // Subclasses that don't override this request the Undefined topic.
            get { return FogHelpCodes.Undefined; }
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.None) // Help commands available also in demo mode
                return;
            base.ValidateDemoMode(demoMode);
        }

        protected override void OnClicked()
        {
            try
            {
                IHelpSystem current_help = this.Extension.HelpFactory.Current;
                current_help.ShowTopic(this.HelpCode);
            }
            catch (Exception e)
            {
                this.Context.ShowWarningMessage(e.Message);
            }
        }

        protected override bool IsEnabled()
        {
            return true;
        }
    }
}
