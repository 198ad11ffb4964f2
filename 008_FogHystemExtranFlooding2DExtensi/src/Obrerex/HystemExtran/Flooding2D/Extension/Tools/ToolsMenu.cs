/*
 * Defines a COM-visible tools menu that registers three command types under a caption taken from
 * resources.
 */
using System;
using System.Runtime.InteropServices;

using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.Properties;

namespace Fog.HystemExtran.Flooding2D.Extension.Tools
{
    [ComVisible(true)]
    [Guid("15b4ca54-4310-4cfe-914e-49a341f76e98")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Tools.ToolsMenu")]
    public sealed class ToolsMenu : FogMenu
    {
        public ToolsMenu()
        {
            // Items are registered by type rather than by instance, in this order: laserscan clip,
            // progress manager, then donut splitting.
            AddItem(typeof(LaserscanClipCommand));
            AddItem(typeof(ProgressManagerCommand));
            AddItem(typeof(SplitDonutGroundclassAreasCommand));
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
