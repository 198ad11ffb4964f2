/*
 * Builds the identify toolbar by adding COM command items by ProgID in display order, with group
 * separators between them. It also exposes the ProgID and GUID as constants so other commands can
 * refer to the toolbar. The toolbar caption is built from a resource string.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;

using FOG.Common.FormControls;
using FOG.Interfaces;

using FOG.Common;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Network.Identify
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CF20BA42-C53D-47fb-8DD9-EB38294662C7")]
    [ProgId("FOG.Extension.Network.IdentifyToolbar")]
    public sealed class IdentifyToolbar : FogApplicationToolbar
    {
        #region Class Members

        /// <summary>
        /// Used by IdentityToolbarCommand to name this toolbar as its docked toolbar; it must match
        /// the ProgId attribute above.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Network.IdentifyToolbar";
        public const string GUID = "CF20BA42-C53D-47fb-8DD9-EB38294662C7";

        #endregion


        #region constructor

        /// <summary>
        /// Standard constructor for objects of class IdentifyToolbar.
        /// </summary>
        public IdentifyToolbar()
        {
            // Items are added by ProgID in the order they appear. Each BeginGroup starts a new
            // visual group, so the group editing command and the help command sit in separate
            // groups.
            AddItem("FOG.Extension.Network.IdentifiableLayersCombobox");
            AddItem("FOG.Extension.Network.ObjectInfoTool");
            AddItem("FOG.Extension.Network.CrossingSectionViewerTool");
            BeginGroup();

            AddItem("FOG.Extension.Network.GroupEditingCommand");
            BeginGroup();

            AddItem("FOG.Extension.Help.InfoGroupEditHelpCommand");
        }
        #endregion // Standard constructor

        #region IRootObject-Member

        /// <summary>
        /// Get the caption for this toolbar.
        /// </summary>
        public override string Caption { get { return MakeFullToolbarCaption(Resources.IDENTIFY_TOOLBAR); } }

        /// <summary>
        /// Get the name for this toolbar.
        /// </summary>
        public override string Name { get { return "IdentifyToolbar"; } }

        #endregion // IRootObject-Member
    }

}
