/*
 * Sends each row to an integrity checker kept per layer name and, once checking is done, reports
 * the layers with bad objects. Check creates the checker on the first row of a layer: a
 * PipeIntegrityChecker for the pipe element and a plain FogRowIntegrityChecker for any other
 * element. ShowResults then asks, layer by layer, whether to open the report dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.DataTransfer.IntegrityChecking
{
    public class WorkspaceIntegrityChecker
    {
        private readonly IFogStructure m_structure;
        private readonly Dictionary<string, FogRowIntegrityChecker> m_badObjectsInfo;

        public WorkspaceIntegrityChecker(IFogStructure structure)
        {
            m_badObjectsInfo = new Dictionary<string, FogRowIntegrityChecker>();
            m_structure = structure;
        }

        public void Check(IFogElement fogElement, IRowBuffer featureBuffer)
        {
            // Elements with no layer name are skipped, because the layer name is the key that
            // selects the checker.
            if (string.IsNullOrEmpty(fogElement.LayerName))
            {
                return;
            }

            if (!m_badObjectsInfo.ContainsKey(fogElement.LayerName))
            {
                if (fogElement.InternalName == StructureConstants.Pipes.ELEMENT_NAME)
                {
                    // Building the pipe checker reads all existing manholes, which happens only
                    // once per layer name, on that layer's first pipe row.
                    m_badObjectsInfo.Add(fogElement.LayerName, new PipeIntegrityChecker(m_structure));
                }
                else
                {
                    m_badObjectsInfo.Add(fogElement.LayerName, new FogRowIntegrityChecker(m_structure));
                }
            }

            m_badObjectsInfo[fogElement.LayerName].Check(featureBuffer);
        }

        public void ShowResults()
        {
            foreach (var kvp in m_badObjectsInfo)
            {
                // Layers whose checker found nothing produce no prompt.
                if (kvp.Value.BadObjects.Count == 0)
                {
                    continue;
                }

                if (MessageBox.Show(m_structure.Project.OwnerHWnd,string.Format(Resources.BAD_OBJECTS_ENCOUNTERED_DURING_IMPORT, kvp.Key), Resources.WARNING_CAPTION, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The report is given the checker's own list; the checkers are not reset here,
                    // so calling ShowResults again shows the same results.
                    var report = new Controls.BadObjectsReport(kvp.Key, kvp.Value.BadObjects);
                    report.ShowDialog();
                }
            }
        }
    }
}
