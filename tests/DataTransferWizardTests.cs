/*
 * UI tests of the HystemExtran data transfer command. Each test writes its source data and then
 * runs the import wizard as a user would. Transfer clicks the command and answers the forms it
 * opens. The wizard form is filled by the test's action and closed. Each field mapping dialog is
 * answered by s_mapping, which Choose sets from Mapping just before it presses the fields button
 * that opens that dialog. Type, Choose and Ok find controls by name on the form. The results are
 * read back from the project's elements with Values, which turns DBNull into the type's default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;
using static FOG.Tests.NetworkEditingTests;

namespace FOG.Tests
{
    /// <summary>
    /// The data transfer command (010) on a HystemExtran 7 project, clicked just behind the licence
    /// check: its import wizard (019) filled in as a user does, the source path typed, the source
    /// classes chosen in the combo boxes, their fields mapped in the grid and OK pressed.
    /// </summary>
    [Collection("Host")]
    public class DataTransferWizardTests
    {
        [Fact]
        public void ShapefilesOfManholesAndPipesAreImportedWithTheFieldsMapped()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = Open(environment, "Shapefiles");
                // A shapefile source with manhole IDs, so both elements can be mapped.
                string folder = Shapefiles(project, true);
                var messages = new List<string>();

                Transfer(environment, messages, wizard =>
                {
                    Type(wizard, "txtNetworkWorkspacePath", folder);
                    // Field names and source names come in pairs: ManholeID from NAME, TopLevel
                    // from DECKEL.
                    Choose(wizard, "Manhole", "schacht", "ManholeID", "NAME", "TopLevel", "DECKEL");
                    Choose(wizard, "Pipe", "haltung", "PipeID", "NAME", "FromManholeID", "VON", "ToManholeID", "BIS");
                    Ok(wizard);
                });

                // Each message box the import shows is collected; joining them into the assertion
                // text shows why a run failed.
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // Manholes S1 to S3 come from the shapefiles, so NAME was mapped to the ID.
                Assert.Equal(new[] { "S1", "S2", "S3" }, Values<string>(manholes, StructureConstants.Manholes.MANHOLE_ID));
                // The top levels 12.5, 11.0 and 10.0 show that DECKEL was mapped to TopLevel.
                Assert.Equal(new double?[] { 12.5, 11.0, 10.0 }, Values<double?>(manholes, StructureConstants.Manholes.TOP_LEVEL));
                Assert.Equal(new[] { "H1", "H2" }, Values<string>(pipes, StructureConstants.Pipes.PIPE_ID));
                // The BIS values reach the to-manhole field of the two pipes.
                Assert.Equal(new[] { "S2", "S3" }, Values<string>(pipes, StructureConstants.Pipes.TO_MANHOLE_ID));
            }
        }

        [Fact]
        public void ManholesWithoutTheIdFieldAreReportedAndLeftOut()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = Open(environment, "NoId");
                // The manhole shapefile has no NAME field, so ManholeID cannot be mapped.
                string folder = Shapefiles(project, false);
                var messages = new List<string>();

                Transfer(environment, messages, wizard =>
                {
                    Type(wizard, "txtNetworkWorkspacePath", folder);
                    // the manholes' source has no ID field: the mapping is given up with Cancel
                    Choose(wizard, "Manhole", "schacht", "TopLevel", "DECKEL");
                    Choose(wizard, "Pipe", "haltung", "PipeID", "NAME", "FromManholeID", "VON", "ToManholeID", "BIS");
                    Ok(wizard);
                });

                // The wizard reports that datasets without an ID are skipped.
                Assert.Contains(FOG.Project.DorneTia.Properties.Resources.DATASETS_WITH_NO_ID_WILL_BE_IGNORED, messages);
                // No manhole rows are written.
                Assert.Empty(HeImportTests.Rows(project.Structure[StructureConstants.Manholes.ELEMENT_NAME]));
                // The pipes, which do have their ID, are still imported.
                Assert.Equal(new[] { "H1", "H2" }, Values<string>(project.Structure[StructureConstants.Pipes.ELEMENT_NAME], StructureConstants.Pipes.PIPE_ID));
            }
        }

        [Fact]
        public void AFileGeodatabaseIsImportedAndTheProcessGoesOn()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = Open(environment, "Geodatabase");
                // The source here is a file geodatabase whose classes are named Manhole and Pipe.
                string geodatabase = environment.CreateSourceGeodatabase();
                var messages = new List<string>();

                Transfer(environment, messages, wizard =>
                {
                    Type(wizard, "txtNetworkWorkspacePath", geodatabase);
                    // The source fields are ID and TOPLEVEL, so the pairs differ from the
                    // shapefile tests.
                    Choose(wizard, "Manhole", "Manhole", "ManholeID", "ID", "TopLevel", "TOPLEVEL");
                    Choose(wizard, "Pipe", "Pipe", "PipeID", "ID", "FromManholeID", "FROMMANHOLEID", "ToManholeID", "TOMANHOLEID");
                    Ok(wizard);
                });
                // the objects the import left behind are finalized
                GC.Collect();
                // Blocks until the finalizers queued by the collection above have run.
                GC.WaitForPendingFinalizers();

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                // Manhole IDs M1 and M2 with their top levels.
                Assert.Equal(new[] { "M1", "M2" }, Values<string>(manholes, StructureConstants.Manholes.MANHOLE_ID));
                Assert.Equal(new double?[] { 12.5, 11.0 }, Values<double?>(manholes, StructureConstants.Manholes.TOP_LEVEL));
                // One pipe, leading to M2.
                Assert.Equal(new[] { "M2" }, Values<string>(project.Structure[StructureConstants.Pipes.ELEMENT_NAME], StructureConstants.Pipes.TO_MANHOLE_ID));
            }
        }

        [Fact]
        public void APipeOfTheProjectWithoutShapeAndLengthDoesNotStopTheImport()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = Open(environment, "NoShape");
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // The existing pipe is written in its own edit session on the project workspace
                // and saved before the wizard runs.
                var edit = (IWorkspaceEdit)project.Structure.Workspace;
                edit.StartEditing(false);
                // A null shape and only an ID, P0, give a pipe without shape and length.
                He7Environment.AddFeature(pipes.ESRIFeatureClass, null, pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P0");
                edit.StopEditing(true);
                string geodatabase = environment.CreateSourceGeodatabase();
                var messages = new List<string>();

                Transfer(environment, messages, wizard =>
                {
                    Type(wizard, "txtNetworkWorkspacePath", geodatabase);
                    Choose(wizard, "Manhole", "Manhole", "ManholeID", "ID", "TopLevel", "TOPLEVEL");
                    Choose(wizard, "Pipe", "Pipe", "PipeID", "ID", "FromManholeID", "FROMMANHOLEID", "ToManholeID", "TOMANHOLEID");
                    Ok(wizard);
                });

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // The manholes are imported even though the project already held the shapeless
                // pipe.
                Assert.Equal(new[] { "M1", "M2" }, Values<string>(project.Structure[StructureConstants.Manholes.ELEMENT_NAME], StructureConstants.Manholes.MANHOLE_ID));
            }
        }

        /// <summary>
        /// A folder of shapefiles: three manholes (S1 to S3, with their top levels) and the two
        /// pipes between them; the manholes' ID field NAME only if asked for.
        /// </summary>
        private static string Shapefiles(ICalveNia project, bool manholeIds)
        {
            // The shapefiles folder sits beside the project's map document.
            string folder = Path.Combine(Path.GetDirectoryName(project.MxdFilePath), "Shapefiles");
            Directory.CreateDirectory(folder);
            // Opening a folder as a shapefile workspace makes each class created below a
            // shapefile.
            var workspace = (IWorkspace)new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass().OpenFromFile(folder, 0);
            var edit = (IWorkspaceEdit)workspace;
            edit.StartEditing(false);
            // DECKEL is always present; NAME is added only when manholeIds is true, which is the
            // case ManholesWithoutTheIdFieldAreReportedAndLeftOut removes.
            var manholeFields = new List<IField> { GdbUtils.CreateField("DECKEL", "DECKEL", esriFieldType.esriFieldTypeDouble, 0, null, true) };
            if (manholeIds)
            {
                manholeFields.Add(GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeString, 20, null, true));
            }
            IFeatureClass manholes = GdbUtils.CreateFeatureClass(workspace, "schacht", esriGeometryType.esriGeometryPoint, He7Environment.SpatialReference, manholeFields.ToArray());
            IFeatureClass pipes = GdbUtils.CreateFeatureClass(workspace, "haltung", esriGeometryType.esriGeometryPolyline, He7Environment.SpatialReference,
                new[] { GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeString, 20, null, true),
                        GdbUtils.CreateField("VON", "VON", esriFieldType.esriFieldTypeString, 20, null, true),
                        GdbUtils.CreateField("BIS", "BIS", esriFieldType.esriFieldTypeString, 20, null, true) });
            double[] tops = { 12.5, 11.0, 10.0 };
            // Manholes at x = 1000, 1100 and 1200 on y = 2000, with top levels 12.5, 11.0 and 10.0
            // and, when asked, the names S1 to S3.
            for (int i = 0; i < 3; i++)
            {
                He7Environment.AddFeature(manholes, He7Environment.Point(1000 + 100 * i, 2000), manholeIds ? new object[] { "DECKEL", tops[i], "NAME", "S" + (i + 1) } : new object[] { "DECKEL", tops[i] });
            }
            // Each pipe joins two neighbouring manholes; VON and BIS hold the from and to names.
            He7Environment.AddFeature(pipes, He7Environment.Line(1000, 2000, 1100, 2000), "NAME", "H1", "VON", "S1", "BIS", "S2");
            He7Environment.AddFeature(pipes, He7Environment.Line(1100, 2000, 1200, 2000), "NAME", "H2", "VON", "S2", "BIS", "S3");
            // Saves the edits so the wizard reads the features from the shapefiles.
            edit.StopEditing(true);
            return folder;
        }

        /// <summary>
        /// The data transfer command's click as the host makes it; the wizard it opens
        /// is filled in by the action and closed, each field mapping dialog answered as the
        /// wizard's action last asked, and every message box read into the list.
        /// </summary>
        internal static void Transfer(He7Environment environment, List<string> messages, Action<Form> fill)
        {
            ESRI.ArcGIS.SystemUI.ICommand command = new Fog.HystemExtran.Extension.ImportExport.DataTransferCommand();
            // Forms are matched by type name: the wizard and its field mapping dialog; every other
            // form is left to WhileAnswering.
            WhileAnswering(messages, form => form.GetType().Name == "HeImportWizardDialog" || form.GetType().Name == "HeImportWizardFieldMappingDialog", form =>
            {
                // The wizard is filled and closed by the handler itself.
                if (form.GetType().Name == "HeImportWizardDialog")
                {
                    fill(form);
                    form.Close();
                }
                else
                {
                    // The dialog is answered by the action the latest Choose stored.
                    s_mapping(form);
                }
            }, () => environment.Click(command));
        }

        /// <summary>
        /// Static state shared by Choose and the handler in Transfer; it holds only the answer for
        /// the row last chosen.
        /// </summary>
        private static Action<Form> s_mapping;

        /// <summary>
        /// The path typed into the wizard's box, and the box left for the import mode.
        /// </summary>
        internal static void Type(Form wizard, string box, string path)
        {
            // Activates the wizard so that the Focus calls below can take effect.
            wizard.Activate();
            Control text = wizard.Controls.Find(box, true).Single();
            text.Focus();
            text.Text = path;
            // Moves focus off the box as a user would, so any code the wizard runs when the box
            // loses focus sees the typed path.
            wizard.Controls.Find("cmbImportMode", true).Single().Focus();
        }

        /// <summary>
        /// The element's row ticked, the source class chosen in its combo box and its fields
        /// button pressed, the mapping dialog answered with the fields given.
        /// </summary>
        internal static void Choose(Form wizard, string element, string source, params string[] fieldAndSourceField)
        {
            // Each element has its own row control, named after the element, holding one check
            // box, one combo box and one button.
            Control row = wizard.Controls.Find(element, true).Single();
            row.Controls.OfType<CheckBox>().Single().Checked = true;
            ComboBox combo = row.Controls.OfType<ComboBox>().Single();
            // The item is matched by its text; Single fails the test if the source class is
            // missing or listed twice.
            combo.SelectedItem = combo.Items.Cast<object>().Single(item => item.ToString() == source);
            // Must be set before the click, because the click opens the mapping dialog that reads
            // it.
            s_mapping = Mapping(fieldAndSourceField);
            row.Controls.OfType<Button>().Single().PerformClick();
        }

        /// <summary>
        /// The field mapping dialog's answer: each of the element's fields given set to the source
        /// field named after it in the grid, then OK (or Cancel if the dialog refuses it).
        /// </summary>
        internal static Action<Form> Mapping(params string[] fieldAndSourceField)
        {
            // The arguments are read in pairs: element field, then source field.
            return dialog =>
            {
                var grid = (DataGridView)dialog.Controls.Find("dgvFieldMapping", true).Single();
                for (int i = 0; i < fieldAndSourceField.Length; i += 2)
                {
                    // Rows are found by the field name in brackets at the end of the first cell's
                    // text.
                    DataGridViewRow field = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString().EndsWith("(" + fieldAndSourceField[i] + ")"));
                    var cell = (DataGridViewComboBoxCell)field.Cells[1];
                    // Source items read as the name followed by the same name in brackets, for
                    // example "NAME (NAME)".
                    cell.Value = cell.Items.Cast<object>().Single(item => item.ToString() == fieldAndSourceField[i + 1] + " (" + fieldAndSourceField[i + 1] + ")");
                }
                ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();
                // A dialog still shown after OK has refused the mapping, as when no ID field is
                // mapped, and Cancel closes it.
                if (dialog.Visible)
                {
                    ((Button)dialog.Controls.Find("btnCancel", true).Single()).PerformClick();
                }
            };
        }

        internal static void Ok(Form wizard)
        {
            var ok = (Button)wizard.Controls.Find("btnOK", true).Single();
            // PerformClick on a disabled button does nothing, so the test fails here instead of
            // running no import.
            Assert.True(ok.Enabled);
            ok.PerformClick();
        }

        private static List<T> Values<T>(IFogElement element, string field)
        {
            // Rows come back in the order HeImportTests.Rows yields them; DBNull becomes null for
            // string and double?.
            return HeImportTests.Rows(element).Select(row => element.GetRowValue(row, field)).Select(value => value is DBNull ? default(T) : (T)value).ToList();
        }
    }
}
