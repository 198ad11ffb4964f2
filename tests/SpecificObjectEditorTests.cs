using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using Fog.Application;
using Fog.HystemExtran.Extension;
using Fog.HystemExtran.Extension.Dockables;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The cross-section, tabular data and time series editors (009) in the dockable windows of the
    /// HystemExtran extension (010) on a HystemExtran 7 project, behind the licence check: what is
    /// entered and applied in an editor is in the project's dataset when it is read again.
    /// </summary>
    [Collection("Host")]
    public class SpecificObjectEditorTests
    {
        [Fact]
        public void ACrossSectionEnteredInTheEditorIsStoredInTheProject()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Sections");
                using (var window = new EditorWindow<FogCrossingSectionsEditor>(environment))
                {
                    project.Structure.CrossingSections.Editor.ShowWindow(true);
                    window.Apply(project, () =>
                    {
                        window.Click("btnAddItem");
                        window.AddRow(0.0, 0.0);
                        window.AddRow(0.6, 1.2);
                    });
                }

                IFOGSpecificObjectsCollection sections = project.Structure.CrossingSections;
                Assert.True(sections.Load());
                IFOGSpecificObject section = sections.GetItems().Single();
                Assert.Equal(new[] { new[] { 0.0, 0.0 }, new[] { 0.6, 1.2 } }, Rows(section.Table, 2));
            }
        }

        [Fact]
        public void ABasinGeometryEnteredInTheTabularDataEditorIsStoredInTheProject()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Curves");
                using (var window = new EditorWindow<TabularDataEditorWindow>(environment))
                {
                    // as a basin's curve button opens it: at the type of curve the field asks for; a basin geometry
                    // has three columns (height, areas), the third kept in the Z of its points
                    window.Apply(project, () =>
                    {
                        project.Structure.TabularData.Editor.ShowWindow((short)HeTypeTabularData.FogBasinGeometry);
                        window.Click("btnAddItem");
                        window.AddRow(0.0, 40.0, 42.0);
                        window.AddRow(2.5, 40.0, 55.0);
                    });
                }

                IFOGSpecificObjectsCollection curves = project.Structure.TabularData;
                Assert.True(curves.Load());
                IFOGSpecificObject curve = curves.GetItems().Single();
                Assert.Equal((short)HeTypeTabularData.FogBasinGeometry, curve.RenderingType);
                Assert.Equal(new[] { new[] { 0.0, 40.0, 42.0 }, new[] { 2.5, 40.0, 55.0 } }, Rows(curve.Table, 3));
            }
        }

        [Fact]
        public void ACurveAppliedOutsideAnEditSessionIsSaved()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Applied");
                var messages = new List<string>();
                using (var window = new EditorWindow<TabularDataEditorWindow>(environment))
                {
                    project.Structure.TabularData.Editor.ShowWindow((short)HeTypeTabularData.FogBasinGeometry);
                    window.Click("btnAddItem");
                    window.AddRow(0.0, 40.0, 42.0);
                    window.AddRow(2.5, 40.0, 55.0);
                    // Apply asks to start an edit session: Yes; the session it started then saved
                    NetworkEditingTests.WhileAnswering(messages, form => form.Controls.OfType<Button>().Any(button => button.Text.Replace("&", "") == "Yes"),
                        form => form.Controls.OfType<Button>().First(button => button.Text.Replace("&", "") == "Yes").PerformClick(), () => window.Click("btnApply"));
                    new FOG.Common.ApplicationContext(environment.Repository.ConfigurationManager.Application).StopEditing(project.Structure.Workspace, true);
                }

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                IFOGSpecificObjectsCollection curves = project.Structure.TabularData;
                Assert.True(curves.Load());
                Assert.Equal(new[] { new[] { 0.0, 40.0, 42.0 }, new[] { 2.5, 40.0, 55.0 } }, Rows(curves.GetItems().Single().Table, 3));
            }
        }

        [Fact]
        public void ATimeSeriesEnteredInTheEditorIsStoredInTheProject()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Series");
                using (var window = new EditorWindow<FogTimeSeriesEditorWindow>(environment))
                {
                    project.Structure.TimeSeriesSet.Editor.ShowWindow((short)HeTypeTimeSeries.tsFlow);
                    window.Apply(project, () =>
                    {
                        window.Click("btnAddItem");
                        // a new series starts with a row at its start; the editor gives a new row the time a step (an
                        // hour) after the last one, and the values are typed in
                        window.Type(0, 1, 12.5);
                        window.AddRow(null, 7.0);
                    });
                }

                IFOGTimeSeriesSet set = project.Structure.TimeSeriesSet;
                Assert.True(set.Load());
                IFOGTimeSeries series = set.GetItems().Single();
                Assert.Equal((short)HeTypeTimeSeries.tsFlow, series.Type);
                Assert.Equal(new[] { 0.0, 3600.0 }, Enumerable.Range(0, series.Table.RowCount).Select(series.GetTimeInSeconds));
                Assert.Equal(new[] { 12.5, 7.0 }, Enumerable.Range(0, series.Table.RowCount).Select(series.GetDataValue));
            }
        }

        [Fact]
        public void TheCopyDayButtonAppendsTheDaysRowsOnce()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("CopyDay");
                using (var window = new EditorWindow<FogTimeSeriesEditorWindow>(environment))
                {
                    project.Structure.TimeSeriesSet.Editor.ShowWindow((short)HeTypeTimeSeries.tsFlow);
                    window.Apply(project, () =>
                    {
                        window.Click("btnAddItem");
                        window.Type(0, 1, 12.5);
                        window.AddRow(null, 7.0);
                        // the first row's day copied after the last row
                        window.Select(0);
                        window.Click("btnCopyDay");
                    });
                }

                IFOGTimeSeriesSet set = project.Structure.TimeSeriesSet;
                Assert.True(set.Load());
                IFOGTimeSeries series = set.GetItems().Single();
                Assert.Equal(new[] { 0.0, 3600.0, 7200.0, 10800.0 }, Enumerable.Range(0, series.Table.RowCount).Select(series.GetTimeInSeconds));
                Assert.Equal(new[] { 12.5, 7.0, 12.5, 7.0 }, Enumerable.Range(0, series.Table.RowCount).Select(series.GetDataValue));
            }
        }

        private static IEnumerable<double[]> Rows(IFOGSpecificObjectTable table, int columns)
        {
            return Enumerable.Range(0, table.RowCount).Select(row => table.Get(row).Take(columns).ToArray()).ToList();
        }

        /// <summary>
        /// A dockable window of the extension as the host made it at start, its control shown in a window.
        /// </summary>
        private sealed class EditorWindow<T> : IDisposable
        {
            private readonly Host m_host;
            private readonly Form m_form;

            public EditorWindow(He7Environment environment)
            {
                m_host = environment.Host;
                m_form = environment.ShowDockableWindow<T>(900, 700);
            }

            public void Click(string name)
            {
                Control[] found = m_form.Controls.Find(name, true);
                if (found.Length > 0)
                {
                    ((Button)found.Single()).PerformClick();
                    return;
                }
                ToolStripItem item = All(m_form).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Single(i => i.Name == name);
                Assert.True(item.Enabled, name + " is disabled");
                item.PerformClick();
            }

            /// <summary>
            /// A new row of the table, then the values typed into its cells (null: the cell is left as it is).
            /// </summary>
            public void AddRow(params double?[] values)
            {
                Click("btnAddRow");
                int row = Grid.Rows.Count - 1;
                for (int column = 0; column < values.Length; column++)
                {
                    if (values[column].HasValue)
                    {
                        Type(row, column, values[column].Value);
                    }
                }
            }

            /// <summary>
            /// A value typed into a cell of the table.
            /// </summary>
            public void Type(int row, int column, double value)
            {
                Grid[column, row].Value = value;
            }

            /// <summary>
            /// A cell of the row made the current one.
            /// </summary>
            public void Select(int row)
            {
                Grid.CurrentCell = Grid.Rows[row].Cells.Cast<DataGridViewCell>().First(cell => cell.Visible);
            }

            private DataGridView Grid
            {
                get { return (DataGridView)m_form.Controls.Find("dgvValues", true).Single(); }
            }

            /// <summary>
            /// The entries, then Apply, in an edit session on the project's workspace that is saved afterwards (the
            /// editors load their data afresh when a session starts).
            /// </summary>
            public void Apply(ICalveNia project, Action entries)
            {
                IWorkspace workspace = project.Structure.Workspace;
                var context = new FOG.Common.ApplicationContext(m_host.Application);
                context.StartEditing(workspace);
                entries();
                Click("btnApply");
                context.StopEditing(workspace, true);
            }

            private static IEnumerable<Control> All(Control parent)
            {
                return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
            }

            public void Dispose()
            {
                m_form.Controls.Clear();
                m_form.Dispose();
            }
        }
    }
}
