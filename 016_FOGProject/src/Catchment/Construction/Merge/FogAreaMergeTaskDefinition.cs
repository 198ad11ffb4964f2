/*
 * Describes one merge: the components taking part, the component to keep, the merged geometry and
 * the target area type. The target type is fixed either by the constructor or, while it is still
 * null, by the first non-null ComponentToKeep. Dispose releases the geometry as a COM object and
 * clears the reference. The finalizer only clears the reference.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction.Merge
{
    public class FogAreaMergeTaskDefinition : IDisposable
    {
        private FogAreaMergeComponentItem m_componentToKeep;

        public FogAreaMergeTaskDefinition()
        {
            Components = new FogAreaMergeComponentItemCollection();
        }

        public FogAreaMergeTaskDefinition(IFogRunoffSourceAreaType targetAreaType)
            : this()
        {
            TargetAreaType = targetAreaType;
        }

        ~FogAreaMergeTaskDefinition()
        {
            Dispose(false);
        }

        public FogAreaMergeComponentItemCollection Components { get; private set; }
        public FogAreaMergeComponentItem ComponentToKeep
        {
            get { return m_componentToKeep; }
            set
            {
                m_componentToKeep = value;
                // Once the target type is set, later assignments to ComponentToKeep do not change
                // it.
                if (TargetAreaType == null && value != null)
                {
                    TargetAreaType = value.AreaType;
                }
            }
        }
        public IGeometry CommonGeometry { get; set; }
        public IFogRunoffSourceAreaType TargetAreaType { get; private set; }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        public void AddComponent(FogAreaMergeComponentItem component)
        {
            Components.Add(component);
        }

        public bool IsNotEnoughForMerge()
        {
            // Example: a kept component and a non-empty geometry with only one component are still
            // not enough, because at least two are needed.
            return (ComponentToKeep == null || GeometryUtils.IsNullOrEmpty(CommonGeometry) || Components.Count() < 2);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Suppressing finalization here stops the finalizer from running again after an
                // explicit Dispose.
                GC.SuppressFinalize(this);
                CommonUtils.ReleaseComObject(CommonGeometry);
            }
            CommonGeometry = null;
        }
    }
}
