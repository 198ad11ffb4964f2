namespace Fog.Extension
{
    using System;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using FOG.Common;

    /// <summary>
    /// This class is responsible for changing the arc map user interface.
    /// </summary>
    public abstract class FogArcMapUiInitializer
    {
        /// <summary>
        /// Derived classes make their menu and toolbar changes here. Perform is the only caller.
        /// </summary>
        protected abstract void UpdateUi();

        /// <summary>
        /// Calls the initializer to perform the arc map UI change.
        /// </summary>
        public void Perform()
        {
            UpdateUi();
        }

        /// <summary>
        /// Adds a command to one of the main menus, if it is not yet contained.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="menuProgId">The prog id of the menu.</param>
        private void AddCommandToOneOfMainMenuesIfNotExisted(Type commandType, string menuProgId)
        {
            var commandBars = ApplicationContext.Current.GetCommandItem(
                "esriArcMapUI.MxMenuBar",
                true,
                true,
                -1) as ICommandBar;

            // no command bar, nothing to do
            if (commandBars == null)
            {
                return;
            }

            var mxMenuBarUid = new UIDClass { Value = menuProgId };
            // The search is recursive, so the menu is found even when it is nested inside the menu
            // bar.
            var menu = commandBars.Find(mxMenuBarUid, true) as ICommandBar;

            // no menu, nothing to do
            if (menu == null)
            {
                return;
            }

            var mxCommandUid = new UIDClass { Value = commandType.GUID.ToString("B") };

            // Only the menu's direct items are searched, so repeated calls do not add duplicates.
            // A copy of the command in a submenu does not count as present.
            if (menu.Find(mxCommandUid, false) == null)
            {
                // Missing is passed for the optional index argument.
                menu.Add(mxCommandUid, ref CommonUtils.Missing);
            }
        }

        /// <summary>
        /// Adds the command to the mx help menu if not existed.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        protected void AddCommandToHelpMenuesIfNotExisted(Type commandType)
        {
            AddCommandToOneOfMainMenuesIfNotExisted(
                commandType,
                "esriArcMapUI.MxHelpMenu");
        }
    }
}
