/*
 * A plain validation result for a layer, telling whether validation could run and how many items
 * were invalid; both values can be set freely.
 */
using FOG.Interfaces;
using FOG.Common;
using FOG.Project;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.Objects;

namespace FOG.Project.Validation
{
    public class LayerValidationResult : ILayerValidationResult
    {
        public bool AbleToValidate { get; set; }

        public int InvalidItemsCount { get; set; }

    }
}
