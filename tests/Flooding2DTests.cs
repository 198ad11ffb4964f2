using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.AutomaticAssignment;
using CalveNia.HE7Flooding2D.Export;
using CalveNia.HE7Flooding2D.Factories;
using CalveNia.HE7Flooding2D.ShapefileProcessing;
using CalveNia.HE7Flooding2D.Structure;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using Xunit;
using Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The 2D flooding plug-in (018) on a HystemExtran 7 project: a small 2D model around two
    /// coupled manholes and one that is not coupled.
    /// </summary>
    [Collection("Host")]
    public class Flooding2DTests
    {
        [Fact]
        public void TheModelDefinitionOfASmall2DModelIsExported()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = CreateModel(environment, "Definition");
                var exporter = new ModelDefinitionExportManager(structure);

                // the export dialog is confirmed as it comes: every kind of 2D data, the default name
                var messages = AnswerDialogs(exporter.Export);

                Assert.Empty(messages);
                string folder = Directory.GetDirectories(Fog2DStructureContext.Instance.Workspace2D).Single();
                Assert.EndsWith("_definition", folder);
                Assert.Equal(new[] { "city.xml", "polyg.xml", "polygons.xml", "table.xml" },
                             Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name));

                XmlDocument polygons = Load(folder, "polygons.xml");
                // the boundary ring (its four corners, closed), the building with its segment class
                XmlNodeList boundary = polygons.SelectNodes("/RISURSIM/RisoDGM/group[@type='boundaries']/polygon/point");
                Assert.Equal(5, boundary.Count);
                Assert.Equal(boundary[0].Attributes["x"].Value, boundary[4].Attributes["x"].Value);
                XmlNode building = polygons.SelectSingleNode("/RISURSIM/RisoDGM/group[@type='buildings']/polygon");
                Assert.Equal(5, building.SelectNodes("point").Count);
                Assert.Equal(Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_CLOSED.ToString(),
                             building.SelectSingleNode("point/@segmenttype").Value);

                // the default classes the plug-in creates for a project
                XmlDocument table = Load(folder, "table.xml");
                Assert.Equal(1.0 / 80, double.Parse(table.SelectSingleNode("/RisoSim_table/groundclasses/class/@manning").Value,
                                                    System.Globalization.CultureInfo.InvariantCulture), 5);
                Assert.Equal(2, table.SelectNodes("/RisoSim_table/segmentclasses/class").Count);

                // the coupled manholes only, and the inlet with the manhole it drains into
                XmlDocument city = Load(folder, "city.xml");
                Assert.Equal(new[] { "M1", "M3" }, city.SelectNodes("/RISURSIM/Manholes/Manhole/@name").Cast<XmlNode>().Select(n => n.Value).OrderBy(n => n));
                XmlNode inlet = city.SelectSingleNode("/RISURSIM/Inlets_risosurf/Inlet[@name='I1']");
                Assert.Equal("M1", inlet.Attributes["nearestmanhole"].Value);
            }
        }

        [Fact]
        public void InletsAreAssignedToTheNearestCoupledManhole()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = CreateModel(environment, "Inlets");
                IFogElement inlets = structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
                // the inlets' layer, as the project's map document holds it
                ((IMxDocument)structure.Application.Document).FocusMap.AddLayer(CartoUtils.CreateFeatureLayer(inlets.LayerName, inlets.ESRIFeatureClass));

                // the assignment dialog is confirmed as it comes: all inlets, keeping assignments made
                var messages = AnswerDialogs(new ManholeToInletAssigner().AssignClosestManholesToInlets);

                Assert.Empty(messages);
                var assigned = new Dictionary<string, string>();
                using (var cursor = FOGCursor.MakeSearchCursor(inlets.ESRITable, null, false))
                {
                    foreach (IRow row in cursor.Rows)
                    {
                        assigned[inlets.GetRowValue<string>(row, Flooding2DStructureConstants.Inlets.NAME)] =
                            inlets.GetRowValue<string>(row, Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION);
                    }
                }
                // I1 keeps its manhole; I2 lies next to M2, which is not coupled, and goes to M1
                Assert.Equal("M1", assigned["I1"]);
                Assert.Equal("M1", assigned["I2"]);
                Assert.Equal("M3", assigned["I3"]);
            }
        }

        /// <summary>
        /// A project with the plug-in as the project management instantiates it for a HystemExtran 7
        /// project, its default classes, a 200 x 100 m model boundary with a building, three manholes
        /// (M2 not coupled) and three inlets, I1 already draining into M1.
        /// </summary>
        private static IFogStructure CreateModel(Environment environment, string name)
        {
            IFogStructure structure = environment.CreateAndOpenProject(name).Structure;
            IPlugin plugin = ((IPluginFactory)new FogHe7Flooding2DFactory()).InstantiatePlugin(structure);
            ((IDefaultDataCreator)plugin.GetPluginMethodProviderByType(PluginMethodType.CreateDefaultData)).InsertDefaultData();

            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            IFogElement boundaries = structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME];
            Environment.AddFeature(boundaries.ESRIFeatureClass, Environment.Rectangle(1000, 2000, 1200, 2100),
                Field(boundaries, Flooding2DStructureConstants.Boundaries.NAME), "B1",
                Field(boundaries, Flooding2DStructureConstants.Boundaries.SEGMENT_CLASS), Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_OPEN);
            IFogElement buildings = structure[Flooding2DStructureConstants.Buildings.ELEMENT_NAME];
            Environment.AddFeature(buildings.ESRIFeatureClass, Environment.Rectangle(1050, 2040, 1070, 2060),
                Field(buildings, Flooding2DStructureConstants.Buildings.SEGMENT_CLASS), Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_CLOSED);

            IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
            foreach (var manhole in new[] { new { Id = "M1", X = 1020.0, Coupled = 1 }, new { Id = "M2", X = 1100.0, Coupled = 0 }, new { Id = "M3", X = 1180.0, Coupled = 1 } })
            {
                Environment.AddFeature(manholes.ESRIFeatureClass, Environment.Point(manhole.X, 2050),
                    Field(manholes, StructureConstants.Manholes.MANHOLE_ID), manhole.Id,
                    Field(manholes, StructureConstants.Manholes.TOP_LEVEL), 12.0,
                    Field(manholes, StructureConstants.Manholes.BOTTOM_LEVEL), 10.0,
                    Field(manholes, He7StructureConstants.Manholes.COUPLING_ENABLED), (short)manhole.Coupled,
                    Field(manholes, He7StructureConstants.Manholes.NETWORK_TYPE), (short)He7StructureConstants.Manholes.CouplingNetworkType.Sewer,
                    Field(manholes, He7StructureConstants.Manholes.SURFACE_LEVEL), 12.0,
                    Field(manholes, He7StructureConstants.Manholes.SURFACE_AREA), 1.0,
                    Field(manholes, He7StructureConstants.Manholes.PLANNING_STATE), (short)1,
                    Field(manholes, FOG.Project.DorneTia.HeStructureConstants.Manholes.PRESSURE_TIGHT), (short)0,
                    Field(manholes, He7StructureConstants.Manholes.Q_MAX_TO_SEWER), 50.0);
            }
            IFogElement inlets = structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
            foreach (var inlet in new[] { new { Id = "I1", X = 1150.0, Manhole = "M1" }, new { Id = "I2", X = 1095.0, Manhole = (string)null }, new { Id = "I3", X = 1170.0, Manhole = (string)null } })
            {
                Environment.AddFeature(inlets.ESRIFeatureClass, Environment.Point(inlet.X, 2010),
                    Field(inlets, Flooding2DStructureConstants.Inlets.NAME), inlet.Id,
                    Field(inlets, Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION), inlet.Manhole,
                    Field(inlets, Flooding2DStructureConstants.Inlets.SURFACE_AREA), 1.0,
                    Field(inlets, Flooding2DStructureConstants.Inlets.Q_MAX_TO_SEWER), 10.0);
            }
            edit.StopEditing(true);
            return structure;
        }

        private static string Field(IFogElement element, string field)
        {
            return element.Fields.FindESRIName(field);
        }

        private static XmlDocument Load(string folder, string file)
        {
            var document = new XmlDocument();
            document.Load(Path.Combine(folder, file));
            return document;
        }

        /// <summary>
        /// Runs the action; each dialog it opens is confirmed with its OK (accept) button, each message box is
        /// read and closed. Returns the texts of the message boxes.
        /// </summary>
        private static List<string> AnswerDialogs(Action action)
        {
            var messages = new List<string>();
            NetworkEditingTests.WhileAnswering(messages, form => OkButton(form) != null, form => OkButton(form).PerformClick(), action);
            return messages;
        }

        /// <summary>
        /// The OK (accept) button of a dialog; a message box has none.
        /// </summary>
        internal static Button OkButton(Form form)
        {
            return form.GetType().DeclaringType == typeof(MessageBox) ? null : form.Controls.Find("btnOk", true).OfType<Button>().FirstOrDefault() ?? form.AcceptButton as Button;
        }
    }
}
