/*
 * Defines a COM-visible external menu, internally named "Demand", with a localized caption.
 * IsEnabled returns false as soon as the base check fails, and otherwise allows the menu only when
 * the current project type is Pipes.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Catchment.EpanetDemandsMenu")]
    [ComVisible(true)]
    [Guid("829B03A0-E6B5-41f6-8788-712E90229DD2")]
    public sealed class EpanetDemandsMenu : FOGBaseExternalMenu 
    {
        public EpanetDemandsMenu() 
            : base()
        {
            this.ResetCategory();
            ResetCaptionMessageTooltip();

            m_commandName = "Catchment_EpanetDemandsMenu";
            // The menu name is kept separate from m_commandName, so the menu and its command are
            // identified by different strings.
            m_menuName = "Demand";
            this.MenuCaption = FOG.Extension.Properties.Resources.EPANET_DEMAND_MENU;
        }

		public override void ResetCaptionMessageTooltip()
        {
        	this.SetCaptionMessageTooltip(ProjectTypes.All, new string[] { FOG.Extension.Properties.Resources.EPANET_DEMAND_MENU });
        }

        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
            {
                return false;
            } 

            return this.CurrentProjectType == ProjectTypes.Pipes;
        }
    }
}
