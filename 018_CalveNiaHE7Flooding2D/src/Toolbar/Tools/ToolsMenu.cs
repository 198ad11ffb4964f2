/*
 * Menu that lists the laserscan clip command and the process manager command by ProgId, with a
 * resource caption and a fixed internal name.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using CalveNia.HE7Flooding2D.Properties;


namespace CalveNia.HE7Flooding2D.Toolbar.Tools
{
    /// <summary>
    /// Summary description for ToolsMenu.
    /// </summary>
    [Guid("c0275015-ef31-481a-9fac-f1660ad7eb84")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Tools.ToolsMenu")]  
    public sealed class ToolsMenu : FogMenu
    {
        /// <summary>
        /// Repeats the value of the Guid attribute on this class, so both must stay identical.
        /// </summary>
        public const string GUID = "c0275015-ef31-481a-9fac-f1660ad7eb84";
        public const string PROG_ID = "CalveNia.HE7Flooding2D.Toolbar.Tools.ToolsMenu";

        public ToolsMenu()
        {
            // These strings must match the commands' ProgId attributes exactly. The clip command
            // is added before the process manager command.
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Tools.LaserscanClipCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Tools.ProgressManagerCommand");
        }
        public override string Caption
        {
            get { return Resources.TOOLS_MENU; }
        }

        public override string Name
        {
            get { return "Flooding2D_ToolsMenu"; }
        }
    }
}
