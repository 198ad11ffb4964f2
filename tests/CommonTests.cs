/*
 * Tests shared library code against real ArcGIS objects: query clause builders on a file
 * geodatabase, the Thiessen client, quick intersection, the backup copy, check and delete rules,
 * metre conversion, multipart splitting and two combo controls. Each test instance owns a
 * temporary folder and one spatial reference, which the helpers Store, PolygonClass and Polygon
 * use for every class and geometry they make. Select turns a where clause into sorted OIDs, so the
 * expected arrays are written in OID order. The Thiessen client gets its structure from a
 * RealProxy that answers only the calculation spatial reference and returns null for every other
 * member.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Files;
using FOG.Common.ProgressBars;
using FOG.Common.ThiessenPolygonBuilder;
using FOG.Common.ThiessenPolygonBuilder.CoreGeometry;
using FOG.Common.Utilities.Quick.Intersections;
using FOG.Interfaces;
using Thiessen;
using Xunit;
using Q = FOG.Common.ArcGisSystem.FogQueryConstructor;

// The Thiessen engine keeps its geometry factory in one static (EngineGeometryFactory.Default), which
// ThiessenTests and these tests each set: test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FOG.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and disposes it afterwards, so every test gets
    /// its own folder and no geodatabase is shared between tests.
    /// </summary>
    public class CommonTests : IDisposable
    {
        /// <summary>
        /// Holds the geodatabases and folders the tests write; released in Dispose.
        /// </summary>
        private readonly FogTemporaryDirectory m_folder = new FogTemporaryDirectory();
        private readonly ISpatialReference m_reference = GeometryUtils.CreateSpatialReference(25832);

        public void Dispose()
        {
            m_folder.Dispose();
        }

        [Fact]
        public void QueryConstructorClausesSelectTheRightRowsOfAFileGeodatabaseClass()
        {
            // Each test creates its own geodatabase inside the temporary folder, so the names used
            // here never clash.
            IWorkspace workspace = GdbUtils.CreateWorkspace(Path.Combine(m_folder.DirectoryPath, "query.gdb"), WorkspaceType.FileBased);
            // One nullable field of each type (string, integer, double, date), so each clause
            // builder is checked against the type it quotes or formats.
            IFeatureClass nodes = GdbUtils.CreateFeatureClass(workspace, "nodes", esriGeometryType.esriGeometryPoint, m_reference, new[]
            {
                GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeString, 50, DBNull.Value, true),
                GdbUtils.CreateField("KIND", "KIND", esriFieldType.esriFieldTypeInteger, 0, DBNull.Value, true),
                GdbUtils.CreateField("LEVEL", "LEVEL", esriFieldType.esriFieldTypeDouble, 0, DBNull.Value, true),
                GdbUtils.CreateField("STAMP", "STAMP", esriFieldType.esriFieldTypeDate, 0, DBNull.Value, true),
            });
            // The stamp has a non-zero time. Only row a stores it exactly, while O'Neil stores
            // midnight of the same day and the nameless row stores one second later. This is why
            // the date clause below must select a alone.
            var stamp = new DateTime(2010, 5, 1, 13, 45, 0);
            // Rows cover the edge cases: an apostrophe in a name, an empty name, a null name, and
            // null KIND and STAMP values.
            int a = Store(nodes, "A", 1, 1.5, stamp);
            int oneil = Store(nodes, "O'Neil", null, 2.25, stamp.Date);
            int empty = Store(nodes, "", null, 1.5, null);
            int nameless = Store(nodes, null, 3, 3.0, stamp.AddSeconds(1));
            int b = Store(nodes, "B", 2, 0.5, stamp.AddDays(1));

            // The culture is switched to one with a decimal comma, so a clause that formats 2.25
            // with the current culture would read "2,25" and match nothing.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");  // a decimal comma
            try
            {
                // KIND in (1, 3) matches a (1) and the nameless row (3); rows with a null KIND are
                // not selected.
                Assert.Equal(new[] { a, nameless }, Select(nodes, Q.FieldInList("KIND", new[] { 1, 3 })));
                // Runs the list clause on a string field; the apostrophe in O'Neil must be escaped
                // for the row to be found.
                Assert.Equal(new[] { oneil, b }, Select(nodes, Q.IdFieldInList("NAME", new[] { "O'Neil", "B" })));
                Assert.Equal(new[] { oneil }, Select(nodes, Q.FieldEquals("NAME", "O'Neil")));
                // Selects the row only if the double is written with a decimal point despite the
                // German culture.
                Assert.Equal(new[] { oneil }, Select(nodes, Q.FieldEquals("LEVEL", 2.25)));
                // Matches a alone, since both the midnight value and the value one second later
                // must miss.
                Assert.Equal(new[] { a }, Select(nodes, Q.DateFieldIsEqualToDate("STAMP", stamp)));
                // Both the empty string and the null name count, which gives the rows empty and
                // nameless.
                Assert.Equal(new[] { empty, nameless }, Select(nodes, Q.FieldIsNullOrEmpty("NAME")));
                // And keeps the unbracketed OR of FieldIsNullOrNotEqual on its side
                Assert.Equal(new[] { a, oneil }, Select(nodes, Q.And(Q.FieldIsNullOrNotEqual("KIND", 2), Q.FieldIsNotNullOrEmptyString("NAME"))));
                // NULL counts in FieldIsNullOrEquals, so NOT of it leaves only the rows with another value
                Assert.Equal(new[] { a, nameless }, Select(nodes, Q.Not(Q.FieldIsNullOrEquals("KIND", 2))));
                // a is picked by its OID and b by KIND = 2; the OR joins the two kinds of clause.
                Assert.Equal(new[] { a, b }, Select(nodes, Q.Or(Q.OidInList((ITable)nodes, new[] { a }), Q.FieldEquals("KIND", 2))));
            }
            finally
            {
                // Restores the thread's culture even when an assertion fails, so later tests on
                // this thread are not run in German.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ThiessenAdapterGivesEachPointOnePolygonAndTheyFillTheBoundary()
        {
            // The geometry factory is static and is set before the client builds anything; the
            // assembly-level setting above stops parallel runs from replacing it mid-test.
            EsriEngineGeometryFactory.EsriDefault = new EsriEngineGeometryFactory();
            // A 100 by 60 rectangle with a roof peak 40 higher: area 6000 + 100 * 40 / 2 = 8000.
            IPolygon boundary = Polygon(m_reference, 500000, 5600000, 500100, 5600000, 500100, 5600060, 500050, 5600100, 500000, 5600060);
            IPoint[] points =
            {
                GeometryUtils.CreatePoint(500020, 5600020, m_reference), GeometryUtils.CreatePoint(500080, 5600020, m_reference),
                GeometryUtils.CreatePoint(500050, 5600070, m_reference), GeometryUtils.CreatePoint(500030, 5600045, m_reference),
            };
            // The client only asks its structure for the calculation spatial reference, so the
            // proxy can stand in for a whole structure.
            var client = new ThiessenPolygonForPointClient { Structure = StructureWith(m_reference) };

            IThiessenResultPolygonsCollection result = client.Build(points, boundary);

            // There is one OID per input point, 0 to 3, whatever order the result lists them in.
            Assert.Equal(new[] { 0, 1, 2, 3 }, result.Oids.OrderBy(o => o));
            // The cells tile the boundary, so their areas sum to 8000 to three decimals.
            Assert.Equal(((IArea)boundary).Area, result.Polygons.Sum(p => p.Shape.Area), 3);
            for (int i = 0; i < points.Length; i++)
            {
                // Unwraps the adapter polygon to an ArcObjects polygon, so the relational and
                // topological operators can be used on it.
                IPolygon cell = ((EsriEnginePolygon)result[i].Shape).InternalShape;
                Assert.True(((IRelationalOperator)cell).Contains(points[i]), "cell " + i + " holds its own point");
                // no part of a cell lies outside the boundary (a cell vertex on a slanted edge may round a hair off it)
                Assert.Equal(0, ((IArea)((ITopologicalOperator)cell).Difference(boundary)).Area, 6);
            }
        }

        [Fact]
        public void QuickIntersectionOfSelectedCatchmentsWithAreasGivesThePairsAndTheirAreas()
        {
            IWorkspace workspace = GdbUtils.CreateWorkspace(Path.Combine(m_folder.DirectoryPath, "catchment.gdb"), WorkspaceType.FileBased);
            // Three 10 by 10 catchments side by side (OIDs 1, 2, 3) and two areas that straddle
            // their borders.
            IFeatureClass catchments = PolygonClass(workspace, "catchments", Rectangle(0, 0, 10, 10), Rectangle(10, 0, 20, 10), Rectangle(20, 0, 30, 10));
            IFeatureClass areas = PolygonClass(workspace, "areas", Rectangle(5, 2, 15, 8), Rectangle(12, 0, 25, 4));
            // as CatchmentIntersectionConstructorFactory sets it up for a catchment and its runoff areas
            var constructor = new QuickIntersectionClassConstructor
            {
                ContainerClass = catchments,
                InnerClass = areas,
                AttributeJoiningPolicy = QuickIntersectionAttributes.CombineFields,
                OutputGeometryType = QuickIntersectionOutputGeometry.Polygons,
                ClusterTolerance = GeometryUtils.GetSpatialReferenceTolerance(GdbUtils.GetSpatialReference(catchments)),
                ProgressBar = new DummyProgressBar(),
            };

            // only the first two catchments are selected; the third one also overlaps an area
            IFeatureClass intersection = constructor.CreateIntersection(GdbUtils.CreateQueryFilter(null, Q.OidInList((ITable)catchments, new[] { 1, 2 })));

            // The output class keeps each source OID in a field named FID_ plus the source class
            // name.
            int container = intersection.FindField("FID_catchments"), inner = intersection.FindField("FID_areas");
            // Each piece is written as "container-inner:area" with the invariant culture and then
            // sorted, so the output order of the intersection does not matter.
            var pieces = GdbUtils.GetFeatures(intersection, null, false)
                .Select(f => string.Format(CultureInfo.InvariantCulture, "{0}-{1}:{2:0.###}", f.get_Value(container), f.get_Value(inner), ((IArea)f.Shape).Area))
                .OrderBy(s => s);
            // Catchment 1 with area 1 gives [5,10]x[2,8] = 30; catchment 2 with area 1 gives
            // [10,15]x[2,8] = 30; catchment 2 with area 2 gives [12,20]x[0,4] = 32. The piece
            // [20,25]x[0,4] of catchment 3 is absent because of the filter.
            Assert.Equal(new[] { "1-1:30", "2-1:30", "2-2:32" }, pieces);
        }

        [Fact]
        public void BackupRulesSkipLocksAndForeignFoldersAndTheUndoDeletesTheGeodatabaseAsAWhole()
        {
            // a project as the backup sees it: the model geodatabase (with its lock files), a results folder outside
            // the backup, a lock file at the top
            string project = Path.Combine(m_folder.DirectoryPath, "project");
            // The model geodatabase is the only folder the folder filter accepts.
            string model = Path.Combine(project, "Model.gdb");
            GdbUtils.CreateWorkspace(model, WorkspaceType.FileBased);
            // A lock file inside the geodatabase, which the copy must skip but the delete must
            // remove with the folder.
            File.WriteAllText(Path.Combine(model, "a00000001.gdbtable.sr.lock"), "");
            File.WriteAllText(Path.Combine(project, "project.xml"), "<project/>");
            // A top-level lock file, which the file filter leaves out of both the copy and the
            // delete.
            File.WriteAllText(Path.Combine(project, "open.lock"), "");
            // Results fails the folder filter, so the copy ignores it and the delete leaves it in
            // place.
            Directory.CreateDirectory(Path.Combine(project, "Results"));
            File.WriteAllText(Path.Combine(project, "Results", "run.txt"), "1");
            // the filters of BackupProjectFilesFilter with Model.gdb as the model folder
            Predicate<string> files = f => Path.GetExtension(f) != ".lock";
            // Gets relative folder paths. Separators are trimmed from both ends, so "\Model.gdb"
            // passes, and so does any path under Model.gdb.
            Predicate<string> folders = d => d.Trim('\\').Trim('/').StartsWith("Model.gdb", StringComparison.OrdinalIgnoreCase);
            string copy = Path.Combine(m_folder.DirectoryPath, "copy");

            // Copies everything in the project that passes both filters into a folder outside the
            // project.
            new DirectoryContentCopier { SourceDirectory = project, TargetDirectory = copy, FileFilter = files, RelativeDirectoryFilter = folders }.Copy();

            // Of the top-level files only project.xml is copied, because open.lock is filtered
            // out.
            Assert.Equal(new[] { "project.xml" }, Directory.GetFiles(copy).Select(Path.GetFileName));
            // Only the geodatabase folder is copied; Results is left behind.
            Assert.Equal(new[] { "Model.gdb" }, Directory.GetDirectories(copy).Select(Path.GetFileName));
            // The copied geodatabase holds exactly the source files except the lock file; both
            // name lists are sorted before they are compared.
            Assert.Equal(Directory.GetFiles(model).Select(Path.GetFileName).Where(f => f.EndsWith(".lock") == false).OrderBy(f => f),
                         Directory.GetFiles(Path.Combine(copy, "Model.gdb")).Select(Path.GetFileName).OrderBy(f => f));
            // Uses the same filters as the copy, so it expects exactly what the copy wrote.
            var validator = new DirectoryContentValidator { SourceDirectory = project, TargetDirectory = copy, FileFilter = files, RelativeDirectoryFilter = folders };
            // Passes on the complete copy.
            validator.ValidateDirectories();
            // Removing any one file of the copied geodatabase must make the check fail.
            File.Delete(Directory.GetFiles(Path.Combine(copy, "Model.gdb")).First());
            Assert.ThrowsAny<Exception>(() => validator.ValidateDirectories());

            // undoing an update: what the backup holds goes, the geodatabase with its locks included
            new DirectoryContentDeleterWithGeodatabases { TargetDirectory = project, FileFilter = files, RelativeDirectoryFilter = folders }.Delete();

            // The whole geodatabase folder is gone, lock file included, even though the file
            // filter alone would have kept that lock file.
            Assert.False(Directory.Exists(model));
            // project.xml passes the file filter and is deleted; open.lock fails it and stays.
            Assert.Equal(new[] { "open.lock" }, Directory.GetFiles(project).Select(Path.GetFileName));
            // The foreign Results folder keeps its content.
            Assert.True(File.Exists(Path.Combine(project, "Results", "run.txt")));
        }

        [Fact]
        public void MetresBecomeDegreesOnAGeographicSystem()
        {
            // one degree of WGS 84 is 6378137 * pi / 180 metres on the equator
            ISpatialReference wgs84 = GeometryUtils.CreateSpatialReference(4326);
            // 180 / (pi * 6378137) is about 8.983e-6 degrees per metre, so 100 m is about 8.983e-4
            // degrees.
            double degreesPerMetre = 180 / (6378137 * Math.PI);

            Assert.Equal(100 * degreesPerMetre, CommonUtils.ConvertMetersToSpatialReferenceUnits(100, wgs84), 12);
            // The tolerance is one centimetre converted into the degrees of the reference.
            Assert.Equal(0.01 * degreesPerMetre, GeometryUtils.GetFogTolerance(wgs84), 12);
        }

        [Fact]
        public void SplittingATwoPartPolygonKeepsTheHoleInsideItsPart()
        {
            // a 100 x 100 square with a 20 x 20 hole, and a 10 x 10 square beside it
            IPolygon square = Polygon(m_reference, 0, 0, 100, 0, 100, 100, 0, 100);
            IPolygon hole = Polygon(m_reference, 40, 40, 60, 40, 60, 60, 40, 60);
            IPolygon beside = Polygon(m_reference, 200, 0, 210, 0, 210, 10, 200, 10);
            // One polygon with two outer rings and one inner ring: the square minus the hole
            // (10000 - 400 = 9600) and the small square (100).
            var polygon = (IGeometry)((ITopologicalOperator)((ITopologicalOperator)square).Difference(hole)).Union(beside);

            IGeometry[] parts = polygon.SplitMultipartGeometry();

            // Splitting gives 9600 and 100. If the hole were split off as its own part or lost,
            // the result would read 10000 and 400, or 10000 and 100.
            Assert.Equal(new[] { 100.0, 9600.0 }, parts.Select(part => Math.Round(((IArea)part).Area, 3)).OrderBy(a => a));
        }

        [Fact]
        public void ADomainComboListingOnlySomeValuesGivesTheValueOfTheChosenItem()
        {
            // Codes 1 to 3 with their names; the filter below lists only codes 2 and 3.
            var domain = new CodedValueDomainClass();
            domain.AddCode(1, "Pipe then node");
            domain.AddCode(2, "Node");
            domain.AddCode(3, "User pipe");
            using (var combo = new FOGDomainControl { DomainValuesFilter = new object[] { 2, 3 } })
            {
                combo.Domain = domain;
                // the user picks the first item listed, "Node"
                combo.SelectedIndex = 0;
                // List index 0 is "Node", whose code is 2, not the domain's first code 1, so the
                // value must be looked up through the filtered list.
                Assert.Equal(2, combo.SelectedDomainValue);

                // Setting the value by code selects the matching listed item and its name.
                combo.SelectedDomainValue = 3;
                Assert.Equal("User pipe", combo.SelectedDomainName);
            }
        }

        [Fact]
        public void AComboOfManyItemsFitsItsListOnceAndAgain()
        {
            using (var combo = new FOGBaseCombobox())
            {
                // 150 items, more than the 100 that a WinForms combo box can show in its
                // drop-down.
                for (int i = 0; i < 150; i++)
                    combo.Items.Add("Time step " + i);

                combo.AutoAdjustControl();
                int width = combo.DropDownWidth;
                // called again, as after each refill of the list
                combo.AutoAdjustControl();

                // The visible item count is held at 100, the highest value a combo box accepts.
                Assert.Equal(100, combo.MaxDropDownItems);
                // The second call must not widen the list again, so the width does not grow with
                // each refill.
                Assert.Equal(width, combo.DropDownWidth);
            }
        }

        private static int[] Select(IFeatureClass featureClass, string whereClause)
        {
            // OIDs are sorted, so comparing arrays does not depend on the order the cursor returns
            // rows in.
            return GdbUtils.GetOids(featureClass, GdbUtils.CreateQueryFilter(string.Empty, whereClause)).OrderBy(o => o).ToArray();
        }

        /// <summary>
        /// Writes one point feature with the given attributes and returns the OID the class
        /// assigned on Store.
        /// </summary>
        private int Store(IFeatureClass featureClass, string name, int? kind, double level, DateTime? stamp)
        {
            IFeature feature = featureClass.CreateFeature();
            // Every feature needs a shape, so the point is placed at x = 500000 + level.
            feature.Shape = GeometryUtils.CreatePoint(500000 + level, 5600000, m_reference);
            GdbUtils.SetRowValue(feature, featureClass.FindField("NAME"), name);
            GdbUtils.SetRowValue(feature, featureClass.FindField("KIND"), kind);
            GdbUtils.SetRowValue(feature, featureClass.FindField("LEVEL"), level);
            GdbUtils.SetRowValue(feature, featureClass.FindField("STAMP"), stamp);
            feature.Store();
            return feature.OID;
        }

        /// <summary>
        /// Makes a polygon class in the given workspace with one feature per rectangle; the OIDs
        /// follow the order of the rectangles.
        /// </summary>
        private IFeatureClass PolygonClass(IWorkspace workspace, string name, params double[][] rectangles)
        {
            IFeatureClass featureClass = GdbUtils.CreateFeatureClass(workspace, name, esriGeometryType.esriGeometryPolygon, m_reference);
            foreach (double[] r in rectangles)
            {
                IFeature feature = featureClass.CreateFeature();
                // The corners run (xMin,yMin), (xMax,yMin), (xMax,yMax), (xMin,yMax).
                feature.Shape = Polygon(m_reference, r[0], r[1], r[2], r[1], r[2], r[3], r[0], r[3]);
                feature.Store();
            }
            return featureClass;
        }

        private static double[] Rectangle(double xMin, double yMin, double xMax, double yMax)
        {
            // Packs the bounds in the order PolygonClass reads them: r[0] to r[3].
            return new[] { xMin, yMin, xMax, yMax };
        }

        private static IPolygon Polygon(ISpatialReference reference, params double[] xy)
        {
            // Reads the array as x,y pairs; with an odd length, integer division drops the last
            // value.
            return GeometryUtils.CreatePolygon(Enumerable.Range(0, xy.Length / 2).Select(i => GeometryUtils.CreatePoint(xy[2 * i], xy[2 * i + 1], reference)).ToList());
        }

        /// <summary>The structure the Thiessen client asks only for its calculation spatial reference.</summary>
        private static IFogStructure StructureWith(ISpatialReference calculationReference)
        {
            // Every call on the returned interface is routed to StructureProxy.Invoke.
            return (IFogStructure)new StructureProxy(calculationReference).GetTransparentProxy();
        }

        /// <summary>
        /// Makes an IFogStructure out of a single value: the reference it is given.
        /// </summary>
        private class StructureProxy : RealProxy
        {
            private readonly ISpatialReference m_reference;

            /// <summary>
            /// Passing the interface type makes the transparent proxy castable to IFogStructure.
            /// </summary>
            public StructureProxy(ISpatialReference reference) : base(typeof(IFogStructure))
            {
                m_reference = reference;
            }

            /// <summary>
            /// Property getters arrive as calls named get_ plus the property name; only
            /// get_CalculationSpatialReference gets the reference, and every other member returns
            /// null with no out arguments.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value = call.MethodName == "get_CalculationSpatialReference" ? m_reference : null;
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
