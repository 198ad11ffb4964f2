/*
 * Tests of the graph controls library, run without a host. A longitudinal profile of manholes and
 * pipes goes through LoadData, WorkArea.Resize, ZoomAll and Draw. Positions, hit tests and pixels
 * are then read back through the view port's conversions. Other tests cover reverting edited
 * levels, a time series chart fed by the small in-test Series and SeriesSet classes, view port
 * mapping, domain zoom and union, axis marks, and buffered, transparent drawing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FOG.GraphControls;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.ConstructPrimitive;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Drawers;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using Xunit;

namespace FOG.Tests
{
    public class GraphControlsTests
    {
        /// <summary>
        /// Shorthand for the level status; every manhole and pipe in these tests carries measured
        /// levels.
        /// </summary>
        private const fogMeasurementTypes Measured = fogMeasurementTypes.Measured;

        [Fact]
        public void TheProfileOfASmallNetworkIsLaidOutAlongThePipesAndDrawnToABitmap()
        {
            // three manholes joined by pipes of 100 m and 50 m, falling from 100 m to 98 m
            var dataset = new LongitudinalProfileDataset();
            // Inverts fall from 100 to 98 m. The tops of 103 m give the upper corner later checked
            // at (150, 103).
            dataset.Manholes.Add(new ManholeObject(1, "M1") { TopLevel = 103, BottomLevel = 100, TopLevelStatus = Measured, BottomLevelStatus = Measured });
            dataset.Manholes.Add(new ManholeObject(2, "M2") { TopLevel = 103, BottomLevel = 99, TopLevelStatus = Measured, BottomLevelStatus = Measured });
            dataset.Manholes.Add(new ManholeObject(3, "M3") { TopLevel = 102, BottomLevel = 98, TopLevelStatus = Measured, BottomLevelStatus = Measured });
            // Pipes reach their manholes by id. P1 (100 m) runs M1 to M2 and P2 (50 m) runs M2 to
            // M3, so the manholes should stand at 0, 100 and 150 m.
            dataset.Pipes.Add(new PipeObject(1, "P1") { Length = 100, Height = 0.5, FromLevel = 100, ToLevel = 99, FromManholeID = "M1", ToManholeID = "M2", FromLevelStatus = Measured, ToLevelStatus = Measured });
            dataset.Pipes.Add(new PipeObject(2, "P2") { Length = 50, Height = 0.5, FromLevel = 99, ToLevel = 98, FromManholeID = "M2", ToManholeID = "M3", FromLevelStatus = Measured, ToLevelStatus = Measured });
            var settings = new ProfileControlSetting(ProfileControlSetting.PROFILE_SETTING_NAME);
            // The settings start from their defaults, so the layout does not depend on any stored
            // profile setting.
            settings.DiscardAllValuesToDefaults();
            var context = new LongitudinalProfileContext { DrawersFactory = new StandardLongitudinalProfileDrawerFactory(), Settings = settings };

            // LoadData writes the layout into the dataset's own objects; FixUpX is read from them
            // below.
            context.LoadData(dataset);

            // the manholes stand where the pipes before them end; a click finds the element under it
            Assert.Equal(new[] { 0.0, 100.0, 150.0 }, dataset.Manholes.Select(m => m.FixUpX));
            // x = 100.5 lies at M2 (100) between its invert and top, and x = 120 lies inside P2's
            // span from 100 to 150. At x = 50 there is no manhole, so the lookup yields an empty
            // string.
            Assert.Equal("M2", dataset.Manholes.FindIntersectingItemId(new Point2D(100.5, 101)));
            Assert.Equal("P2", dataset.Pipes.FindIntersectingItemId(new Point2D(120, 98.5)));
            Assert.Equal(string.Empty, dataset.Manholes.FindIntersectingItemId(new Point2D(50, 101)));
            // Index is the pipe's zero-based position in the list: P2 was added second, so 1.
            Assert.Equal(1, dataset.Pipes.FindAllById("P2").Single().Index);
            // Each id is quoted and the ids are joined with commas.
            Assert.Equal("'M1','M2','M3'", dataset.Manholes.GetObjectString());

            using (var bitmap = new Bitmap(800, 500))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // A white background lets the dark-pixel checks see only what Draw put there.
                graphics.Clear(Color.White);
                var drawer = new SimpleGraphicsDrawer(graphics);
                // The work area gets its device rectangle first; ZoomAll then fits the view to the
                // loaded profile inside it.
                context.WorkArea.Resize(new Rectangle(0, 0, 800, 500), drawer);
                context.ZoomAll();
                context.WorkArea.IsNeedResize = true;
                context.WorkArea.Draw(drawer);

                // the whole network is in view; the pipe P1 is drawn where its invert lies, the sky
                // above it stays empty
                IViewPort2D viewPort = context.WorkArea.ViewPorts[0];
                Rectangle drawArea = context.WorkArea.DrawArea.AreaBoundary;
                // (0, 100) is M1's invert and (150, 103) the far upper corner of the network; both
                // must map into the draw area.
                Assert.True(drawArea.Contains(viewPort.ConvertToDevice(0, 100)) && drawArea.Contains(viewPort.ConvertToDevice(150, 103)));
                // At x = 70 P1's invert is 100 - 0.7 = 99.3 and its crown 99.8. The scan from 99.8
                // down to 98.8 must cross the drawn pipe. Higher levels give smaller device Y, so
                // the first point is the top.
                Assert.True(HasDarkPixelBetween(bitmap, viewPort.ConvertToDevice(70, 99.8), viewPort.ConvertToDevice(70, 98.8)));
                // Between 102.2 and 102.8 at x = 70 there is no manhole or pipe, so that column
                // stays light.
                Assert.False(HasDarkPixelBetween(bitmap, viewPort.ConvertToDevice(70, 102.8), viewPort.ConvertToDevice(70, 102.2)));
                // the X axis below is labelled with distances covering the profile
                var labels = Labels(context.WorkArea.AxisX.ArraySignedMarks);
                Assert.Contains("0", labels);
                Assert.Contains("100", labels);
            }
        }

        [Fact]
        public void ALevelEditedInTheProfileAndSetBackKeepsItsCommittedValue()
        {
            var manhole = new ManholeObject(1, "M1") { TopLevel = 103, BottomLevel = 100, TopLevelStatus = Measured, BottomLevelStatus = Measured };
            var pipe = new PipeObject(1, "P1") { Length = 100, Height = 0.5, FromLevel = 100, ToLevel = 99, FromLevelStatus = Measured, ToLevelStatus = Measured };

            // Each level is changed and set back before AcceptChanges, so the committed value must
            // equal the original.
            manhole.ChangedTopLevel = 104;
            manhole.ChangedTopLevel = 103;
            pipe.FromLevelChanged = 101;
            pipe.FromLevelChanged = 100;
            manhole.AcceptChanges();
            pipe.AcceptChanges();

            Assert.Equal(103.0, manhole.TopLevel);
            Assert.Equal(100.0, pipe.FromLevel);
        }

        [Fact]
        public void ATimeSeriesShownInTheViewerChartGetsItsOwnUnitAxisTimeLabelsAndTheFirstColour()
        {
            // Each point is [time in seconds, value]: 1 at 0 s, 3 at 1 h, 2 at 2 h.
            var series = new Series { Caption = "Q", Unit = "m3/s" };
            foreach (var point in new[] { new[] { 0.0, 1.0 }, new[] { 3600.0, 3.0 }, new[] { 7200.0, 2.0 } })
                series.Add(point);
            using (var chart = new TSAdvancedGraphControl { Size = new Size(600, 400) })
            {
                // The collection initializer calls SeriesSet's own Add.
                chart.TimeSeriesTableSet = new SeriesSet { series };
                chart.ZoomAll();

                // The chart gives the first series a line setting in red; the series had none
                // before.
                Assert.Equal(Color.Red.ToArgb(), series.LineSetting.Color.ToArgb());
                // Series are grouped into view ports named by their unit.
                Assert.True(chart.WorkArea.ViewPorts.ContainsName("m3/s"));
                IDomain2D port = chart.WorkArea.ViewPorts["m3/s"].PhysicalPort;
                Assert.True(port.MinX <= 0 && port.MaxX >= 7200 && port.MinY <= 1 && port.MaxY >= 3);
                // 3600 s is labelled as a clock time beginning 01:00.
                Assert.Contains(Labels(chart.WorkArea.AxisX.ArraySignedMarks), l => l.StartsWith("01:00"));

                using (var bitmap = new Bitmap(600, 400))
                {
                    chart.DrawSurface.DrawToBitmap(bitmap, new Rectangle(0, 0, 600, 400));
                    Point top = chart.WorkArea.ViewPorts["m3/s"].ConvertToDevice(3600, 3);
                    // A 5 x 5 neighbourhood around the peak (3600, 3) is searched for a reddish
                    // pixel, allowing for line width and smoothing.
                    Assert.True(Enumerable.Range(-2, 5).SelectMany(dx => Enumerable.Range(-2, 5), (dx, dy) => bitmap.GetPixel(top.X + dx, top.Y + dy))
                        .Any(c => c.R > 200 && c.G < 80 && c.B < 80));
                }
            }
        }

        [Fact]
        public void AViewPortMapsItsPhysicalDomainOntoDevicePixelsWithTheYAxisUp()
        {
            // Domain2D takes (minX, minY, width, height): x 0..1000, y 100..150, giving 0.2 px per
            // unit in x and 2 px per unit in y.
            var viewPort = new ViewPort2D { PhysicalPort = new Domain2D(0, 100, 1000, 50), DevicePort = new Rectangle(0, 0, 200, 100) };

            // 500 is half of 1000, so x = 100 px. 125 is the middle of 100..150, so y = 50 px.
            Assert.Equal(new Point(100, 50), viewPort.ConvertToDevice(500, 125));
            // The largest Y maps to device row 0 because the physical Y axis points up.
            Assert.Equal(new Point(200, 0), viewPort.ConvertToDevice(1000, 150));
            // 50 px / 0.2 = 250. For y, 25 px is 12.5 units below the top: 150 - 12.5 = 137.5.
            Assert.Equal(250.0, viewPort.ConvertToPhysicalX(50), 6);
            Assert.Equal(137.5, viewPort.ConvertToPhysicalY(25), 6);
        }

        [Fact]
        public void ADomainGrowsAroundItsCentreAndCoversWhatItIsJoinedWith()
        {
            var domain = new Domain2D(0, 0, 100, 10);
            // Zoom(2) doubles the width and height about the centre (50, 5): 100 wide becomes
            // -50..150, and 10 high becomes -5..15.
            domain.Zoom(2);
            Assert.Equal(new[] { -50.0, -5.0, 150.0, 15.0 }, new[] { domain.MinX, domain.MinY, domain.MaxX, domain.MaxY });

            // The joined domain spans x 140..200 and y 10..30, so only the maxima grow.
            domain.UnionWith(new Domain2D(140, 10, 60, 20));
            Assert.Equal(new[] { -50.0, -5.0, 200.0, 30.0 }, new[] { domain.MinX, domain.MinY, domain.MaxX, domain.MaxY });
            // The upper bound is exclusive: x = 200 is outside, while 199 is inside.
            Assert.False(domain.Contains(200, 0));
            Assert.True(domain.Contains(199, 0));
        }

        [Fact]
        public void AxisMarksFallOnRoundValuesWithMinorMarksBetweenAndTheRulerTakesTheWidthOfItsLabels()
        {
            var viewPort = new ViewPort2D { PhysicalPort = new Domain2D(0, 0, 1000, 10), DevicePort = new Rectangle(0, 0, 500, 300) };
            using (var bitmap = new Bitmap(10, 10))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            {
                var drawer = new SimpleGraphicsDrawer(graphics);
                // Labelled marks are made for both axes from the physical range; unlabelled minor
                // marks are added between them.
                viewPort.GenerateMarks(drawer, font, font, "m", "m");

                // Minor marks carry empty labels and are dropped here, which is why AxisMarkX ends
                // up longer.
                var values = Labels(viewPort.SignedAxisMarkX).Where(l => l.Length > 0).Select(double.Parse).ToList();
                Assert.True(values.Count >= 3);
                double step = values[1] - values[0];
                Assert.Contains(step, new[] { 50.0, 100.0, 200.0, 250.0, 500.0 });
                Assert.All(values, v => Assert.Equal(0, v % step, 6));
                // A mark's position is in device pixels: at 0.5 px per unit, a label of 100 would
                // sit at 50 px.
                Assert.Equal(viewPort.ConvertToDeviceX(values[1]), viewPort.SignedAxisMarkX[1].Mark);
                Assert.True(viewPort.AxisMarkX.Count > values.Count);

                var settings = new AxisAreaSetting("AxisY");
                settings.DiscardAllValuesToDefaults();
                var axis = new Axis(TypeAxis.Vertical) { Settings = settings, ArraySignedMarks = viewPort.SignedAxisMarkY, Unit = "m" };
                int width = axis.GetRequiredWidth(drawer);
                // The labels make the axis wider than its ruler line alone; a hidden axis needs no
                // width.
                Assert.True(width > settings.AxisRuler.LineAreaBreadth.Value);
                settings.IsVisible.Value = false;
                Assert.Equal(0, axis.GetRequiredWidth(drawer));
            }
        }

        [Fact]
        public void ADrawingMadeThroughABufferKeepsItsColourAndTenPointsAreThirteenPixelsAt96Dpi()
        {
            // One buffer serves both drawings and is disposed at the end.
            var buffer = new FOG.Common.FogBitmap();
            using (var bitmap = new Bitmap(100, 100))
            {
                // At 96 dpi, 10 points are 10 * 96 / 72 = 13.3 pixels, rounded to 13.
                bitmap.SetResolution(96, 96);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    var drawer = new SimpleGraphicsDrawer(graphics);
                    // The red square covers 20..60, so pixel (40, 40) lies inside it.
                    drawer.DrawViaBuffer(inner => ((SimpleGraphicsDrawer)inner).Graphics.FillRectangle(Brushes.Red, 20, 20, 40, 40), buffer, true, new Rectangle(0, 0, 100, 100));

                    Color drawn = bitmap.GetPixel(40, 40);
                    Assert.True(drawn.R > 200 && drawn.G < 80 && drawn.B < 80, drawn.ToString());
                    Assert.Equal(13, drawer.ConvertFromPointsToUnits(10));

                    // the profile's background area blits its buffer at 0.3: the red shows faded over the white
                    graphics.Clear(Color.White);
                    // The transparency holds until the scope ends. Red at 0.3 opacity over white
                    // leaves R at 255 and G and B near 255 * 0.7 ≈ 179.
                    using (drawer.ApplyTransparency(0.3f))
                    {
                        drawer.DrawViaBuffer(inner => ((SimpleGraphicsDrawer)inner).Graphics.FillRectangle(Brushes.Red, 20, 20, 40, 40), buffer, true, new Rectangle(0, 0, 100, 100));
                    }
                    drawn = bitmap.GetPixel(40, 40);
                    Assert.True(drawn.R > 240 && drawn.G > 150 && drawn.G < 215 && drawn.B > 150 && drawn.B < 215, drawn.ToString());
                }
            }
            buffer.Dispose();
        }

        /// <summary>
        /// Scans one column from top.Y to bottom.Y inclusive; top.Y must not exceed bottom.Y. Dark
        /// means every channel is below 90.
        /// </summary>
        private static bool HasDarkPixelBetween(Bitmap bitmap, Point top, Point bottom)
        {
            return Enumerable.Range(top.Y, bottom.Y - top.Y + 1).Select(y => bitmap.GetPixel(top.X, y))
                .Any(c => c.R < 90 && c.G < 90 && c.B < 90);
        }

        /// <summary>
        /// Keeps empty labels, so indexes match the mark array.
        /// </summary>
        private static List<string> Labels(ISignedAxisMarkArray marks)
        {
            return Enumerable.Range(0, marks.Count).Select(i => marks[i].Label).ToList();
        }

        /// <summary>
        /// A minimal table of [x, y] rows for the chart. Add with a table returns -1 and adds
        /// nothing, and Copy returns this same instance.
        /// </summary>
        private sealed class Series : List<double[]>, IFOGTabData2D
        {
            public string Caption { get; set; }
            public string Unit { get; set; }
            public string NameSettings { get; set; }
            public bool IsVisible { get; set; } = true;
            public IFOGLineSetting LineSetting { get; set; }
            public double[] Get(int index) { return this[index]; }
            public bool Set(int index, double[] item) { this[index] = item; return true; }
            public new int Add(double[] item) { base.Add(item); return Count - 1; }
            public int Add(IFOGTabData2D item) { return -1; }
            public bool Delete(int index) { RemoveAt(index); return true; }
            public IFOGTabData2D Copy() { return this; }
        }

        private sealed class SeriesSet : List<IFOGTabData2D>, IFOGSetOfTabData2D
        {
            public IFOGLineSetting LineSetting { get; set; }
            /// <summary>
            /// Maps each index to its series' caption.
            /// </summary>
            public IDictionary<int, string> GetListName() { return Enumerable.Range(0, Count).ToDictionary(i => i, i => this[i].Caption); }
            public IFOGTabData2D Get(int index) { return this[index]; }
            public bool Set(int index, IFOGTabData2D item) { this[index] = item; return true; }
            public new int Add(IFOGTabData2D item) { base.Add(item); return Count - 1; }
            public bool Delete(int index) { RemoveAt(index); return true; }
        }
    }
}
