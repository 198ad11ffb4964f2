/*
 * A command that opens the application's About window through the extension's FOG application. Its
 * caption comes from a resource template filled with the application name. It is always enabled. A
 * limited-action demo license does not block it, while the other demo modes still go through the
 * base check.
 */
using System.Xml.Serialization;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using Fog.Application;
using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.Base
{
    /// <summary>
    /// Команда вызывающая окно "О программе".
    /// </summary>
    public abstract class AboutCommand : FogMxCommand
    {
        protected AboutCommand()
        {
            ResetCaptionMessageTooltip();
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, string.Format(Resources.ABOUT_FOG_COMMAND_TEMPLATE, AbstractApplicationDescription.ApplicationName));
        }

        protected override void OnClicked()
        {
            Extension.FogApplication.ShowAbout();
        }

        protected override bool IsEnabled()
        {
            return true;
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // Limited-action demo mode returns here, so opening the About window never counts as a
            // blocked action.
            if (demoMode == DemoModeUsage.AvailableLimitedActionCount)
                return;

            base.ValidateDemoMode(demoMode);   
        }
    }
}
