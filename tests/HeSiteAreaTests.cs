/*
 * Exercises the catchment engine's site area commands and tools the way a user reaches them in the
 * host. Each test opens a new project's map document and stores catchments, manholes, buildings or
 * roads in one saved edit session. It then clicks a command or tool inside
 * DigitisingToolsTests.Session and inspects the features that the command wrote. The expected
 * results follow from the stored rectangles: which catchment holds a site, the length of a
 * connection line, the area left over for a green area, and where a road splits on a catchment
 * border.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using Fog.HystemExtran.Extension.Catchment;
using FogHeInterfaces;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The HystemExtran 7 catchment engine's site area commands (catchment menu): what their clicks
    /// reach behind the licence check, on a HystemExtran 7 project (see HystemExtranTests).
    /// </summary>
    [Collection("Host")]
    public class HeSiteAreaTests
    {
        [Fact]
        public void ANewHousingEstateGetsASanitarySiteInEachSelectedCatchment()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Estate");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                // C1 and C2 share the border x = 1100. M1 at x 1040 lies within C1's range and M2
                // at x 1160 within C2's.
                Edit(structure, () =>
                {
                    Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    Store(catchments, "C2", He7Environment.Rectangle(1100, 2000, 1200, 2100));
                    Store(structure[StructureConstants.Manholes.ELEMENT_NAME], "M1", He7Environment.Point(1040, 2000));
                    Store(structure[StructureConstants.Manholes.ELEMENT_NAME], "M2", He7Environment.Point(1160, 2000));
                });
                // without a selected catchment the click only tells so
                var messages = new List<string>();
                // The first click, with nothing selected, must raise exactly one message, which
                // WhileClosingMessages collects and closes.
                DigitisingToolsTests.Session(environment, structure, () => ExtensionTests.WhileClosingMessages(messages, () => Click(environment, new CreateNewHousingEstateCommand())));
                Assert.Single(messages);
                ((IFeatureSelection)catchments.ESRIFeatureLayer).SelectFeatures(GdbUtils.CreateQueryFilter(string.Empty,
                    FogQueryConstructor.FieldEquals(catchments, StructureConstants.Catchments.CATCHMENT_ID, "C2")), esriSelectionResultEnum.esriSelectionResultNew, false);

                // With C2 alone selected, the second click must create exactly one site, lying in
                // C2 and none in C1.
                DigitisingToolsTests.Session(environment, structure, () => Click(environment, new CreateNewHousingEstateCommand()));

                // The name of the site element is read from the runoff dataset rather than taken
                // from a constant.
                IFogElement sites = structure[((IHe7RunoffDataset)structure.RunoffDataset).PointSourceElementName];
                IFeature site = Features(sites).Single();
                Assert.Equal("C2", sites.GetRowValue(site, He7StructureConstants.PointSources.HOUSING_ESTATE));
                // The site is tied to M2, the manhole lying in C2, and not to M1 in C1.
                Assert.Equal("M2", sites.GetRowValue(site, He7StructureConstants.PointSources.MANHOLE_ID));
                Assert.True(((IRelationalOperator)He7Environment.Rectangle(1100, 2000, 1200, 2100)).Contains(site.Shape));
            }
        }

        [Fact]
        public void TheCreateConsumerToolPlacesASanitarySiteWhereTheMapIsClicked()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Consumer");
                Edit(structure, () => Store(structure[StructureConstants.Manholes.ELEMENT_NAME], "M1", He7Environment.Point(1000, 2000)));
                // The tool is kept in a variable because its mouse events are called directly
                // after the click activates it.
                var tool = new CreateConsumerTool();

                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    Click(environment, tool);
                    var context = new FOG.Common.ApplicationContext(Application(environment));
                    // The map point (1030, 2040) is turned into screen coordinates of the default
                    // map, so the tool receives the click as it would from the mouse.
                    System.Drawing.Point click = context.DefaultMapContext.GetMouseCoordFromMapPoint(He7Environment.Point(1030, 2040));
                    tool.OnMouseMove(0, 0, click.X, click.Y);
                    // A press of button 1 with no shift keys, at the place the pointer just moved
                    // to.
                    tool.OnMouseDown(1, 0, click.X, click.Y);
                });

                IFogElement sites = structure[((IHe7RunoffDataset)structure.RunoffDataset).PointSourceElementName];
                IFeature site = Features(sites).Single();
                // The site is connected to M1, the only manhole.
                Assert.Equal("M1", sites.GetRowValue(site, He7StructureConstants.PointSources.MANHOLE_ID));
                // within a pixel of the click
                Assert.True(((IProximityOperator)site.Shape).ReturnDistance(He7Environment.Point(1030, 2040)) < 1);
                IFogElement lines = structure[He7StructureConstants.ConnectionLines.ELEMENT_NAME];
                // The connection line from the site at (1030, 2040) to M1 at (1000, 2000) measures
                // sqrt(30² + 40²) = 50, compared in whole units.
                Assert.Equal(50.0, ((IPolyline)Features(lines).Single().Shape).Length, 0);
            }
        }

        [Fact]
        public void WhatOfACatchmentNoSiteAreaCoversBecomesAGreenArea()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Fill");
                IFogElement greens = structure[He7StructureConstants.Greens.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    // The catchment is 100 by 100 (10000). Building B1 covers its left half
                    // (5000), and road R1 covers a 50 by 20 strip of the right half (1000).
                    Store(structure[StructureConstants.Catchments.ELEMENT_NAME], "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    Store(structure[He7StructureConstants.Buildings.ELEMENT_NAME], "B1", He7Environment.Rectangle(1000, 2000, 1050, 2100));
                    Store(structure[He7StructureConstants.Roads.ELEMENT_NAME], "R1", He7Environment.Rectangle(1050, 2000, 1100, 2020));
                });

                DigitisingToolsTests.Session(environment, structure, () => Click(environment, new He7FillCatchmentsWithAreaCommand()));

                IFeature green = Features(greens).Single();
                // 10000 − 5000 − 1000 = 4000 is left uncovered, and it becomes a single green
                // area.
                Assert.Equal(4000.0, ((IArea)green.Shape).Area, 3);
                // The new green area also gets an ID.
                Assert.False(string.IsNullOrEmpty(greens.GetRowValue<string>(green, greens.Fields.IDFieldName)));
            }
        }

        [Fact]
        public void ARoadAcrossACatchmentBorderIsDividedAlongIt()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Divide");
                IFogElement roads = structure[He7StructureConstants.Roads.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    Store(structure[StructureConstants.Catchments.ELEMENT_NAME], "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    Store(structure[StructureConstants.Catchments.ELEMENT_NAME], "C2", He7Environment.Rectangle(1100, 2000, 1200, 2100));
                    // R1 spans x 1040–1120 at a height of 20, 1600 in all, and crosses the border
                    // x = 1100 between C1 and C2.
                    Store(roads, "R1", He7Environment.Rectangle(1040, 2040, 1120, 2060));
                });

                DigitisingToolsTests.Session(environment, structure, () => Click(environment, new He7DivideSiteAreasOnCatchmentBorderCommand()));

                // the larger part keeps the road's ID
                Dictionary<string, double> parts = Features(roads).ToDictionary(road => roads.GetRowValue<string>(road, roads.Fields.IDFieldName),
                                                                                road => Math.Round(((IArea)road.Shape).Area, 3));
                // The 60 by 20 part in C1 gives 1200 and keeps R1; the 20 by 20 part in C2 gives
                // 400 and is named R1_1. Areas are rounded to three decimals before comparing.
                Assert.Equal(new Dictionary<string, double> { { "R1", 1200.0 }, { "R1_1", 400.0 } }, parts);
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map.
        /// </summary>
        private static IFogStructure Open(He7Environment environment, string name)
        {
            ICalveNia project = environment.CreateAndOpenProject(name);
            // The map document is opened in the host application so that the project's layers are
            // in the map, where the selection and the mouse-driven tool of the tests work on them.
            Application(environment).OpenDocument(project.MxdFilePath);
            return project.Structure;
        }

        private static IApplication Application(He7Environment environment)
        {
            return environment.Repository.ConfigurationManager.Application;
        }

        /// <summary>
        /// The command's click as the host makes it.
        /// </summary>
        private static void Click(He7Environment environment, ESRI.ArcGIS.SystemUI.ICommand command)
        {
            // enabled for the project in its edit session
            environment.Click(command);
        }

        private static void Store(IFogElement element, string id, IGeometry shape)
        {
            // The ID goes into the element's ID field, whatever that field's name is. Store is
            // only called inside Edit, which provides the edit session.
            IFeature feature = element.ESRIFeatureClass.CreateFeature();
            feature.Shape = shape;
            element.SetRowValue(feature, element.Fields.IDFieldName, id);
            feature.Store();
        }

        private static List<IFeature> Features(IFogElement element)
        {
            // ToList runs inside the using block, so the features are read before the cursor is
            // disposed.
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, false))
            {
                return cursor.Features.ToList();
            }
        }

        /// <summary>
        /// The action in an edit session of the project started and saved in the host's editor, as a user does.
        /// </summary>
        private static void Edit(IFogStructure structure, Action action)
        {
            // StartEditing(false) opens the session without undo and redo, and StopEditing(true)
            // saves what the action stored.
            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }
    }
}
