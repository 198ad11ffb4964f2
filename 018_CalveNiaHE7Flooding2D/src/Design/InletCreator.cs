/*
 * Inserts one inlet point into the inlet feature class with a fresh unique ID. Create wraps
 * CreateUnsafe in its own edit operation, which it commits under the insert inlet name or aborts
 * and rethrows on any error. CreateUnsafe only does the insert and relies on the caller having
 * started editing.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Utilities;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace CalveNia.HE7Flooding2D.Design
{
    public class InletCreator
    {
        private readonly IFogElement m_element;

        public InletCreator()
        {
            DatabaseTools.GetIFogElement(Flooding2DStructureConstants.Inlets.ELEMENT_NAME, out m_element);
        }

        internal int CreateUnsafe(IPoint point)
        {
            // Projects the point into the inlet layer's spatial reference before a copy of it
            // becomes the new shape.
            GeometryUtils.Project(point, m_element.ESRISpatialReference);
            var id = m_element.GetNewUniqueId();
            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(m_element.ESRIFeatureClass))
            {
                IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(m_element.ESRIFeatureClass);
                buffer.Shape = GeometryUtils.CreateCopy(point);
                GdbUtils.SetRowValue(buffer, m_element.Fields.IDField.ESRIIndex, id);
                // Returns the value InsertFeature gives for the new feature, which Create passes
                // back as its fid.
                return cursor.InsertFeature(buffer);
            }
        }

        public int Create(IPoint point)
        {
            FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(m_element.Workspace);
            operation.StartEditing();
            int fid;
            try
            {
                fid = this.CreateUnsafe(point);
                operation.StopEditing(Properties.Resources.INSERT_INLET_OPERATION);
            }
            catch
            {
                operation.AbortEditing();
                throw;
            }
            return fid;
        }
    }
}
