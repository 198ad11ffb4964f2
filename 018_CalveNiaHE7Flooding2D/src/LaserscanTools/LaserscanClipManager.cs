/*
 * Clips elevation data to the model boundary. A dialog asks for the input directory and the output
 * directory name, the boundary polygons are exported to clip_boundaries.xml in the 2D workspace,
 * and the clipping process is started and handed to the process manager window. Cancelling the
 * dialog ends the run before anything is written.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Export;

namespace CalveNia.HE7Flooding2D.LaserscanTools
{
    public class LaserscanClipManager
    {
        public void ClipElevationDataToModelBoundary()
        {
            ClipLaserscanDataToModelBoundaryForm clipForm = new ClipLaserscanDataToModelBoundaryForm();
            if (clipForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string inputDirectoryPath = clipForm.InputDirectoryPath;
            string outputDirectoryName = clipForm.OutputDirectoryName;
            clipForm.Close();
            // All optional layers are switched off for this export, so the file the clipper reads
            // is built without breaklines, buildings, measures, groundtype areas or Hystem areas.
            ModelDefinitionExportManager exporter = new ModelDefinitionExportManager(Fog2DStructureContext.Instance.Structure)
            {
                UseBreaklines = false,
                UseBuildings = false,
                UseMeasures = false,
                Use2DGroundtypeAreas = false,
                Use2DHystemAreas = false
            };
            string workspaceDirectory = Fog2DStructureContext.Instance.Workspace2D;
            exporter.ExportPolygons(workspaceDirectory,
                "clip_boundaries.xml");
            // This path is built from the same directory and file name as the export call above,
            // so the clipper reads exactly the file just written.
            string boundaryFilePath = Path.Combine(workspaceDirectory, "clip_boundaries.xml");
            StartClipProcess(inputDirectoryPath, outputDirectoryName, boundaryFilePath);
        }

        private bool StartClipProcess(string inputDirectoryPath, string outputDirectoryName, string boundaryFilePath)
        {
            // Set before Start so the error message can name the executable. If the constructor
            // throws, the name stays empty.
            string processName = "";
            try
            {
                ClipProcessStarter process = new ClipProcessStarter(inputDirectoryPath, outputDirectoryName, boundaryFilePath);
                processName = process.MyExeNamePublic;
                process.Start();
                Fog2DStructureContext.Instance.ProcessManagerWindow.AddProcessStarter(process);
            }
            catch (Exception ex)
            {
                Fog2DStructureContext.Instance.GetApplicationContext()
                    .ShowErrorMessage("Error when starting " + processName + ": " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
