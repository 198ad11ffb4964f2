/*
 * Named set of curve settings addressed by string key. It offers counts and name-to-caption maps
 * for all curves and for visible ones, and one call that sets every curve's visibility at once.
 */
using System.Collections.Generic;

namespace FOG.Interfaces.Settings
{
    public interface ICurveSetSetting : IBaseSetting
    {
        void AddCurve(string name, string caption, bool isVisible, ProjectTypes engine);
        bool IsExistCurve(string setItem);
        IFOGCurveInfoSetting GetCurve(string setItem);
        void RemoveCurve(string setItem);

        int CountCurve { get; }
        int CountVisibleCurve { get; }
        IDictionary<string, string> NameCaptionSet { get; }
        IDictionary<string, string> NameVisibleCaptionSet { get; }
        
        void SetAllItemsVisibility(bool value);
    }
}
