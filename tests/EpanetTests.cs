/*
 * Exercises the EPANET project through its host, each test starting from a new project into which
 * the constructor imports the small town network written out as an .inp file. Exported files are
 * re-read through ReadSections and Lines, which reduce each section to space-joined tokens so that
 * spacing and comment lines do not affect comparisons. Row edits run inside
 * DigitisingToolsTests.Session. Runs go through Run, and dialogs and message boxes are handled by
 * WhileClosingMessages or NetworkEditingTests.WhileAnswering. xUnit builds a new instance for each
 * fact and disposes it afterwards, so no project state passes between tests.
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
using FOG.Project;
using FOG.Project.FOG4Epanet;
using FOG.Project.FOG4Epanet.Catchment;
using FOG.Project.FOG4Epanet.Catchment.Allocation;
using FOG.Project.ProjectManagement;
using Xunit;

namespace FOG.Tests
{
    // 017: an EPANET project made from the installed template through the host-started extension's repository
    // (behind the licence check), the .inp reader/writer and the simulation through the toolkit stand-in
    // (stubs/Epanet2).
    [Collection("Host")]
    public class EpanetTests : IDisposable
    {
        /// <summary>
        /// The constructor imports this network, and several tests build variants by replacing or
        /// splicing exact strings such as " J4\t95\t", " C1\t50\t40" and the tank line. If those
        /// strings change, the variants silently stop differing. It holds six nodes (four
        /// junctions, R1 and T1) and six links (four pipes, PU1 and V1). The final "[END]" is
        /// dropped by Take(Length - 1) when a section is appended after it.
        /// </summary>
        private static readonly string[] Network =
        {
            "[TITLE]", "Small town network", "",
            "[JUNCTIONS]", ";ID\tElev\tDemand\tPattern", " J1\t100\t10\tDAY", " J2\t98\t15\tDAY", " J3\t96\t5\tDAY", " J4\t95\t20\tDAY", "",
            "[RESERVOIRS]", " R1\t120", "",
            "[TANKS]", " T1\t110\t5\t1\t10\t15\t0", "",
            "[PIPES]", " P1\tJ1\tJ2\t500\t200\t100\t0\tOpen", " P2\tJ2\tJ3\t400\t150\t100\t0\tOpen",
            " P3\tJ3\tJ4\t300\t150\t100\t0\tOpen", " P4\tJ2\tT1\t200\t200\t100\t0\tOpen", "",
            "[PUMPS]", " PU1\tR1\tJ1\tHEAD C1", "",
            "[VALVES]", " V1\tJ3\tJ4\t100\tPRV\t40\t0", "",
            "[DEMANDS]", "",
            "[PATTERNS]", " DAY\t0.8\t1.0\t1.2\t1.0", "",
            "[CURVES]", " C1\t50\t40", "",
            "[TIMES]", " Duration\t24:00", " Hydraulic Timestep\t1:00", " Pattern Timestep\t6:00", " Report Timestep\t1:00", "",
            "[OPTIONS]", " Units\tLPS", " Headloss\tH-W", "",
            "[COORDINATES]", " J1\t1000\t1000", " J2\t1500\t1000", " J3\t2000\t1000", " J4\t2500\t1000", " R1\t500\t1000", " T1\t1500\t1500", "",
            "[END]"
        };

        /// <summary>
        /// Owns the host and repository for one test instance; Dispose releases it, so each fact
        /// sees a new environment.
        /// </summary>
        private readonly HystemExtranTests.He7Environment m_environment = new HystemExtranTests.He7Environment();
        private readonly string m_folder;
        private readonly EpanetProject m_project;

        public EpanetTests()
        {
            // a new project from the installed template, in the type's default reference, made current by the repository
            IFogConfigurationManager configuration = m_environment.Repository.ConfigurationManager;
            // The default reference code is looked up for the EPANET project type before the
            // project exists, because creating the project needs it.
            ISpatialReference reference = GeometryUtils.CreateSpatialReference(configuration.GetDefaultSpatialReferenceCode(ProjectTypes.Epanet));
            m_project = (EpanetProject)m_environment.CreateAndOpenProject("Town", ProjectTypes.Epanet, reference);
            // Every file a test writes or exports goes into the project's own folder, next to its
            // map document.
            m_folder = Path.GetDirectoryName(m_project.MxdFilePath);
            // Lines are joined with CRLF and the file ends with one, matching what the LF-only
            // test deliberately leaves out.
            File.WriteAllText(Path.Combine(m_folder, "town.inp"), string.Join("\r\n", Network) + "\r\n");
            // the file read in the reference the import dialog offers: the project's calculation reference
            WhileClosingMessages(() => new EpanetInpFileUtils(null, m_project) { CommonSpatialReference = m_project.Structure.CalculationSpatialReference }.Import(Path.Combine(m_folder, "town.inp")));
        }

        public void Dispose()
        {
            // Releases the host environment, which also holds the project created in the
            // constructor.
            m_environment.Dispose();
        }

        [Fact]
        public void InpFileIsImportedIntoTheProjectAndExportedWithItsSections()
        {
            // The junction layer holds all six nodes: J1 to J4, R1 and T1.
            Assert.Equal(6, m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRITable.RowCount(null));
            // pipes, the pump and the control valve are links of the pipe dataset
            Assert.Equal(6, m_project.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRITable.RowCount(null));

            string exported = Path.Combine(m_folder, "export.inp");
            // Export needs only the project; the first argument is null here and in every other
            // call in this class.
            new EpanetInpFileUtils(null, m_project).Export(exported);

            // Keys are section names without brackets, for example "JUNCTIONS" for "[JUNCTIONS]".
            Dictionary<string, List<string[]>> sections = ReadSections(exported);
            Assert.Equal(new[] { "J1 100 10 DAY", "J2 98 15 DAY", "J3 96 5 DAY", "J4 95 20 DAY" }, Lines(sections["JUNCTIONS"]));
            Assert.Equal(new[] { "R1 120" }, Lines(sections["RESERVOIRS"]));
            Assert.Equal(new[] { "T1 110 5 1 10 15 0" }, Lines(sections["TANKS"]));
            Assert.Equal(new[] { "P1 J1 J2 500 200 100 0 Open", "P2 J2 J3 400 150 100 0 Open", "P3 J3 J4 300 150 100 0 Open",
                                 "P4 J2 T1 200 200 100 0 Open" }, Lines(sections["PIPES"]));
            Assert.Equal(new[] { "PU1 R1 J1 HEAD C1" }, Lines(sections["PUMPS"]));
            Assert.Equal(new[] { "V1 J3 J4 100 PRV 40 0" }, Lines(sections["VALVES"]));
            // "1.0" in the input comes back as "1", so the comparison is on the written numbers,
            // not on the input text.
            Assert.Equal(new[] { "DAY 0.8 1 1.2 1" }, Lines(sections["PATTERNS"]));
            Assert.Equal(new[] { "C1 50 40" }, Lines(sections["CURVES"]));
            Assert.Contains("DURATION 24:00", Lines(sections["TIMES"]));
            Assert.Contains("UNITS LPS", Lines(sections["OPTIONS"]));
            // J4 back in the file's coordinates, to the millimetre (the junction layer keeps degrees)
            string[] j4 = sections["COORDINATES"].Single(tokens => tokens[0] == "J4");
            // Rounded to three decimals because the round trip through the layer's reference
            // introduces small floating-point differences.
            Assert.Equal(new[] { 2500.0, 1000.0 }, new[] { Math.Round(double.Parse(j4[1]), 3), Math.Round(double.Parse(j4[2]), 3) });

            // at a pattern step of 3 hours the 6-hourly pattern is resampled the same way when its own step was never stored
            IFogElement simulation = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
            IFogElement patterns = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
            DigitisingToolsTests.Session(m_environment, m_project.Structure, () =>
            {
                // The options are read from the first row of the simulation table, so that table
                // is expected to hold a single row.
                IRow options = simulation.ESRITable.Search(null, false).NextRow();
                // 10800 s is 3 hours, half of the 6-hour pattern step in the file.
                simulation.SetRowValue(options, EpanetStructureConstants.Simulation.PATTERN_TIME_STEP, 10800.0);
                options.Store();
            });
            new EpanetInpFileUtils(null, m_project).Export(exported);
            string[] resampled = Lines(ReadSections(exported)["PATTERNS"]);
            // At a 3-hour step, the 6-hourly values 0.8, 1.0, 1.2, 1.0 must begin 0.8, 0.9, 1,
            // 1.1: each inserted value lies halfway between its neighbours. Only the first four
            // values are checked.
            Assert.StartsWith("DAY 0.8 0.9 1 1.1", resampled.Single());
            DigitisingToolsTests.Session(m_environment, m_project.Structure, () =>
            {
                // Row fails unless exactly one pattern is named DAY.
                IFeature day = Row(patterns, StructureConstants.TimeSeries.TIME_SERIES_ID, "DAY");
                // Clears the pattern's own stored step; the export that follows must give exactly
                // the same resampled line.
                patterns.SetRowValue(day, StructureConstants.TimeSeries.TIME_STEP, null);
                day.Store();
            });
            new EpanetInpFileUtils(null, m_project).Export(exported);
            Assert.Equal(resampled, Lines(ReadSections(exported)["PATTERNS"]));
        }

        [Fact]
        public void AnElevationWrittenWithAnExponentIsImportedAsItsNumber()
        {
            // J4's elevation of 95 m written as 9.5E+1
            File.WriteAllText(Path.Combine(m_folder, "exponent.inp"), string.Join("\r\n", Network).Replace(" J4\t95\t", " J4\t9.5E+1\t") + "\r\n");
            // Importing again replaces the network the constructor imported, so the export below
            // holds only this file's values.
            WhileClosingMessages(() => new EpanetInpFileUtils(null, m_project) { CommonSpatialReference = m_project.Structure.CalculationSpatialReference }.Import(Path.Combine(m_folder, "exponent.inp")));

            string exported = Path.Combine(m_folder, "export.inp");
            new EpanetInpFileUtils(null, m_project).Export(exported);
            // 9.5E+1 comes back written as the plain number 95.
            Assert.Contains("J4 95 20 DAY", Lines(ReadSections(exported)["JUNCTIONS"]));
        }

        [Fact]
        public void InpFileWithLfLineEndsIsImportedUpToItsLastSection()
        {
            // a smaller network, its lines ending in LF only and its coordinates the last section (no [END])
            string[] network =
            {
                "[JUNCTIONS]", " J1\t100\t10", " J2\t98\t15", "", "[RESERVOIRS]", " R1\t120", "",
                "[PIPES]", " P1\tR1\tJ1\t500\t200\t100\t0\tOpen", " P2\tJ1\tJ2\t400\t150\t100\t0\tOpen", "",
                "[COORDINATES]", " J1\t1000\t1000", " J2\t1500\t1000", " R1\t500\t1000"
            };
            // Joined with "\n" only, and with no [END] line, so the reader must finish the
            // coordinates section at the end of the file.
            File.WriteAllText(Path.Combine(m_folder, "lf.inp"), string.Join("\n", network) + "\n");

            WhileClosingMessages(() => new EpanetInpFileUtils(null, m_project) { CommonSpatialReference = m_project.Structure.CalculationSpatialReference }.Import(Path.Combine(m_folder, "lf.inp")));

            // the file's network in place of the one imported before
            Assert.Equal(3, m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRITable.RowCount(null));
            // After the import the project holds this file's counts: three nodes (J1, J2, R1) and
            // two pipes.
            Assert.Equal(2, m_project.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRITable.RowCount(null));
        }

        [Fact]
        public void APumpPricePatternIsExportedWithItsKeyword()
        {
            // the network with an energy section giving the pump only a price pattern
            string[] network = Network.Take(Network.Length - 1).Concat(new[] { "[ENERGY]", " Pump PU1 Pattern DAY", "", "[END]" }).ToArray();
            // The ENERGY section replaces [END] as the last section of the file.
            File.WriteAllText(Path.Combine(m_folder, "energy.inp"), string.Join("\r\n", network) + "\r\n");
            WhileClosingMessages(() => new EpanetInpFileUtils(null, m_project) { CommonSpatialReference = m_project.Structure.CalculationSpatialReference }.Import(Path.Combine(m_folder, "energy.inp")));

            string exported = Path.Combine(m_folder, "export.inp");
            new EpanetInpFileUtils(null, m_project).Export(exported);

            // The pump's price pattern must be written back with its Pump and Pattern keywords, in
            // ENERGY.
            Assert.Contains("Pump PU1 Pattern DAY", Lines(ReadSections(exported)["ENERGY"]));
        }

        [Fact]
        public void ACommentLineDescribesOnlyTheCurveAndPatternThatFollowIt()
        {
            // the tank takes C2 as its volume curve; the pump comment stands before C1 only, the demand comment
            // before DAY only
            string[] network = Network.Select(line => line == " T1\t110\t5\t1\t10\t15\t0" ? line + "\tC2" : line)
                .SelectMany(line => line == " C1\t50\t40" ? new[] { ";PUMP: main station", line, " C2\t0\t0", " C2\t10\t100" }
                    : line == " DAY\t0.8\t1.0\t1.2\t1.0" ? new[] { ";Demand", line, " NIGHT\t0.5\t0.5" } : new[] { line })
                .ToArray();
            // In this variant T1 has C2 as an extra eighth column. ";PUMP: main station" stands
            // before C1, and the two points of C2 follow C1. ";Demand" stands before DAY, and
            // NIGHT follows DAY.
            File.WriteAllText(Path.Combine(m_folder, "curves.inp"), string.Join("\r\n", network) + "\r\n");
            WhileClosingMessages(() => new EpanetInpFileUtils(null, m_project) { CommonSpatialReference = m_project.Structure.CalculationSpatialReference }.Import(Path.Combine(m_folder, "curves.inp")));

            IFogElement curves = m_project.Structure[StructureConstants.TabularData.ELEMENT_NAME];
            IFeature c1 = Row(curves, StructureConstants.TabularData.CURVE_ID, "C1");
            IFeature c2 = Row(curves, StructureConstants.TabularData.CURVE_ID, "C2");
            // The description is the comment text after "PUMP: ", with the prefix removed.
            Assert.Equal("main station", curves.GetRowValue(c1, StructureConstants.TabularData.DESCRIPTION));
            // C2 is typed as a volume curve because the tank refers to it. The stored value is
            // converted to short before comparing with the enum.
            Assert.Equal((short)EpanetTabularDataType.Volume, Convert.ToInt16(curves.GetRowValue(c2, StructureConstants.TabularData.TYPE)));
            // The comment before C1 must not carry over to C2, which follows it without a comment
            // of its own.
            Assert.Null(curves.GetRowValue(c2, StructureConstants.TabularData.DESCRIPTION));
            IFogElement patterns = m_project.Structure[StructureConstants.TimeSeries.ELEMENT_NAME];
            Assert.Equal("Demand", patterns.GetRowValue(Row(patterns, StructureConstants.TimeSeries.TIME_SERIES_ID, "DAY"), StructureConstants.TimeSeries.DESCRIPTION));
            Assert.Null(patterns.GetRowValue(Row(patterns, StructureConstants.TimeSeries.TIME_SERIES_ID, "NIGHT"), StructureConstants.TimeSeries.DESCRIPTION));
        }

        [Fact]
        public void SimulationWritesTheOutputTheResultsAreReadFrom()
        {
            // Run sets up the computation folder, runs the simulation into sim.inp and checks that
            // results were imported.
            EpanetSimulation simulation = Run(FOGEpanetSimulationType.ExtendedPeriod);

            EpanetSimulationResults results = simulation.Results;
            // The output path takes the run file's base name, sim, with the .out extension.
            Assert.EndsWith("sim.out", results.DataPath);
            // The node count covers all six nodes, and the link count covers pipes, the pump and
            // the valve.
            Assert.Equal(6, results.Nodes.Count);
            Assert.Equal(6, results.Links.Count);
            // Results can be read only inside the scope this disposable opens.
            using (results.PrepareResultsReading())
            {
                // Rows are the selected headers and columns are report times: 24 h at a 1-hour
                // report step gives 24 steps plus time zero, which is 25 columns.
                float[,] pressures = results.GetAllTimeValues(results.MakeHeaderSelection("J1", fogEpanetResultType.NodePressure));
                // 24 hours reported hourly; at the start the pump lifts R1 (120 m) to J1 (elevation 100 m)
                Assert.Equal(25, pressures.GetLength(1));
                // Compared to two decimal places; index [0,0] is J1 at time zero.
                Assert.Equal(38.66, pressures[0, 0], 2);
            }
        }

        [Fact]
        public void RunFromTheSettingsDialogLoadsItsResults()
        {
            // Same folder setup as Run: the computation path is a metadata value that must name an
            // existing directory.
            Directory.CreateDirectory(Path.Combine(m_folder, "Computations"));
            m_project.Metadata.SetValue("Computation Path", Path.Combine(m_folder, "Computations"));
            // The project's simulation object is cast so its ResultManager and Results can be read
            // after the dialog's run.
            var simulation = (EpanetSimulation)m_project.Structure.Simulation;

            // the simulation start command opens the dialog; Start with a result file name and the status report it
            // offers, the check boxes saved with the other settings
            simulation.StartSimulation(m_project, 0);
            // The dialog is still open when StartSimulation returns, so it is found among the open
            // forms by type name. Single fails if none or several are open.
            Form dialog = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "EpanetSimulationSettingsDialog");
            // Find with true searches nested controls, so the layout of panels inside the dialog
            // does not matter.
            dialog.Controls.Find("txtResultFileName", true).Single().Text = "dialog";
            // the report not opened in Notepad
            ((CheckBox)dialog.Controls.Find("chbOpenStatusReport", true).Single()).Checked = false;
            // The click runs the simulation; any modal box it shows is closed by the timer in
            // WhileClosingMessages.
            WhileClosingMessages(() => ((Button)dialog.Controls.Find("btnStartSimulation", true).Single()).PerformClick());

            // the status report of the Status the dialog offers (the template's NO: no hydraulic status lines)
            Assert.DoesNotContain("Balanced after", string.Join("", Directory.GetFiles(Path.Combine(m_folder, "Computations"), "*.rpt").Select(File.ReadAllText)));
            // A result exists only if the dialog's run imported its output into the result
            // manager.
            Assert.True(simulation.ResultManager.SimulationResultExists);
            EpanetSimulationResults results = simulation.Results;
            using (results.PrepareResultsReading())
            {
                // J3 lies past the pressure-reducing valve V1, unlike J1 in the extended-period
                // test.
                float[,] pressures = results.GetAllTimeValues(results.MakeHeaderSelection("J3", fogEpanetResultType.NodePressure));
                // epanet-js 0.9.0 solving the network file on its own in node (openH, initH, runH) gives J3 15.633 m at the start
                Assert.Equal(15.63, pressures[0, 0], 2);
            }
        }

        [Fact]
        public void AnEditedInnerDiameterSetsTheDiameter()
        {
            IFogElement pipes = m_project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // the pipe stored in the host editor's session, whose change event reaches the project's row updater
            DigitisingToolsTests.Session(m_environment, m_project.Structure, () =>
            {
                // The pipe with OID 2 is edited inside the editor session so the change event
                // fires.
                IFeature pipe = pipes.ESRIFeatureClass.GetFeature(2);
                // The inner diameter is given as 250, and the assertion below expects DIAMETER to
                // become 0.25, so the updater divides by 1000.
                pipes.SetRowValue(pipe, EpanetStructureConstants.Pipes.INNER_DIAMETER, 250.0);
                pipe.Store();
            });

            // in metres
            Assert.Equal(0.25, (double)pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(2), StructureConstants.Pipes.DIAMETER), 6);
        }

        [Fact]
        public void FireFlowRunGivesEachJunctionTheFlowItCanTake()
        {
            // Run sets the fire-flow options: all demand nodes, a 20 m design pressure, a 100 l/s
            // maximum and a 10 l/s interval.
            EpanetSimulation simulation = Run(FOGEpanetSimulationType.FireFlow);

            EpanetSimulationResults results = simulation.Results;
            // The fire-flow run writes a file with the .frb extension in place of .out.
            Assert.EndsWith("sim.frb", results.DataPath);
            using (results.PrepareResultsReading())
            {
                // searched in steps of 10 up to 100 l/s until the pressure falls below 20 m
                float[] flows = results.GetFireFlowValues(results.MakeHeaderSelection("J1", fogEpanetResultType.NodeDemand));
                // One value for J1, a multiple of the 10 l/s interval and within the 100 l/s
                // maximum.
                Assert.Equal(new[] { 60f }, flows);
            }
        }

        [Fact]
        public void InAUtmMapAClickAwayFromTheJunctionsIsNotSnappedOntoOne()
        {
            // the map in UTM (zone 31 N) showing the network; the junction layer is in the project's degrees
            var document = (ESRI.ArcGIS.ArcMapUI.IMxDocument)m_environment.Host.Application.Document;
            // The map's reference is set first, so the extent below can be projected into it.
            document.FocusMap.SpatialReference = GeometryUtils.CreateSpatialReference(32631);
            ISpatialReference network = m_project.Structure.CalculationSpatialReference;
            // A zero-size envelope at J2, expanded by absolute amounts rather than a ratio (the
            // false), then projected so the view shows the network.
            IEnvelope extent = GeometryUtils.CreatePoint(1500, 1000, network).Envelope;
            extent.Expand(1000, 1000, false);
            extent.Project(document.FocusMap.SpatialReference);
            // The mouse coordinates computed later depend on this extent and on the map's
            // reference.
            document.ActiveView.Extent = extent;
            var context = new FOG.Common.ApplicationContext(m_environment.Host.Application);
            IFogElement junctions = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // Counted before the clicks; the assertions rely on exactly one junction being added.
            int count = junctions.RowCount;
            var tool = new Fog.HystemExtran.Extension.Network.Design.NewManholesTool();
            // Collects the text of any message shown; the test requires none.
            var messages = new List<string>();

            // the new manholes tool in the host editor's session: a click 250 m from the junctions, one 3.6 m beside J2
            // (within the tool's 20 pixels), both places given in the coordinates of the imported file
            DigitisingToolsTests.Session(m_environment, m_project.Structure, () => NetworkEditingTests.WhileAnswering(messages, form => false, form => { }, () =>
            {
                // Activates the tool through the host, as a click on its button would.
                m_environment.Click(tool);
                // The first press is 250 m north of J2, in file coordinates, converted to screen
                // coordinates for the current view.
                DigitisingToolsTests.Press(tool, context.DefaultMapContext.GetMouseCoordFromMapPoint(GeometryUtils.CreatePoint(1500, 1250, network)));
                // The second press is sqrt(3² + 2²) ≈ 3.6 m from J2, within the snap distance, so
                // it must not add a junction.
                DigitisingToolsTests.Press(tool, context.DefaultMapContext.GetMouseCoordFromMapPoint(GeometryUtils.CreatePoint(1503, 1002, network)));
                ((ESRI.ArcGIS.SystemUI.ITool)tool).Deactivate();
            }));

            // one junction added, where the first click was
            Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
            Assert.Equal(count + 1, junctions.RowCount);
            // The new feature is taken to have OID count + 1, which holds only while OIDs run from
            // 1 without gaps.
            var added = (IPoint)GeometryUtils.Project(junctions.ESRIFeatureClass.GetFeature(count + 1).Shape, network);
            // Distance measured in the file's reference after projecting back; under 5 m counts as
            // placed at the first click.
            Assert.True(((IProximityOperator)added).ReturnDistance(GeometryUtils.CreatePoint(1500, 1250, network)) < 5);
        }

        [Fact]
        public void NewProjectHasTheDemandTypesInTheirGroups()
        {
            // ToDictionary throws on a repeated demand type ID, so duplicates in the template also
            // fail this test.
            var types = ((EpanetCatchmentEngine)m_project.Structure.Catchment).LoadDemandTypeRows()
                .ToDictionary(row => row.DemandTypeID, row => row.DemandGroup);

            // Population belongs to the Allocated group, which is the type the consumer allocation
            // test later expects.
            Assert.Equal(EpanetDemandGroup.Allocated, types["Population"]);
            Assert.Equal(EpanetDemandGroup.Distributed, types["Leak"]);
            Assert.Equal(EpanetDemandGroup.User, types["New demand"]);
        }

        [Fact]
        public void ReassigningPutsTheJunctionsAndPipesOfNoZoneIntoTheMainZone()
        {
            // the imported network has no demand zone: its junctions and pipes have none
            ((EpanetCatchmentEngine)m_project.Structure.Catchment).AutomaticAssign(new EpanetAssignmentParameters
            {
                ReassignFeaturesToDemandZones = true,
                Reassign = new ReassignFeaturesToDemandZoneParameters()
            });

            // The assertions below walk OIDs from 1 to RowCount, which assumes the imported rows
            // are numbered without gaps.
            IFogElement junctions = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipes = m_project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // Each of the six nodes, reservoir and tank included, must carry the zone ID MainD
            // after reassignment.
            Assert.All(Enumerable.Range(1, junctions.RowCount), oid => Assert.Equal("MainD", junctions.GetRowValue<string>(junctions.ESRIFeatureClass.GetFeature(oid), EpanetStructureConstants.Manholes.CATCHMENT_ID)));
            Assert.All(Enumerable.Range(1, pipes.RowCount), oid => Assert.Equal("MainD", pipes.GetRowValue<string>(pipes.ESRIFeatureClass.GetFeature(oid), EpanetStructureConstants.Pipes.DEMAND_ZONE)));
        }

        [Fact]
        public void ALeakIsSpreadOverTheZonesJunctionsAndTwoJunctionsOfOneIdFailTheSpread()
        {
            // The engine is cast to reach its demand spreading method.
            var engine = (EpanetCatchmentEngine)m_project.Structure.Catchment;
            // Assigns every feature to MainD first, so the zone has junctions for the spread to
            // reach.
            engine.AutomaticAssign(new EpanetAssignmentParameters { ReassignFeaturesToDemandZones = true, Reassign = new ReassignFeaturesToDemandZoneParameters() });
            IFogElement junctions = m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // One leak row of 12 for MainD, spread evenly.
            var leak = new List<EpanetDemandZoneTableRow> { new EpanetDemandZoneTableRow { DemandZoneID = "MainD", DemandType = "Leak", Demand = 12, DistributedDemandMethod = EpanetDemandDistributionMethod.Evenly } };
            int count = 0;
            DigitisingToolsTests.Session(m_environment, m_project.Structure, () =>
            {
                foreach (int oid in Enumerable.Range(1, junctions.RowCount))
                {
                    IFeature junction = junctions.ESRIFeatureClass.GetFeature(oid);
                    // Each node is marked as allowed to take demand, so every one of them is
                    // eligible.
                    junctions.SetRowValue(junction, EpanetStructureConstants.Manholes.DEMAND_ALLOWED, 1);
                    junction.Store();
                }
                // Runs inside the session because spreading writes rows; the returned value is the
                // number of nodes reached.
                count = engine.DistributeDemands("MainD", leak);
            });
            // All six rows of the junction layer must receive a share.
            Assert.Equal(junctions.RowCount, count);

            // J2 renamed J1: the spread fails instead of reporting its nodes with the old leak rows gone
            DigitisingToolsTests.Session(m_environment, m_project.Structure, () =>
            {
                // Row requires that J2 exists exactly once before it is renamed.
                IFeature j2 = Row(junctions, StructureConstants.Manholes.MANHOLE_ID, "J2");
                junctions.SetRowValue(j2, StructureConstants.Manholes.MANHOLE_ID, "J1");
                j2.Store();
                // With two nodes named J1, the spread must throw inside the same session rather
                // than return a count.
                Assert.ThrowsAny<Exception>(() => engine.DistributeDemands("MainD", leak));
            });
        }

        [Fact]
        public void ConsumerIsAllocatedToTheNearestDemandNodeWithinTheRadius()
        {
            // Consumers are features of the population class.
            IFogElement population = m_project.Structure[EpanetStructureConstants.Populations.ELEMENT_NAME];
            // 10 m east of J2, in the coordinates of the imported file
            IFeature consumer = AddConsumer(population, "C1", 1510, 1000);
            // 5 km east of J4, the nearest junction: beyond the 100 m radius (the project's layers are in degrees)
            IFeature far = AddConsumer(population, "C2", 7500, 1000);

            // Global settings apply SnapToNode with a radius of 100 to every consumer. C1, 10 m
            // from J2, is inside it, and C2 is outside it.
            new EpanetConsumerAssigner { Structure = m_project.Structure }.AllocateDemandNodes(new AllocateDemandNodesToConsumersParameters
            {
                UseGlobalSettings = true,
                GlobalAllocationMethod = DemandNodeAllocationMethod.SnapToNode,
                GlobalSnappingRadius = 100
            });

            // The feature is fetched again by OID so the value the allocation stored is read, not
            // the in-memory object created earlier.
            Assert.Equal("J2", population.GetRowValue<string>(population.ESRIFeatureClass.GetFeature(consumer.OID), EpanetStructureConstants.Consumer.DEMAND_NODE_ID));
            // Null and empty both count as having no demand node.
            Assert.True(string.IsNullOrEmpty(population.GetRowValue<string>(population.ESRIFeatureClass.GetFeature(far.OID), EpanetStructureConstants.Consumer.DEMAND_NODE_ID)));
            // the consumer's row of the demand node table, joining it to its node
            IFogElement demandNodes = m_project.Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
            var allocated = new List<string>();
            // The cursor is disposed by the using block once every row has been read.
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(demandNodes.ESRITable))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // Only C1's rows are collected; C2 must have none, so it adds nothing.
                    if (demandNodes.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID) == "C1")
                        allocated.Add(demandNodes.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID) + " "
                                      + demandNodes.GetRowValue<string>(row, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE));
                }
            }
            // Exactly one row links C1 to J2, with the Population demand type.
            Assert.Equal(new[] { "J2 Population" }, allocated);
        }

        [Fact]
        public void TheNetworkErrorCheckingFindsAPipeWhoseNodeIsMissing()
        {
            // P9 from J4 to a node J9 the network does not have
            IFogElement pipes = m_project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // The pipe is created and stored directly, without an editor session.
            IFeature pipe = pipes.ESRIFeatureClass.CreateFeature();
            ISpatialReference inpReference = m_project.Structure.CalculationSpatialReference;
            // The line is built in file coordinates, from J4 to 500 m east, so the ends match the
            // imported network's scale.
            IPolyline line = GeometryUtils.CreatePolyline(new[] { GeometryUtils.CreatePoint(2500, 1000, inpReference), GeometryUtils.CreatePoint(3000, 1000, inpReference) });
            line.SpatialReference = inpReference;
            // Projected into the layer's reference before being stored, as the layer keeps its own
            // reference.
            pipe.Shape = GeometryUtils.Project(line, pipes.ESRISpatialReference);
            // The ID field name comes from the class's field list, not from a constant.
            pipes.SetRowValue(pipe, pipes.Fields.IDFieldName, "P9");
            pipes.SetRowValue(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID, "J4");
            // J9 is not a node of the network, so this end is missing.
            pipes.SetRowValue(pipe, StructureConstants.Pipes.TO_MANHOLE_ID, "J9");
            pipe.Store();
            // Collects the text of the message boxes answered while the command runs.
            var messages = new List<string>();

            // the network error checking clicked; its dialog answered with the check for pipes missing their nodes chosen
            NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "FogOldStyleValidationSettingsDialog", form =>
            {
                // The list of checks in the settings dialog, found by control name.
                var items = (CheckedListBox)ProfileAndCustomizationTests.Find(form, "clbCheckingItems");
                // The index of the check is found by its display text. If the text is absent,
                // IndexOf gives -1 and SetItemChecked throws.
                items.SetItemChecked(items.Items.Cast<object>().Select(item => item.ToString()).ToList().IndexOf(FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_MISSING_MANHOLES), true);
                ((Button)ProfileAndCustomizationTests.Find(form, "btnOK")).PerformClick();
            }, () => m_environment.Click(new Fog.HystemExtran.Extension.Network.Design.NetworkErrorCheckingCommand()));

            // the summary names the one pipe found
            string summary = Assert.Single(messages);
            // The summary names the check that found the pipe.
            Assert.Contains(FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_MISSING_MANHOLES, summary);
            // The found-items line is formatted with a count of 1, the only faulty pipe.
            Assert.Contains(string.Format(FOG.Common.Properties.Resources.FOUND_ITEMS_TEMPLATE, 1), summary);
        }

        /// <summary>
        /// A consumer of the class at a place given in the coordinates of the imported file.
        /// </summary>
        private IFeature AddConsumer(IFogElement consumers, string id, double x, double y)
        {
            // Callers give x and y in the imported file's coordinates.
            IPoint location = GeometryUtils.CreatePoint(x, y, m_project.Structure.CalculationSpatialReference);
            IFeature consumer = consumers.ESRIFeatureClass.CreateFeature();
            // Projected into the class's reference so the stored shape sits where the file's
            // coordinates place it.
            consumer.Shape = GeometryUtils.Project(location, consumers.ESRISpatialReference);
            consumers.SetRowValue(consumer, consumers.Fields.IDFieldName, id);
            // Stored at once, outside any session. The returned feature's OID is used later to
            // read the row again.
            consumer.Store();
            return consumer;
        }

        /// <summary>
        /// The one row of the class whose field holds the value.
        /// </summary>
        private static IFeature Row(IFogElement element, string field, string value)
        {
            // All matches are gathered so Assert.Single can fail on both zero and duplicate
            // matches.
            var rows = new List<IFeature>();
            // Non-recycling, so each row is a separate object and remains valid in the list.
            IFeatureCursor cursor = element.ESRIFeatureClass.Search(null, false);
            for (IFeature row = cursor.NextFeature(); row != null; row = cursor.NextFeature())
                if (Equals(element.GetRowValue(row, field), value))
                    rows.Add(row);
            // Returns the single match, or fails the test.
            return Assert.Single(rows);
        }

        private EpanetSimulation Run(FOGEpanetSimulationType type)
        {
            // The computation path must name an existing directory, so it is created first.
            Directory.CreateDirectory(Path.Combine(m_folder, "Computations"));
            m_project.Metadata.SetValue("Computation Path", Path.Combine(m_folder, "Computations"));
            // Roughness and demand factors are both set to 1.
            var options = new FOGEpanetSimulationOptions { SimulationType = type, RoughnessFactor = 1, DemandFactor = 1 };
            // These fire-flow settings give the numbers that
            // FireFlowRunGivesEachJunctionTheFlowItCanTake relies on.
            options.FireflowOptions.FireflowNodes = FOGEpanetFireflowNodes.AllDemandNodes;
            options.FireflowOptions.DesignPressure = 20;
            options.FireflowOptions.MaxFlow = 100;
            options.FireflowOptions.FlowInterval = 10;
            var simulation = (EpanetSimulation)m_project.Structure.Simulation;
            // The output paths the tests check, sim.out and sim.frb, are named after this input
            // file. Message boxes shown during the run are closed by the timer.
            WhileClosingMessages(() => simulation.Run(Path.Combine(m_folder, "sim.inp"), options));
            // the results the run imported into the project's result manager
            Assert.True(simulation.ResultManager.SimulationResultExists);
            // Returned so callers can read its Results.
            return simulation;
        }

        private static Dictionary<string, List<string[]>> ReadSections(string file)
        {
            // Sections repeated in the file are merged into one list.
            var sections = new Dictionary<string, List<string[]>>();
            List<string[]> current = null;
            // Lines are trimmed, and blank lines and ';' comments are dropped, so the exporter's
            // column headers are not counted.
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith(";")))
            {
                // A header starts a section or resumes one of the same name. A data line before
                // any header would hit a null list.
                if (line.StartsWith("["))
                    sections[line.Trim('[', ']')] = current = sections.ContainsKey(line.Trim('[', ']')) ? sections[line.Trim('[', ']')] : new List<string[]>();
                else
                    current.Add(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
            // Returns sections keyed by name without brackets, each a list of token arrays in file
            // order.
            return sections;
        }

        private static string[] Lines(List<string[]> section)
        {
            // Tokens are joined with one space, so tabs or padding in the export do not matter.
            return section.Select(tokens => string.Join(" ", tokens)).ToArray();
        }

        /// <summary>
        /// Runs the action; each message box it opens is closed.
        /// </summary>
        private static void WhileClosingMessages(Action action)
        {
            // A Windows Forms timer ticks on the UI thread while its messages are pumped,
            // including inside a modal dialog's loop, so it can close boxes the action is blocked
            // on.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Copied with ToArray first, because closing a form changes the open-forms
                // collection. Every modal form is closed, not only message boxes.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    form.Close();
            };
            timer.Start();
            try
            {
                // Runs synchronously. Any modal form open during the call is closed within about
                // 50 ms of each tick.
                action();
            }
            finally
            {
                // Stopped and disposed in finally, so the timer cannot close dialogs in later code
                // even if the action throws.
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
