/*
 * Tests the rain-series and result-viewer code. It covers model storms built from depth tables
 * (Euler type 2) and from the DVWK distribution, and the check that a rain start lies on the
 * interval grid. It also covers the filtered binding list behind the rain grid and chart,
 * importing a rain file, and storing a series made in the wizard in a model database. The last
 * tests read tables and curves from a result database through the viewer's forms. Tests that need
 * files write them to the temp folder under unique names and delete them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evdania.Extran.Data.DataObjects;
using Evdania.Extran.Data.ExtranIO;
using Evdania.Extran.Database;
using Evdania.Gui.Forms;
using Evdania.Viewer.Core;
using PelraRo;
using PelraRo.Assistent;
using Xunit;

namespace FOG.Tests
{
    public class ViewerTests
    {
        // KOSTRA depths (mm) for 15 min, 60 min, 12 h, 24 h, 48 h, 72 h at T = 1 a, then at T = 100 a
        private static readonly double[] Kostra = { 10, 17, 35, 42, 52, 60, 30, 52, 100, 120, 140, 160 };

        [Fact]
        public void EulerTypeTwoStormHasTheDepthOfItsReturnPeriodAndPeaksAtOneThird()
        {
            var anfang = new DateTime(2020, 6, 1, 10, 0, 0);
            // Judging by the checks, 60 is the duration in minutes, 10 the return period in years
            // and 5 the interval width in minutes, so 60 / 5 gives 12 increments.
            List<EvdaniaKeyValuePair<DateTime, double?>> regen = new RegenUtil().CreateEuler(
                anfang, anfang.AddMinutes(60), EulerTyp.Euler2, MengeVerfahren.Kostra, DatenTyp.Kostra,
                60, 10, 0, 12, Kostra, 5);

            Assert.Equal(12, regen.Count);
            // Keys mark the start of each interval, so the twelfth and last one starts at 10:55.
            Assert.Equal(anfang.AddMinutes(55), regen[11].Key);
            // T = 10 a lies halfway between 1 a and 100 a on the log scale: 17 + (52 - 17) / 2
            Assert.Equal(34.5, regen.Sum(r => r.Value.Value), 3);
            // the largest increment sits in the interval ending at a third of the duration (10:15-10:20, the
            // fourth); the others rise towards it and fall after it
            Assert.Equal(regen.Max(r => r.Value.Value), regen[3].Value.Value);
            // The first increments do not fall before the peak, and after the peak the values keep
            // falling through the last one.
            Assert.True(regen[2].Value >= regen[0].Value && regen[3].Value > regen[4].Value && regen[4].Value > regen[11].Value);
        }

        [Fact]
        public void RainSeriesOfTheWizardIsStoredInAModelDatabaseAndReadBack()
        {
            // A GUID in the file name keeps runs of the test from sharing a database file.
            string file = Path.Combine(Path.GetTempPath(), "modell_" + Guid.NewGuid().ToString("N") + ".idbf");
            try
            {
                // the model database gets table REGENREIHE: the data objects are the assembly Extran.Data.DataObjects
                var system = new TestSystem();
                system.NewModelDatabase(file, Guid.NewGuid().ToString());
                RegenreiheDO erstellt;
                using (var wizard = new FrmMainAssistent(system))
                {
                    // Show and DoEvents let the form create and load its controls before the test
                    // searches them by name.
                    wizard.Show();
                    Application.DoEvents();
                    ((TextBox)wizard.Controls.Find("txtName", true).Single()).Text = "Modellregen 1";
                    wizard.NextButton.PerformClick();           // to the duration: 60 min at 5 min from the current hour
                    wizard.NextButton.PerformClick();           // to the distribution: DVWK, 20 mm
                    ((RadioButton)wizard.Controls.Find("rbDVWK", true).Single()).Checked = true;
                    ((TextBox)wizard.Controls.Find("txtDVWK", true).Single()).Text = "20";
                    // Leaves the distribution page with DVWK and 20 mm set.
                    wizard.NextButton.PerformClick();
                    wizard.NextButton.PerformClick();           // the summary page builds the series
                    // OK shows that the summary page completed and closed the wizard.
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    // The series is taken inside the using block; its start and values are
                    // compared later with the copy read back from the file.
                    erstellt = system.GetByName<RegenreiheDO>("Modellregen 1");
                }
                Assert.True(system.SaveModelDatabase());

                // A fresh TestSystem ensures every value below comes from the saved file, not from
                // memory.
                var geladen = new TestSystem();
                geladen.LoadModelDatabase(file);
                RegenreiheDO regen = geladen.GetByName<RegenreiheDO>("Modellregen 1");
                Assert.True(regen.Modellregen);
                // The interval of 5 minutes comes from the wizard's duration page, where the test
                // changed nothing.
                Assert.Equal(5, regen.Intervallbreite);
                Assert.Equal(erstellt.Regenbeginn, regen.Regenbeginn);
                Assert.Equal(erstellt.Niederschlag.Select(n => n.Key), regen.Niederschlag.Select(n => n.Key));
                Assert.Equal(erstellt.Niederschlag.Select(n => n.Value), regen.Niederschlag.Select(n => n.Value));
                // The stored total equals the 20 mm typed into the DVWK field.
                Assert.Equal(20, regen.Summe, 3);
            }
            finally
            {
                // Runs even when an assertion fails, so no database file is left behind.
                File.Delete(file);
            }
        }

        [Fact]
        public void DvwkStormSpreadsTheTotalDepthByTheGuidanceProfile()
        {
            var anfang = new DateTime(2020, 6, 1, 0, 0, 0);
            // 100 minutes at a 10-minute interval gives 10 increments, sharing a total depth of 20
            // mm.
            List<EvdaniaKeyValuePair<DateTime, double?>> regen = new RegenUtil().Create(anfang, anfang.AddMinutes(100), 20, 10, RegenVerteilungsArt.DVWK);

            Assert.Equal(10, regen.Count);
            Assert.Equal(20, regen.Sum(r => r.Value.Value), 3);
            Assert.Equal(4, regen.Take(3).Sum(r => r.Value.Value), 3);   // 20 % in the first 30 %
            Assert.Equal(10, regen.Skip(3).Take(2).Sum(r => r.Value.Value), 3); // 50 % in the next 20 %
        }

        [Theory]
        [InlineData(10, 15, 5, true)]
        [InlineData(10, 15, 10, false)]
        [InlineData(0, 0, 0, false)]
        public void RainStartMustLieOnTheIntervalGrid(int hour, int minute, int intervall, bool expected)
        {
            // 10:15 lies on a 5-minute grid but not on a 10-minute grid, and an interval of 0
            // gives false even at midnight.
            Assert.Equal(expected, Helper.CheckRegenbegin(new DateTime(2020, 1, 1, hour, minute, 0), intervall));
        }

        [Fact]
        public void FilteredListExcludesTheEndWhileTheChartIncludesIt()
        {
            var t0 = new DateTime(2020, 1, 1, 0, 0, 0);
            // Thirty values at 5-minute steps, each equal to its index, so the value at minute m
            // is m / 5.
            var werte = Enumerable.Range(0, 30).Select(i => new EvdaniaKeyValuePair<DateTime, double?>(t0.AddMinutes(5 * i), i)).ToList();
            var list = new PelraRoBindingList(werte, 5);

            list.SetFilter(t0.AddMinutes(10), t0.AddMinutes(20));

            // Only the values at 10 and 15 minutes remain, because the end at 20 minutes is
            // excluded.
            Assert.Equal(2, list.Count);
            // The unfiltered count still covers all 30 values.
            Assert.Equal(30, list.UnfilterdCount);
            // The chart does include the end point at 20 minutes, whose value is 20 / 5 = 4.
            Assert.Contains(list.GetChartList(), n => n.Key == t0.AddMinutes(20) && n.Value == 4);
        }

        [Fact]
        public void ChartPaddingStartsAtTheFirstValueOnceTheFilterIsCleared()
        {
            var t0 = new DateTime(2020, 1, 1, 0, 0, 0);
            var werte = Enumerable.Range(0, 5).Select(i => new EvdaniaKeyValuePair<DateTime, double?>(t0.AddMinutes(5 * i), i)).ToList();
            var list = new PelraRoBindingList(werte, 5);
            // The filter lies entirely after the five values (0 to 20 minutes) and is then
            // cleared.
            list.SetFilter(t0.AddMinutes(60), t0.AddMinutes(120));
            list.ClearFilter();

            var chart = list.GetChartList();

            // Twenty chart points, although there are only five values, and the first point is t0
            // rather than the start of the cleared filter.
            Assert.Equal(20, chart.Count);
            Assert.Equal(t0, chart[0].Key);
        }

        [Fact]
        public void RainFileImportMergesValuesAndReportsTimesOffTheGrid()
        {
            string file = Path.Combine(Path.GetTempPath(), "regen_" + Guid.NewGuid().ToString("N") + ".txt");
            // The file contains a header line naming the rain gauge, a comma decimal and a dot
            // decimal, a time at 10:07 that is off the 5-minute grid, and an empty value at 10:10.
            File.WriteAllLines(file, new[]
            {
                "# Regenschreiber: RS 1",
                "01.06.2020 10:00;0,5",
                "01.06.2020 10:05;1.25",
                "01.06.2020 10:07;9",
                "01.06.2020 10:10;"
            });
            try
            {
                var regen = new RegenreiheDO();
                // The existing value of 7 at 10:05 is overwritten by the file's 1.25 during the
                // merge.
                regen.Niederschlag.Add(new EvdaniaKeyValuePair<DateTime, double?>(new DateTime(2020, 6, 1, 10, 5, 0), 7));

                string meldung = new ExtranImport(null).Regendateien(new[] { file }, regen, true);

                // The interval of 5 minutes follows from the spacing between 10:00 and 10:05.
                Assert.Equal(5, regen.Intervallbreite);
                Assert.Equal("RS 1", regen.Regenschreiber);
                // The returned message names the off-grid time 10:07.
                Assert.Contains("10:07", meldung);
                // Three values remain: 0.5 read from a comma decimal, 1.25 replacing 7, and null
                // for the empty entry; the 10:07 line is not stored.
                Assert.Equal(new double?[] { 0.5, 1.25, null }, regen.Niederschlag.Select(n => n.Value).ToArray());
                // The end is 10:15, that is, the last key 10:10 plus one 5-minute interval.
                Assert.Equal(new DateTime(2020, 6, 1, 10, 15, 0), regen.Regenende);
            }
            finally
            {
                File.Delete(file);
            }
        }
    
        [Fact]
        public void ViewerReadsATableAndACurveOfAResultDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), "ergebnis_" + Guid.NewGuid().ToString("N") + ".idbf");
            var db = new DirectDatabase();
            try
            {
                db.Create(file);
                db.ExecuteDirectNonQuery("CREATE TABLE SCHACHT (NAME VARCHAR(40), X DOUBLE PRECISION, Y DOUBLE PRECISION)");
                db.ExecuteDirectNonQuery("CREATE TABLE GANGLINIESCHACHT (NAME VARCHAR(40), ZEITPUNKT TIMESTAMP, WASSERSTAND DOUBLE PRECISION)");
                // The table definitions are committed before any rows are inserted.
                db.Commit();
                db.ExecuteDirectNonQuery("INSERT INTO SCHACHT VALUES ('S1', 10, 20)");
                db.ExecuteDirectNonQuery("INSERT INTO SCHACHT VALUES ('S2', 30, 40)");
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIESCHACHT VALUES ('S1', '2020-06-01 10:05:00', 101.5)");
                // The S1 rows are inserted out of time order, so the curve check also shows that
                // the query returns them in time order.
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIESCHACHT VALUES ('S1', '2020-06-01 10:00:00', 101.2)");
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIESCHACHT VALUES ('S2', '2020-06-01 10:00:00', 99.0)");
                db.Commit();

                // the view configuration of EXTRAN databases: installed file plus the embedded part it includes
                DatenbankManager.PathConfigfiles = Path.Combine(Path.GetDirectoryName(typeof(DatenbankManager).Assembly.Location), "config");
                var modus = new ViewModus { Config = DatenbankManager.OpenXMLWithInclude("EXTRAN.view.config.xml") };

                // table: the table window reads the rows through the table manager
                var tabelle = new FrmShowTable(null, db.ReadTable("SCHACHT"), "Schächte", "SCHACHT", modus, "Tabelle", file);
                tabelle.Show();
                // Names are trimmed before comparing, so padding of the stored text does not
                // matter.
                Assert.Equal(new[] { "S1", "S2" }, tabelle.Table.Rows.Cast<System.Data.DataRow>().Select(r => r["NAME"].ToString().Trim()).ToArray());
                tabelle.Close();

                // curve: the diagram definition of manholes, read for one element as the viewer does
                System.Xml.XmlNode ganglinie = modus.Config.SelectSingleNode("/Viewdefinition/Ganglinie[@InternerName=\"WasserstandSchacht\"]");
                // The manhole diagram definition must be judged a match for this view mode.
                Assert.True(HelperClass.CheckDiagramPassend(ganglinie, 0, modus));
                var werte = new System.Data.DataTable();
                // The element name replaces the @1 placeholder in the definition's SQL, so only
                // S1's rows are read.
                werte.Load(db.ReadSelect(ganglinie.SelectSingleNode("SQL").InnerText.Replace("@1", "S1")));
                // The first column carries the water levels, 101.2 at 10:00 and then 101.5 at
                // 10:05.
                Assert.Equal(new[] { 101.2, 101.5 }, werte.Rows.Cast<System.Data.DataRow>().Select(r => (double)r[0]).ToArray());
            }
            finally
            {
                // The database is closed before its file is deleted.
                db.Close();
                File.Delete(file);
            }
        }

        [Fact]
        public void TableWithTwoColumnsOfTheSameNameShowsTheValuesOfBoth()
        {
            string file = Path.Combine(Path.GetTempPath(), "ergebnis_" + Guid.NewGuid().ToString("N") + ".idbf");
            var db = new DirectDatabase();
            try
            {
                db.Create(file);
                db.ExecuteDirectNonQuery("CREATE TABLE SCHACHT (NAME VARCHAR(40), X DOUBLE PRECISION)");
                db.Commit();
                db.ExecuteDirectNonQuery("INSERT INTO SCHACHT VALUES ('S1', 10)");
                db.Commit();

                // the second NAME column is renamed by the table, its value must still land in it
                var tabelle = new FrmShowTable(null, db.ReadSelect("SELECT NAME, X AS NAME FROM SCHACHT"), "Schächte", "SCHACHT", null, "Tabelle", file);
                tabelle.Show();
                // The query returns a single row, for S1.
                System.Data.DataRow row = tabelle.Table.Rows[0];
                Assert.Equal("S1", row[0].ToString().Trim());
                // The second column, also called NAME by the query, still holds X = 10.
                Assert.Equal(10.0, Convert.ToDouble(row[1]));
                tabelle.Close();
            }
            finally
            {
                db.Close();
                File.Delete(file);
            }
        }
    }
}
