/*
 * COM-visible toolbar for longitudinal profile work, assembled in its constructor from command
 * ProgIDs. The order of the AddItem calls is the order of the entries. The three BeginGroup calls
 * split the ten entries into four sets: the three load commands; layout insertion, conversion and
 * batch printing; zoom, close and options; and help.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Windows.Forms;


using stdole;

namespace FOG.Extension.LongitudinalProfile
{
    [GuidAttribute("8184DDBF-D0F2-4d50-B20F-FB954906E7CF")]
    [ProgId("FOG.Extension.LongitudinalProfile.LongitudinalToolbar")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class LongitudinalProfileToolbar : FogApplicationToolbar
    {
        /// <summary>
        /// Repeats the ProgId and Guid attribute values as constants. The attributes use their own
        /// literals, so both places must be edited together.
        /// </summary>
        public const String PROG_ID = "FOG.Extension.LongitudinalProfile.LongitudinalToolbar";
        public const String GUID = "8184DDBF-D0F2-4d50-B20F-FB954906E7CF";

        public LongitudinalProfileToolbar()
        {
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.LoadToProfileCommand");
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.LoadToProfileManagerCommand");
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.LoadProfileManagerCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.InsertProfileToLayoutViewCommand");
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.ConvertProfileLayoutViewToGraphicsCommand");
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.LongitudinalProfileBatchPrinterCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.ZoomToProfileCommand");
            AddItem("FOG.Extension.LongitudinalProfile.CloseProfileCommand");
            AddItem("Fog.HystemExtran.Extension.LongitudinalProfile.OptionProfileCommand");
            BeginGroup();
            AddItem("FOG.Extension.Help.LongitudinalProfileHelpCommand");
        }

        public override string Caption
        {
            get
            {
                // The visible caption is a localized resource passed through the base helper. Name
                // below stays a fixed, non-localized identifier.
                return MakeFullToolbarCaption(Resources.LONGITUDINAL_PROFILE_TOOLBAR);
            }
        }

        public override string Name
        {
            get
            {
                return "LongitudinalProfile";
            }
        }
    }
}
