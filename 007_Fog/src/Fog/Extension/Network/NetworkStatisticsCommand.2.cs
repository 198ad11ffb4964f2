/*
 * Toolbar command that shows network statistics for the current project through its network
 * structure. It overrides no IsEnabled, so the base class decides when it is available.
 */
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Runtime.InteropServices;
using FOGMx = FOG.Common.SpatialUtils;

using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Editor;



namespace FOG.Extension.Network
{
    [GuidAttribute("A1D9467A-B1FC-4ff7-AB43-A43F79240EE1")]
    [ProgId("FOG.Extension.Network.NetworkStatisticsCommand")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class NetworkStatisticsCommand : FOGMxCommand
    {
        #region class constructor

        public NetworkStatisticsCommand()
            : base()
        {
            base.BitmapName = "FOG.Extension.Network.res.NetworkStatisticsCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Network_NetworkStatisticsCommand";
        }

        #endregion

        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any, new string[] {Resources.GET_NETWORK_STATISTICS_COMMAND});
        }

        protected override void OnClicked()
        {
            // There is no try/catch here, so any exception from ShowNetworkStatistics reaches the
            // caller of OnClicked, unlike the commands that show a message.
            CurrentProject.Structure.Network.ShowNetworkStatistics();
        }
    }
}
