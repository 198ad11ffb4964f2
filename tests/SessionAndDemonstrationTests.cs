/*
 * Drives commands of a started host or a test environment as a user would: each test runs a
 * command, answers the dialogs it opens through WhileAnswering by filling named controls and
 * pressing buttons, and then checks the configuration manager, the open forms or a simulation
 * timer. Each test has its own messages list, and most tests assert that it stays empty. The
 * helpers build the fixtures: RunEpanet imports and runs a small EPANET network to get a timer,
 * LoadResult writes and imports a result database, and Edit wraps feature additions in one edit
 * session. Tests that change files outside the environment put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.FOG4Epanet;
using FOG.Project.HystemExtran7;
using Fog.HystemExtran.Extension;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;
using static FOG.Tests.NetworkEditingTests;

namespace FOG.Tests
{
    /// <summary>
    /// The session (log on, log off), help and network statistics of a HystemExtran 7 project and the time
    /// demonstration of an EPANET one: the commands' clicks as the host makes them once the licence check lets
    /// them through, their dialogs answered as a user does.
    /// </summary>
    [Collection("Host")]
    public class SessionAndDemonstrationTests
    {
        [Fact]
        public void AUserAddedInTheLogonDialogLogsOnAndOff()
        {
            // the program's start behind the licence check, nobody logged on: the extension's configuration manager
            var messages = new List<string>();
            // The granted licence is disposed last in finally, after the host has stopped, so it
            // covers the host's whole life.
            var licence = new HystemExtranTests.GrantedLicence();
            // The same list goes to StartHost, to WhileAnswering and to the dialog handler, so the
            // single count assertion after the logon checks all of them.
            Host host = ExtensionTests.StartHost(messages);
            // Single throws unless exactly one HeExtension was started, so the test stops here if
            // there is none or more than one.
            IFogConfigurationManager configuration = ((IFogExtension)host.StartedExtensions.OfType<HeExtension>().Single()).ConfigurationManager;
            // A fresh suffix keeps the name from clashing with users left by earlier runs: "logon"
            // followed by the first eight hex digits of a new GUID.
            string user = "logon" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string global = Path.Combine(configuration.ApplicationDataPath, "global.xml");
            // The logon changes the global settings (see "Last User" below), so the current bytes
            // are kept, or null if there is no file, and finally can restore exactly what was
            // there.
            byte[] globalBefore = File.Exists(global) ? File.ReadAllBytes(global) : null;
            try
            {
                // the logon dialog: a new user added through its button, then OK
                WhileAnswering(messages, form => form.GetType().Name == "EvdaniaLogonDialog" || form.GetType().Name == "EnterStringValueForm", form =>
                {
                    // The predicate accepts both dialogs, so this one handler is called for the
                    // logon dialog and also for the string entry form that its add button opens.
                    if (form.GetType().Name == "EnterStringValueForm")
                    {
                        // Find with true searches nested child controls too, and Single fails the
                        // test if the name is missing or appears twice.
                        form.Controls.Find("valueTextBox", true).Single().Text = user;
                        ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                    }
                    else
                    {
                        ((Button)form.Controls.Find("userNameAddButton", true).Single()).PerformClick();
                        // an OK left disabled would keep the dialog open: cancelled, the test fails on the message
                        var ok = (Button)form.Controls.Find("okButton", true).Single();
                        if (!ok.Enabled)
                        {
                            messages.Add("OK is disabled");
                            ok = (Button)form.Controls.Find("cancelButton", true).Single();
                        }
                        ok.PerformClick();
                    }
                }, Item<Fog.HystemExtran.Extension.Logon.LogonCommand>(host).Execute);

                // Joining the messages into the assertion text shows every collected message when
                // the count is not zero.
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // After OK the new user is the current one and has also been stored as the global
                // "Last User".
                Assert.Equal(user, configuration.CurrentUser.UserName);
                Assert.Equal(user, configuration.GlobalProperties.Get("Last User"));

                // Log off goes through the command item's Execute, which is the path a toolbar or
                // menu click takes.
                Item<Fog.HystemExtran.Extension.Logon.LogoffCommand>(host).Execute();

                // After log off no user is current, but the name is kept as LastUserName and a
                // settings file named after the user exists in the "User settings" folder.
                Assert.Null(configuration.CurrentUser);
                Assert.Equal(user, configuration.LastUserName);
                Assert.True(File.Exists(Path.Combine(Path.Combine(configuration.ApplicationDataPath, "User settings"), user + ".xml")));
            }
            finally
            {
                // This cleanup runs whether or not an assertion failed: the test user is removed,
                // global.xml is restored (or deleted if it was not there before), then the host
                // stops before the licence is released.
                configuration.RemoveUser(user);
                if (globalBefore != null)
                {
                    File.WriteAllBytes(global, globalBefore);
                }
                else
                {
                    File.Delete(global);
                }
                ExtensionTests.StopHost(host, messages);
                licence.Dispose();
            }
        }

        [Fact]
        public void ASettingWrittenBeforeAnyIsReadKeepsTheOtherGlobalSettings()
        {
            using (var environment = new He7Environment())
            {
                var description = (FOG.Project.ProjectManagement.FogRepositoryDescription)environment.Repository.ConfigurationManager.RepositoryDescription;
                string folder = Path.Combine(environment.Folder, "Global");
                Directory.CreateDirectory(folder);
                // Each FogGlobalProperties instance over the same folder stands for a separate
                // session; this first one stores one setting and nothing else.
                new FOG.Project.ProjectManagement.FogGlobalProperties(description, folder).Set("Last User", "anna");

                // the next session writes another setting first
                new FOG.Project.ProjectManagement.FogGlobalProperties(description, folder).Set("Last Project", "Harbour");

                // A third instance reads the folder afresh. Finding both keys shows that the
                // second session's Set merged its key into the stored settings rather than
                // replacing them with its single entry.
                var settings = new FOG.Project.ProjectManagement.FogGlobalProperties(description, folder);
                Assert.Equal("anna", settings.Get("Last User"));
                Assert.Equal("Harbour", settings.Get("Last Project"));
            }
        }

        [Fact]
        public void TheHelpCommandsOpenTheHystemExtranHelpFileOfTheInstallation()
        {
            using (var environment = new He7Environment())
            {
                environment.CreateAndOpenProject("Help");
                // the help of the project types, as the extension's start-up made it on its configuration manager
                IFogConfigurationManager configuration = environment.Repository.ConfigurationManager;
                // The path is built from the global "Install path" with a backslash. The file
                // operations below turn backslashes into forward slashes, a separator that both
                // Windows and Unix file systems accept.
                string file = Path.Combine((string)configuration.GlobalProperties.Get("Install path"), @"Help\foghilfe.chm");
                // Two topic help commands and the contents command; the same array is clicked in
                // both rounds.
                ICommand[] commands = { new Fog.HystemExtran.Extension.Help.NetworkHelpCommand(), new Fog.HystemExtran.Flooding2D.Extension.Help.Flooding2DHelpCommand(),
                                        new Fog.HystemExtran.Extension.Help.HelpContentCommand() };
                var messages = new List<string>();

                // no help file is installed on this machine: the topics name the file they look for, the content says nothing
                WhileAnswering(messages, form => false, form => { }, () => Array.ForEach(commands, environment.Click));
                // new[] { 1, 2 } only sets the count: Select yields the same formatted text twice,
                // one for each topic command.
                Assert.Equal(new[] { 1, 2 }.Select(i => string.Format(FOG.Common.Properties.Resources.CANT_FIND_HELP_FILE_TEMPLATE, file)), messages);

                // with a help file in its place the calls reach the help viewer (on Mono, Help.ShowHelp shows nothing)
                string folder = Path.GetDirectoryName(file.Replace('\\', '/'));
                // Whether the Help folder already existed decides what finally does, so a folder
                // that was there before is never deleted.
                bool folderExisted = Directory.Exists(folder);
                Directory.CreateDirectory(folder);
                // An empty file is written; after this the assertion rests only on the message
                // count.
                File.WriteAllBytes(file.Replace('\\', '/'), new byte[0]);
                try
                {
                    WhileAnswering(messages, form => false, form => { }, () => Array.ForEach(commands, environment.Click));
                    // messages is not cleared between the rounds, so a count of 2 means the second
                    // round added nothing to the two texts from the first.
                    Assert.Equal(2, messages.Count);
                }
                finally
                {
                    File.Delete(file.Replace('\\', '/'));
                    if (!folderExisted)
                    {
                        Directory.Delete(folder);
                    }
                }
            }
        }

        [Fact]
        public void TheNetworkStatisticsCountTheObjectsOfTheProject()
        {
            using (var environment = new He7Environment())
            {
                // Open also loads the project's map document, so the statistics command works on
                // the project's layers in the map.
                ICalveNia project = Open(environment, "Statistics");
                IFogStructure structure = project.Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                // Two manholes 50 units apart and one pipe between them are added in one edit
                // session; these give the counts 2 and 1 checked at the end.
                Edit(structure, () =>
                {
                    He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "M1");
                    He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1050, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "M2");
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1050, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P1");
                });
                var messages = new List<string>();

                // the options dialog: every item ticked through the select button, OK
                WhileAnswering(messages, form => form.Name == "FOGNetworkStatisticsOptions", form =>
                {
                    ((Button)form.Controls.Find("m_SelectioManager", true).Single()).PerformClick();
                    ((Button)form.Controls.Find("m_btnOK", true).Single()).PerformClick();
                }, () => environment.Click(new Fog.HystemExtran.Extension.Network.NetworkStatisticsCommand()));

                // The report stays open after the options dialog closes. It is found by name among
                // the application's open forms, and Single fails if there is none or more than
                // one.
                Form report = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(form => form.Name == "FOGNetworkStatisticsReportDialog");
                // Each grid row becomes "name|count" from its first two cells, for example the
                // manhole layer name followed by "|2".
                var rows = ((DataGridView)report.Controls.Find("m_dataGrid", true).Single()).Rows.Cast<DataGridViewRow>()
                    .Select(row => Convert.ToString(row.Cells[0].Value) + "|" + Convert.ToString(row.Cells[1].Value)).ToList();
                // Forms are closed before the assertions, so a failing assertion does not leave
                // the report open for the later tests of the same collection.
                CloseForms();
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                Assert.Contains(FOG.Common.Properties.Resources.LAYER_NAME_MANHOLE + "|2", rows);
                Assert.Contains(FOG.Common.Properties.Resources.LAYER_NAME_PIPE + "|1", rows);
            }
        }

        [Fact]
        public void TheTimeDemonstrationRunsWithTheSettingsStepsAndIsPausedAndStopped()
        {
            using (var environment = new He7Environment())
            {
                // a HystemExtran project with a result: 007 keeps the time management commands disabled there
                LoadResult(environment.CreateAndOpenProject("Demonstration"));
                // Each command is created here and hooked to the host application through OnCreate
                // before its Enabled state is read.
                foreach (ICommand command in new ICommand[] { new Fog.HystemExtran.Extension.TimeManagement.TimeManagementSettingsCommand(),
                    new Fog.HystemExtran.Extension.TimeManagement.RunTimeDemonstrationCommand(), new Fog.HystemExtran.Extension.TimeManagement.PauseTimeDemonstrationCommand(),
                    new Fog.HystemExtran.Extension.TimeManagement.StopTimeDemonstrationCommand() })
                {
                    command.OnCreate(environment.Host.Application);
                    Assert.False(command.Enabled, command.GetType().Name + " is enabled");
                }

                // The EPANET run is made after this check in the same environment, and its timer
                // is the one that the following clicks and assertions act on.
                ISimulationTimer timer = RunEpanet(environment);
                // The expected steps below are offsets in seconds from start: the run's 0:10
                // duration gives 600, and one 5-minute step gives 300.
                long start = timer.FirstTimeStep;
                var messages = new List<string>();

                // the settings dialog: an update every tenth of a second, a step of 5 minutes
                WhileAnswering(messages, form => form.Name == "TimeManagementSettingDialog", form =>
                {
                    // The value is written with the current culture's decimal separator (for
                    // example "0,1" where the separator is a comma), so the dialog reads it back
                    // as 0.1.
                    form.Controls.Find("txtDemonstationUpdateTime", true).Single().Text = 0.1.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    form.Controls.Find("txtDemoStep", true).Single().Text = "5";
                    var units = (ComboBox)form.Controls.Find("cmbDemoStepUnits", true).Single();
                    // Index 1 of the units box stands for minutes, as the 5-minute step asserted
                    // below shows.
                    units.SelectedIndex = 1;
                    ((Button)form.Controls.Find("btnOK", true).Single()).PerformClick();
                }, () => environment.Click(new Fog.HystemExtran.Extension.TimeManagement.TimeManagementSettingsCommand()));
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                Assert.Equal(TimeSpan.FromSeconds(0.1), timer.AnimationTimerUpdateInterval);
                Assert.Equal(TimeSpan.FromMinutes(5), timer.AnimationStep);

                // run: the demonstration steps on to the last time and ends there
                environment.Click(new Fog.HystemExtran.Extension.TimeManagement.RunTimeDemonstrationCommand());
                // The demonstration advances on its own timer, so WaitUntil polls for up to about
                // ten seconds until the timer has left animation mode and sits on the last step,
                // start + 600.
                Assert.True(WaitUntil(() => !timer.IsAnimationMode && timer.CurrentTimeStep == start + 600));

                // stop: back to the first time
                timer.AnimationTimerUpdateInterval = TimeSpan.FromMinutes(1);
                environment.Click(new Fog.HystemExtran.Extension.TimeManagement.RunTimeDemonstrationCommand());
                Assert.True(timer.IsAnimationMode);
                environment.Click(new Fog.HystemExtran.Extension.TimeManagement.StopTimeDemonstrationCommand());
                Assert.False(timer.IsAnimationMode);
                Assert.Equal(start, timer.CurrentTimeStep);

                // pause: the time stays where it is
                timer.GoToNextTimeStep();
                environment.Click(new Fog.HystemExtran.Extension.TimeManagement.RunTimeDemonstrationCommand());
                // Pause is clicked straight after run, well within the one-minute interval, so no
                // animation step falls between the two clicks.
                environment.Click(new Fog.HystemExtran.Extension.TimeManagement.PauseTimeDemonstrationCommand());
                Assert.False(timer.IsAnimationMode);
                Assert.Equal(start + 300, timer.CurrentTimeStep);
            }
        }

        [Fact]
        public void AStepThatIsNoNumberIsReportedAndTheSettingsDialogStaysOpenForTheCorrection()
        {
            using (var environment = new He7Environment())
            {
                ISimulationTimer timer = RunEpanet(environment);
                var messages = new List<string>();

                // OK with "seven" as the step: the error is shown; the step corrected to 7 minutes in the still open dialog
                WhileAnswering(messages, form => form.Name == "TimeManagementSettingDialog", form =>
                {
                    Control step = form.Controls.Find("txtDemoStep", true).Single();
                    var ok = (Button)form.Controls.Find("btnOK", true).Single();
                    step.Text = "seven";
                    ok.PerformClick();
                    // A WinForms timer ticks on the UI thread once the dialog's message loop runs
                    // again, so the correction happens about 200 ms after the first OK and its
                    // error message.
                    var later = new System.Windows.Forms.Timer { Interval = 200 };
                    later.Tick += (sender, e) =>
                    {
                        // The timer is disposed on its first tick, so the correction runs at most
                        // once.
                        later.Dispose();
                        // If the first OK closed the dialog, form.Visible is false, the step is
                        // not corrected and the 7-minute assertion fails.
                        if (form.Visible)
                        {
                            step.Text = "7";
                            ((ComboBox)form.Controls.Find("cmbDemoStepUnits", true).Single()).SelectedIndex = 1;
                            ok.PerformClick();
                        }
                    };
                    later.Start();
                }, () => environment.Click(new Fog.HystemExtran.Extension.TimeManagement.TimeManagementSettingsCommand()));
                // Exactly one message is expected, the error for "seven"; the corrected OK adds
                // none.
                Assert.Single(messages);
                Assert.Equal(TimeSpan.FromMinutes(7), timer.AnimationStep);
            }
        }

        /// <summary>
        /// A new EPANET project with a network run from 0:00 to 0:10, reported every 5 minutes, as EpanetTests runs
        /// it; the result manager's timer over the results the run made current.
        /// </summary>
        private static ISimulationTimer RunEpanet(He7Environment environment)
        {
            // The spatial reference is the repository's default code for EPANET projects.
            ISpatialReference reference = GeometryUtils.CreateSpatialReference(environment.Repository.ConfigurationManager.GetDefaultSpatialReferenceCode(ProjectTypes.Epanet));
            ICalveNia project = environment.CreateAndOpenProject("Epanet", ProjectTypes.Epanet, reference);
            string folder = Path.GetDirectoryName(project.MxdFilePath);
            // One junction, one reservoir and one pipe between them, run for 10 minutes with
            // 5-minute hydraulic and report steps, so results exist at 0:00, 0:05 and 0:10; every
            // line ends in CRLF.
            File.WriteAllText(Path.Combine(folder, "net.inp"), string.Join("\r\n", "[JUNCTIONS]", " J1\t100\t10", "[RESERVOIRS]", " R1\t120",
                "[PIPES]", " P1\tR1\tJ1\t500\t200\t100\t0\tOpen", "[TIMES]", " Duration\t0:10", " Hydraulic Timestep\t0:05", " Report Timestep\t0:05",
                "[COORDINATES]", " J1\t1000\t1000", " R1\t500\t1000", "[END]") + "\r\n");
            var messages = new List<string>();
            WhileAnswering(messages, form => false, form => { }, () => new EpanetInpFileUtils(null, (EpanetProject)project).Import(Path.Combine(folder, "net.inp")));
            Directory.CreateDirectory(Path.Combine(folder, "Computations"));
            // The computation folder is created and set as the project's "Computation Path" before
            // the run.
            project.Metadata.SetValue("Computation Path", Path.Combine(folder, "Computations"));
            var simulation = (EpanetSimulation)project.Structure.Simulation;
            WhileAnswering(messages, form => false, form => { }, () => simulation.Run(Path.Combine(folder, "sim.inp"),
                new FOGEpanetSimulationOptions { SimulationType = FOGEpanetSimulationType.ExtendedPeriod, RoughnessFactor = 1, DemandFactor = 1 }));
            // The collected messages are shown only if no result exists; when a result exists they
            // are not checked.
            Assert.True(simulation.ResultManager.SimulationResultExists, string.Join(Environment.NewLine, messages));
            return simulation.ResultManager.SimulationTimer;
        }

        /// <summary>
        /// A pipe and the result database of a run reporting its flow at 10:00, 10:05 and 10:10, imported
        /// by the result manager and made current.
        /// </summary>
        private static void LoadResult(ICalveNia project)
        {
            // The pipe's id "R1" is the NAME used in every inserted row, which links the result
            // rows to this feature.
            IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            Edit(project.Structure, () => He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1050, 2000),
                pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "R1"));

            string folder = Path.GetDirectoryName(project.ProjectPath);
            string file = Path.Combine(folder, "Rain1.idbf");
            var db = new Evdania.Extran.Database.DirectDatabase();
            // The table is created and committed first. Then three rows five minutes apart are
            // inserted and committed, and the database is closed before the import opens the file.
            db.Create(file);
            db.ExecuteDirectNonQuery("CREATE TABLE GANGLINIEROHR (NAME VARCHAR(40), ZEITPUNKT TIMESTAMP, ABFLUSS DOUBLE PRECISION)");
            db.Commit();
            foreach (string time in new[] { "10:00", "10:05", "10:10" })
            {
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIEROHR VALUES ('R1', '2020-06-01 " + time + ":00', 100.0)");
            }
            db.Commit();
            db.Close();

            Directory.CreateDirectory(Path.Combine(folder, "Computations"));
            project.Metadata.SetValue("Computation Path", Path.Combine(folder, "Computations"));
            var manager = (He7ResultManager)project.Structure.Simulation.ResultManager;
            // The import's IsSuccessful is asserted straight away, so a failed import stops the
            // test here and not at a later timer check.
            Assert.True(manager.ImportResult(file, new FOG.Project.Results.ResultImportOptions()).IsSuccessful);
        }

        /// <summary>
        /// Checks up to 100 times with 100 ms sleeps in between (about ten seconds). It returns a
        /// final check, so a condition that becomes true during the last sleep still counts.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map.
        /// </summary>
        private static ICalveNia Open(He7Environment environment, string name)
        {
            ICalveNia project = environment.CreateAndOpenProject(name);
            environment.Repository.ConfigurationManager.Application.OpenDocument(project.MxdFilePath);
            return project;
        }

        /// <summary>
        /// The command's item on the started host's toolbars and menus.
        /// </summary>
        private static CommandItem Item<T>(Host host)
        {
            // First throws if no item's command is of type T.
            return host.CommandBars.Items.First(item => item.Command is T);
        }

        private static void Edit(IFogStructure structure, Action action)
        {
            // The structure's workspace is used as an IWorkspaceEdit: StartEditing(false) opens a
            // session without undo and redo, and StopEditing(true) saves what the action added.
            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }

        private static void CloseForms()
        {
            // ToArray copies the open forms first, because closing a form removes it from
            // OpenForms while the loop is running.
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
        }
    }
}
