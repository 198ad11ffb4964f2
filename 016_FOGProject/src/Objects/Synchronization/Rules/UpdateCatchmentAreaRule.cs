/*
 * Recalculates catchment data for polygon features of catchment elements listed in the structure's
 * catchment configuration; subclasses name the total area field.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Objects.Synchronization.Rules
{
    public abstract class UpdateCatchmentAreaRule : FogDatasetRowUpdateRule
    {
        protected abstract string TotalAreaFieldName { get; }

        public override bool IsApplicableTo(IRowBuffer row, IFogElement element)
        {
            if (element.ClassType != ObjectClassType.Catchment || ((IFogDataLayerSet)element).ESRIFeatureClass == null)
                return false;

            var feature = row as IFeatureBuffer;
            if (feature == null || !(feature.Shape is IPolygon))
                return false;

            return element.Structure.Catchment.FOGCatchmentElementNames.Contains(((IFogDataLayerSet)element).InternalName);
        }

        public override void Apply(IRowBuffer row, IFogElement element)
        {
            try
            {
                int index = element.Fields.FindESRIIndex(TotalAreaFieldName);

                // Nothing is recalculated when the total area field is not among the element's
                // fields (index -1).
                if (index > -1)
                {
                    // For an IRow whose total area value was changed in this edit, the calculation
                    // is skipped so the entered value is kept; buffers that are not rows are
                    // always calculated.
                    if (!(row is IRow) || !((IRowChanges)row).get_ValueChanged(index))
                    {
                        element.Structure.Catchment.Calculate(row, element);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An exception was thrown while Updating catchment area", ex);
            }
        }
    }
}
