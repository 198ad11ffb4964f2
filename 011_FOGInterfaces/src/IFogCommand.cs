/*
 * A change-listening command with a bitmap name, a button ProgID and a checked state, plus resets
 * for caption, message, tooltip and category.
 */
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public interface IFogCommand : ICalveNiaChangeListener
    {
        string BitmapName { get; }
        string ButtonProgID { get; }

        bool CheckedState { get; set; }

        void ShowArcGISStatusString();
        void ResetCaptionMessageTooltip();
        void ResetCategory();
    }
}
