/*
 * Defines a COM-visible toolbar that lists, by ProgID, the command that creates connection points,
 * the command that deletes the selected ones and a help command. Its caption comes from a
 * localized resource.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Base;

namespace FOG.Extension.Catchment
{
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    public sealed class ConnectionPointConstructionToolbar : FogApplicationToolbar
    {
        public const string GUID = "62F48D0F-09A2-4530-8FCA-1D1F84B287CB";
        /// <summary>
        /// ConnectionPointToolbarCommand passes this constant as the ProgID of the toolbar it
        /// docks, so the two must stay equal.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Catchment.ConnectionPointConstructionToolbar";

        public ConnectionPointConstructionToolbar()
        {
            AddItem("Fog.HystemExtran.Extension.Catchment.CreateConnectionPointsCommand");
            // BeginGroup is called between each pair of items, so every following item opens a new
            // group and the three entries sit in three separate groups.
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.Catchment.DeleteSelectedConnectionPointsCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.Help.DesignConnectionPointHelpCommand");
        }

        public override string Caption
        {
            get { return MakeFullToolbarCaption(FOG.Extension.Properties.Resources.CONNECTON_POINT_TOOLBAR_CAPTION); }
        }

        public override string Name
        {
            get { return "ConnectionPointToolbar"; }
        }
    }
}
