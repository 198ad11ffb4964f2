/*
 * Points and envelopes are projected into the Info element's spatial reference before they are
 * used. CreateNewItem stores the new feature inside a workspace edit operation. Only after that
 * operation is stopped does it refresh the element and open the editor for the new OID.
 * EditExistingItem counts the hits from a spatial search and builds a name selection from them,
 * then chooses between opening the single hit and opening the chooser dialog.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Info
{
    /// <summary>
    /// The info notes of a project: the features of its Info element. A new note is placed at a
    /// point in one edit operation and opened in the structure's object editor; the notes inside an
    /// envelope are opened for editing, through the identify chooser when there are several.
    /// </summary>
    public class InfoObjectDataset
    {
        private readonly IFogElement m_infoElement;

        public InfoObjectDataset(IFogElement infoElement)
        {
            if (infoElement == null)
            {
                throw new ArgumentNullException("infoElement");
            }
            m_infoElement = infoElement;
        }

        public void CreateNewItem(IPoint point)
        {
            int oid;
            FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(m_infoElement.Structure.Workspace);
            operation.StartEditing();
            try
            {
                IFeature feature = m_infoElement.ESRIFeatureClass.CreateFeature();
                // The point is copied and projected, so the caller's point is left as it was.
                feature.Shape = point.CopyAndProject(m_infoElement.ESRISpatialReference);
                feature.Store();
                oid = feature.OID;
                operation.StopEditing(m_infoElement.LayerName);
            }
            catch (Exception)
            {
                // On any failure the edit is aborted and the exception rethrown, so neither the
                // refresh nor the editor is reached.
                operation.AbortEditing();
                throw;
            }
            m_infoElement.Refresh();

            m_infoElement.Structure.Editors.Show(Owner, StructureConstants.Info.ELEMENT_NAME, oid);
        }

        public void EditExistingItem(IEnvelope envelope)
        {
            IGeometry area = envelope.CopyAndProject(m_infoElement.ESRISpatialReference);
            IFeatureClass featureClass = m_infoElement.ESRIFeatureClass;
            ISpatialFilter filter = GdbUtils.CreateSpatialFilter(area, featureClass);
            // When there is no ID field, the value is -1, and the OID text is used as the object's
            // ID further down.
            int idIndex = m_infoElement.Fields.IDField != null ? m_infoElement.Fields.IDField.ESRIIndex : -1;

            IFogObjectGroup group = m_infoElement.FogObjectGroup;
            var selection = new FOGObjectNameSelection();
            // This OID is kept for the cases where the editor is opened directly without the
            // chooser.
            int firstOid = -1;
            int count = 0;
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass, filter))
            {
                while (cursor.GetNext())
                {
                    IFeature feature = cursor.CurrentFeature;
                    if (count == 0)
                    {
                        firstOid = feature.OID;
                    }
                    count++;
                    // Without an object group the selection stays empty. The editor then opens the
                    // first feature even when several were hit.
                    if (group != null)
                    {
                        string id = idIndex > -1 ? Convert.ToString(feature.get_Value(idIndex)) : feature.OID.ToString();
                        selection.Add(group.CreateObjectName(id, feature.OID));
                    }
                }
            }
            CommonUtils.ReleaseComObject(filter);

            if (count == 0)
            {
                CommonUtils.ShowInfoMessage(Owner, FOG.Common.Properties.Resources.NO_ARBITRARY_INFO_ITEM_SELECTED);
                return;
            }
            if (count == 1 || group == null)
            {
                m_infoElement.Structure.Editors.Show(Owner, StructureConstants.Info.ELEMENT_NAME, firstOid);
                return;
            }
            using (var dialog = new FOGIntermediateIdentifyForm(m_infoElement.Project, selection))
            {
                // If the dialog is cancelled or returns an OID of -1, no editor is opened.
                if (dialog.ShowDialog(Owner) == DialogResult.OK && dialog.SelectedOid > -1)
                {
                    m_infoElement.Structure.Editors.Show(Owner, StructureConstants.Info.ELEMENT_NAME, dialog.SelectedOid);
                }
            }
        }

        private IWin32Window Owner
        {
            // Without a project the owner is null.
            get { return m_infoElement.Project != null ? m_infoElement.Project.OwnerHWnd : null; }
        }
    }
}
