/*
 * Runs the repository's project creation, copy and cut commands through their dialogs, and checks
 * the projects, files and messages they leave behind. Most tests open a project in a
 * He7Environment, answer each dialog as it appears through WhileAnswering, and let Browse walk the
 * folder browser down to a prepared folder. One test starts the host itself to reach the started
 * extension's repository, and it cleans up its user, folders and host in a finally block. Ids
 * reads a layer's IDs in sorted order so the contents of a new project can be compared as plain
 * lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project;
using Fog.HystemExtran.Extension;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;
using static FOG.Tests.NetworkEditingTests;

namespace FOG.Tests
{
    /// <summary>
    /// Creating a project through the repository of the started extension, cutting a project to a smaller
    /// one.
    /// </summary>
    [Collection("Host")]
    public class ProjectRepositoryTests
    {
        [Fact]
        public void ANewProjectWhoseFolderCannotBeMadeIsReportedAndNothingIsCopied()
        {
            using (var environment = new He7Environment())
            {
                // a file already named as the project in the folder of the user's last project
                string folder = Path.Combine(Path.GetTempPath(), "fog-blocked-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // Because a plain file already sits at the path "Quay", no project folder of that
                // name can be created there.
                File.WriteAllText(Path.Combine(folder, "Quay"), string.Empty);
                IFogUser user = environment.Repository.ConfigurationManager.CurrentUser;
                // The new project dialog starts in the folder the user last used, so setting this
                // value points the dialog at the blocked folder.
                user.SetValue("NewProjectDialog", "Model FullPath", folder);
                var messages = new List<string>();
                try
                {
                    He7Environment.WhileAnsweringNewProjectDialog(messages, "Quay", ProjectTypes.HystemExtran7, environment.Repository.CreateNewProject);
                }
                finally
                {
                    // The folder is deleted even when answering the dialog throws, so no file is
                    // left in the temp path.
                    Directory.Delete(folder, true);
                }

                // Exactly one message is expected, and it must be the resource's error text for a
                // project that cannot be created.
                Assert.Equal(new[] { FOG.Common.Properties.Resources.ERROR_CANT_CREATE_NEW_PROJECT }, messages);
                // A failed creation must not leave a half-made project as the repository's current
                // one.
                Assert.Null(environment.Repository.CurrentProject);
            }
        }

        [Fact]
        public void AnEpanetProjectIsCreatedInItsProjectedDefaultReference()
        {
            var messages = new List<string>();
            // The host is started here rather than through He7Environment, so it has to be stopped
            // in the finally block.
            Host host = ExtensionTests.StartHost(messages);
            IFogExtension extension = host.StartedExtensions.OfType<HeExtension>().Single();
            IFogConfigurationManager configuration = extension.ConfigurationManager;
            var repository = (CalveNiaRepository)extension.ProjectRepository;
            // Eight characters of a GUID make a user name no other run shares; the user is removed
            // again in finally.
            string user = "creator" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string folder = Path.Combine(Path.GetTempPath(), "fog-new-" + Guid.NewGuid().ToString("N"));
            // the template the repository makes for UTM 33N (the first project in that reference makes it)
            string template = Path.Combine(Path.Combine(Path.Combine(configuration.ApplicationDataPath, "Templates"), "Epanet"), "WGS_1984_UTM_Zone_33N");
            try
            {
                // Deleting any existing template for this reference makes the repository build it
                // again, so that path is what the test runs.
                if (Directory.Exists(template))
                {
                    Directory.Delete(template, true);
                }
                Directory.CreateDirectory(folder);
                // a logged-on user who last created a project in the folder
                configuration.AddUser(user);
                configuration.SetCurrentUserByName(user);
                configuration.CurrentUser.SetValue("NewProjectDialog", "Model FullPath", folder);

                // the new project dialog: EPANET with its default map reference (UTM 33N), the name, OK
                He7Environment.WhileAnsweringNewProjectDialog(messages, "Harbour", ProjectTypes.Epanet, repository.CreateNewProject);

                // The repository places a new project at folder/name/name.mxd.
                ICalveNia project = repository.GetProject(Path.Combine(Path.Combine(folder, "Harbour"), "Harbour.mxd"));
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // its opening is left to the licence check (the extension stays disabled): the project loads as the
                // repository loads it once the check lets it through
                project.LoadProject();
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                Assert.NotNull(manholes.ESRIFeatureClass);
                // 32633 is the EPSG factory code of the UTM 33N reference the template is named
                // after; both the manholes' feature class and the project's map reference must
                // carry it.
                Assert.Equal(32633, manholes.ESRISpatialReference.FactoryCode);
                Assert.Equal(32633, project.Metadata.MapSpatialReference.FactoryCode);
            }
            finally
            {
                configuration.RemoveUser(user);
                Directory.Delete(folder, true);
                ExtensionTests.StopHost(host, messages);
            }
        }

        [Fact]
        public void ACutOfASelectionCarriesOnlyTheSelectedCatchments()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia whole = Open(environment, "Whole");
                IFogElement pipes = whole.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogElement catchments = whole.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)whole.Structure.Workspace;
                edit.StartEditing(false);
                // catchments C1 to C4 side by side, pipes P1 and P2 between manholes M1 to M3 along them
                for (int i = 1; i <= 4; i++)
                {
                    // C1 to C4 are 90 by 100 rectangles set 100 apart in X: C1 spans 1100 to 1190,
                    // C4 spans 1400 to 1490.
                    He7Environment.AddFeature(catchments.ESRIFeatureClass, He7Environment.Rectangle(1000 + 100 * i, 2000, 1090 + 100 * i, 2100),
                        catchments.Fields.FindESRIName(StructureConstants.Catchments.CATCHMENT_ID), "C" + i);
                }
                IFogElement manholes = whole.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                for (int i = 1; i <= 3; i++)
                {
                    // M1, M2 and M3 sit at X 1100, 1200 and 1300, just below the catchments.
                    He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000 + 100 * i, 1990),
                        manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "M" + i);
                }
                for (int i = 1; i <= 2; i++)
                {
                    // P1 runs from M1 to M2 and P2 from M2 to M3, each line ending where the next
                    // manhole stands.
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000 + 100 * i, 1990, 1100 + 100 * i, 1990),
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P" + i,
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), "M" + i,
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID), "M" + (i + 1));
                }
                edit.StopEditing(true);
                // both pipes and C1 selected on their layers
                ((IFeatureSelection)pipes.ESRIFeatureLayer).SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);
                ((IFeatureSelection)catchments.ESRIFeatureLayer).SelectFeatures(GdbUtils.CreateQueryFilter(string.Empty,
                    FogQueryConstructor.FieldEquals(catchments, StructureConstants.Catchments.CATCHMENT_ID, "C1")), esriSelectionResultEnum.esriSelectionResultNew, false);

                var messages = new List<string>();
                // The cut goes into a folder inside the environment's folder, so it is removed
                // with the environment.
                string folder = Directory.CreateDirectory(Path.Combine(environment.Folder, "Cuts")).FullName;

                // the cut command clicked; its dialog answered with a folder picked in the folder browser and the name
                // "Part" (the options as they stand), the copy's progress windows run to their end, and the new project
                // opened when asked
                WhileAnswering(messages, form => form is CopyProjectDialog || form.Controls.OfType<TreeView>().Any() || form.GetType().Name == "ProgressBar"
                    || form.Controls.OfType<Button>().Any(button => button.Text.Replace("&", "") == "Yes"), form =>
                {
                    // The select button opens the folder browser. That browser is answered by the
                    // branch below before the name is typed and OK is clicked.
                    if (form is CopyProjectDialog)
                    {
                        ((Button)form.Controls.Find("projectSelectPathButton", true).Single()).PerformClick();
                        // The name decides both the new folder and the .mxd, which gives
                        // folder/Part/Part.mxd.
                        form.Controls.Find("modelNameEditBox", true).Single().Text = "Part";
                        ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                    }
                    else if (form.Controls.OfType<TreeView>().Any())
                    {
                        Browse(form, folder);
                    }
                    else if (form.GetType().Name != "ProgressBar")
                    {
                        // The ampersand is removed because the button text may mark a mnemonic,
                        // for example "&Yes".
                        form.Controls.OfType<Button>().First(button => button.Text.Replace("&", "") == "Yes").PerformClick();
                    }
                }, () => environment.Click(new Fog.HystemExtran.Extension.ProjectManagement.CutProjectCommand()));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // Answering Yes opens the new project, so it has become the repository's current
                // project.
                ICalveNia part = environment.Repository.CurrentProject;
                Assert.Equal(Path.Combine(Path.Combine(folder, "Part"), "Part.mxd"), part.MxdFilePath);
                // Both pipes were selected and both are carried over.
                Assert.Equal(new[] { "P1", "P2" }, Ids(part.Structure[StructureConstants.Pipes.ELEMENT_NAME]));
                // Only C1 was selected, so C2 to C4 are left out even though they lie next to the
                // carried pipes.
                Assert.Equal(new[] { "C1" }, Ids(part.Structure[StructureConstants.Catchments.ELEMENT_NAME]));
            }
        }

        [Fact]
        public void ACopyWhoseFolderCannotBeMadeIsReportedAndTheDialogStaysOpen()
        {
            using (var environment = new He7Environment())
            {
                // The copy acts on this open project, which must still be current after the copy
                // fails.
                ICalveNia whole = Open(environment, "Whole");
                var messages = new List<string>();
                string folder = Directory.CreateDirectory(Path.Combine(environment.Folder, "Cuts")).FullName;
                // a file where the new project's folder is to be made
                File.WriteAllText(Path.Combine(folder, "Part"), "");
                // Set inside the answer, while the dialog is still on screen, and checked only
                // after the command has returned.
                bool stayedOpen = false;

                WhileAnswering(messages, form => form is CopyProjectDialog || form.Controls.OfType<TreeView>().Any(), form =>
                {
                    if (form is CopyProjectDialog)
                    {
                        ((Button)form.Controls.Find("projectSelectPathButton", true).Single()).PerformClick();
                        // OK is clicked with the blocked name, and the dialog must stay on screen
                        // with no result.
                        form.Controls.Find("modelNameEditBox", true).Single().Text = "Part";
                        ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                        // given up with Cancel
                        stayedOpen = form.Visible && form.DialogResult == DialogResult.None;
                        ((Button)form.Controls.Find("cancelButton", true).Single()).PerformClick();
                    }
                    else
                    {
                        // Any other matching form is the folder browser opened by the select
                        // button.
                        Browse(form, folder);
                    }
                }, () => environment.Click(new Fog.HystemExtran.Extension.ProjectManagement.CopyProjectCommand()));

                Assert.True(stayedOpen);
                // The single message must name the path that could not be made.
                Assert.Contains(Path.Combine(folder, "Part"), Assert.Single(messages));
                // Assert.Same checks that the current project is the very same object, not only
                // one with the same path.
                Assert.Same(whole, environment.Repository.CurrentProject);
            }
        }

        /// <summary>
        /// Mono's folder browser answered: its tree opened node by node down to the folder, the folder's node clicked, OK.
        /// </summary>
        private static void Browse(Form browser, string folder)
        {
            // The browser holds exactly one tree; Single throws if it has none or more than one.
            TreeView tree = browser.Controls.OfType<TreeView>().Single();
            // RealPath is read by reflection from the node's own type, because TreeNode itself has
            // no such property.
            PropertyInfo path = tree.Nodes[0].GetType().GetProperty("RealPath");
            TreeNode node = tree.Nodes[0];
            // The walk stops only when a node's path equals the folder exactly.
            while (Convert.ToString(path.GetValue(node)) != folder)
            {
                node.Expand();
                // Each step picks the child whose path, with a trailing slash, starts the folder's
                // path. A trailing slash keeps "/tmp/a" from matching "/tmp/ab", and TrimEnd turns
                // the root "/" into "/" again instead of "//". First throws if no child leads on.
                node = node.Nodes.Cast<TreeNode>().First(child => (folder + "/").StartsWith(Convert.ToString(path.GetValue(child)).TrimEnd('/') + "/"));
            }
            tree.SelectedNode = node;
            // The browser's accept button confirms the selected node, just as OK would.
            browser.AcceptButton.PerformClick();
        }

        private static IEnumerable<string> Ids(IFogElement element)
        {
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, false))
            {
                // ToList runs the query while the cursor is still open; a lazy Select would only
                // read the rows after the using block had disposed the cursor. Sorting makes the
                // result independent of the cursor's row order.
                return cursor.Rows.Select(row => Convert.ToString(element.GetRowValue(row, element.Fields.IDFieldName))).OrderBy(id => id).ToList();
            }
        }
    }
}
