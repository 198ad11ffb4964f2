/*
 * Builds a network of two manholes and one pipe in a fresh project, saves two longitudinal
 * sections of it, then runs the batch print with a scripted dialog that picks one section and an
 * output folder. It checks that exactly one PDF is written, named after the chosen section.
 * Features are added inside one edit session, and everything is selected before the sections are
 * built from the selection. The dialog handler has to be registered before the export call,
 * because the dialog is shown during that call. The Add helper maps internal field names to
 * database field names before writing each feature.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.GraphControls;
using FOG.GraphControls.Management;
using FOG.Interfaces;
using Xunit;

namespace FOG.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so they never share the host at
    /// the same time.
    /// </summary>
    [Collection("Host")]
    public class ProfileBatchPrintTests
    {
        [Fact]
        public void TheBatchPrintExportsOnePdfPerChosenSectionIntoTheChosenFolder()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Batch");
                environment.Repository.ConfigurationManager.Application.OpenDocument(project.MxdFilePath);
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)project.Structure.Workspace;
                edit.StartEditing(false);
                // M1 sits at x=1000 and M2 at x=1200, so the pipe's LENGTH of 200 matches the
                // distance between them. Its levels fall from M1's bottom of 100 to M2's bottom of
                // 99.
                Add(manholes, HystemExtranTests.He7Environment.Point(1000, 2000), StructureConstants.Manholes.MANHOLE_ID, "M1",
                    StructureConstants.Manholes.TOP_LEVEL, 103.0, StructureConstants.Manholes.BOTTOM_LEVEL, 100.0);
                Add(manholes, HystemExtranTests.He7Environment.Point(1200, 2000), StructureConstants.Manholes.MANHOLE_ID, "M2",
                    StructureConstants.Manholes.TOP_LEVEL, 103.0, StructureConstants.Manholes.BOTTOM_LEVEL, 99.0);
                Add(pipes, HystemExtranTests.He7Environment.Line(1000, 2000, 1200, 2000), StructureConstants.Pipes.PIPE_ID, "P1",
                    StructureConstants.Pipes.FROM_MANHOLE_ID, "M1", StructureConstants.Pipes.TO_MANHOLE_ID, "M2",
                    StructureConstants.Pipes.FROM_LEVEL, 100.0, StructureConstants.Pipes.TO_LEVEL, 99.0, StructureConstants.Pipes.LENGTH, 200.0);
                // StopEditing(true) saves the three features, so they exist before the layers are
                // selected.
                edit.StopEditing(true);
                // A null filter with a new selection result selects every feature in both layers,
                // so each section below spans the whole network.
                foreach (IFogElement element in new[] { manholes, pipes })
                {
                    ((IFeatureSelection)element.ESRIFeatureLayer).SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);
                }
                // two sections of the route saved with the project, as the profile manager saves them
                var converter = new ProfileConverter { CurrentProject = project };
                IFOGLongitudinalSectionCollection sections = project.Structure.LongitudinalSections;
                sections.Load();
                // Both sections come from the same selection and differ only by name. The slash in
                // "Dock/North" cannot appear in a file name, which the final assertion depends on.
                sections.Add(converter.GetSectionObjectBySelection()).Name = "Quay";
                sections.Add(converter.GetSectionObjectBySelection()).Name = "Dock/North";
                Assert.True(sections.Save());
                // A unique folder per run means only files written by this export can be found
                // there.
                string folder = Path.Combine(Path.GetTempPath(), "fog-batch-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);

                using (var window = new ProfileAndCustomizationTests.ProfileWindow(environment))
                {
                    // the profile element on the layout page, then the batch print (what the command's click reaches
                    // behind the licence check): the dialog lists both sections, the user picks "Dock/North" and a folder
                    window.Manager.LoadMapSelectionToProfile();
                    var document = (ESRI.ArcGIS.ArcMapUI.IMxDocument)environment.Repository.ConfigurationManager.Application.Document;
                    // The page layout is made the active view before the profile is mirrored into
                    // a layout element.
                    document.ActiveView = (IActiveView)document.PageLayout;
                    window.Manager.MirrorProfileToLayoutElement();
                    string[] listed = null;
                    ProfileAndCustomizationTests.WhenShown("ProfileBatchPrintDialog", dialog =>
                    {
                        var grid = (DataGridView)ProfileAndCustomizationTests.Find(dialog, "dgvProfiles");
                        // The first-column names are captured in row order, and checked below
                        // against the order in which the sections were added.
                        listed = grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[0].Value).ToArray();
                        // Clearing first leaves only the chosen row selected. Single throws unless
                        // exactly one row carries that name.
                        grid.ClearSelection();
                        grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == "Dock/North").Selected = true;
                        ProfileAndCustomizationTests.Find(dialog, "txtOutputDirectory").Text = folder;
                        ((Button)ProfileAndCustomizationTests.Find(dialog, "btnOk")).PerformClick();
                    });
                    window.Manager.BatchPrintExportProfiles();
                    Assert.Null(ProfileAndCustomizationTests.Unexpected());
                    Assert.Equal(new[] { "Quay", "Dock/North" }, listed);
                }

                // one PDF, named after the chosen section with the invalid file name character replaced
                string[] written = Directory.GetFiles(folder).Select(Path.GetFileName).ToArray();
                // Only one file is expected, so the unselected "Quay" section is not exported, and
                // the slash has become an underscore.
                Assert.Equal(new[] { "Dock_North.pdf" }, written);
                // "%PDF" is the header that every PDF file starts with.
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, written[0])));
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// fieldAndValue alternates field names and values. The loop rewrites only the even slots
        /// in place, turning internal names into database names, and leaves the values untouched.
        /// </summary>
        private static void Add(IFogElement element, IGeometry shape, params object[] fieldAndValue)
        {
            for (int i = 0; i < fieldAndValue.Length; i += 2)
            {
                fieldAndValue[i] = element.Fields.FindESRIName((string)fieldAndValue[i]);
            }
            HystemExtranTests.He7Environment.AddFeature(element.ESRIFeatureClass, shape, fieldAndValue);
        }
    }
}
