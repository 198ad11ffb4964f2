/*
 * Drives the extension's longitudinal profile and flow-direction symbology inside the hosted map
 * application. Most tests open a fresh project in a He7Environment, write manholes and pipes in
 * one edit session, select them in the map, and then use the profile converter, the profile
 * window's manager, the layout's profile elements, the direction renderer and its property page,
 * or the stored section collection. Modal dialogs are answered through WhenShown and Unexpected.
 * These hook Application.Idle and keep their state in two static fields, so each WhenShown is
 * paired with an Unexpected before the next dialog is armed.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.GraphControls;
using FOG.GraphControls.Management;
using FOG.GraphControls.Settings;
using FogNumericControl = FOG.Common.FogNumericControl;
using FOG.Interfaces;
using Xunit;

namespace FOG.Tests
{
    /// <summary>
    /// The "Host" collection makes xUnit run these tests one at a time with the other tests of that
    /// collection instead of in parallel with them.
    /// </summary>
    [Collection("Host")]
    public class ProfileAndCustomizationTests
    {
        /// <summary>
        /// A three-manhole route goes through conversion, saving as a named section, reloading, and
        /// layout in the profile control, and then is closed into a ring.
        /// </summary>
        [Fact]
        public void ARouteOfPipesSelectedInTheMapLoadsAsAProfileOfItsManholes()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                ICalveNia project = Open(environment, "Profile");
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // The features are written in one workspace edit session; StopEditing(true) saves
                // them, so the converter's queries see them.
                var edit = (IWorkspaceEdit)project.Structure.Workspace;
                edit.StartEditing(false);
                // three manholes along a street, the pipes between them falling from 100 to 98
                var levels = new[] { new { Id = "M1", X = 1000.0, Top = 103.0, Bottom = 100.0 },
                                     new { Id = "M2", X = 1100.0, Top = 103.0, Bottom = 99.0 },
                                     new { Id = "M3", X = 1150.0, Top = 102.0, Bottom = 98.0 } };
                foreach (var m in levels)
                {
                    // Every manhole sits at Y 2000, so the route runs straight east and its
                    // stations are plain X differences.
                    Add(manholes, HystemExtranTests.He7Environment.Point(m.X, 2000), StructureConstants.Manholes.MANHOLE_ID, m.Id,
                        StructureConstants.Manholes.TOP_LEVEL, m.Top, StructureConstants.Manholes.BOTTOM_LEVEL, m.Bottom);
                }
                for (int i = 0; i < 2; i++)
                {
                    // Two pipes link consecutive manholes from bottom to bottom: P1 M1→M2 at
                    // 100→99 with length 100, and P2 M2→M3 at 99→98 with length 50 (1150 − 1100).
                    Add(pipes, HystemExtranTests.He7Environment.Line(levels[i].X, 2000, levels[i + 1].X, 2000), StructureConstants.Pipes.PIPE_ID, "P" + (i + 1),
                        StructureConstants.Pipes.FROM_MANHOLE_ID, levels[i].Id, StructureConstants.Pipes.TO_MANHOLE_ID, levels[i + 1].Id,
                        StructureConstants.Pipes.FROM_LEVEL, levels[i].Bottom, StructureConstants.Pipes.TO_LEVEL, levels[i + 1].Bottom,
                        StructureConstants.Pipes.LENGTH, levels[i + 1].X - levels[i].X);
                }
                edit.StopEditing(true);
                // Both layers are fully selected, and the converter reads the route from this map
                // selection.
                SelectAll(manholes);
                SelectAll(pipes);

                // what the load-to-profile command's click reaches behind the licence check
                // (ProfileManager.LoadMapSelectionToProfile hands the map selection to its converter)
                var converter = new ProfileConverter { CurrentProject = project };
                // The route comes back in flow order M1, M2, M3, straight from the selection,
                // before anything is stored.
                Assert.Equal(new[] { "M1", "M2", "M3" }, converter.ConvertMapSelectionToProfile().Manholes.Select(m => m.ID));
                // the profile manager's load with the map selection: a new section, saved with the project, loaded again as a profile
                IFOGLongitudinalSectionCollection sections = project.Structure.LongitudinalSections;
                // The collection is loaded before Add so it starts from what the project has
                // stored; the second Load after Save shows the section was written, not just held
                // in memory.
                sections.Load();
                // Add wraps the section content built from the selection and returns the new
                // section, which is named before the save.
                sections.Add(converter.GetSectionObjectBySelection()).Name = "Quay";
                Assert.True(sections.Save());
                sections.Load();
                IFOGLongitudinalSection section = sections.Single();
                Assert.Equal("Quay", section.Name);
                // The profile dataset is rebuilt from the reloaded section's content alone, so the
                // assertions below check what survives a save and a reload.
                ILongitudinalProfileDataset profile = converter.GetProfileBySectionObject(section.SectionContent);

                Assert.Equal(new[] { "M1", "M2", "M3" }, profile.Manholes.Select(m => m.ID));
                Assert.Equal(new[] { 103.0, 103.0, 102.0 }, profile.Manholes.Select(m => m.TopLevel));
                Assert.Equal(new[] { 100.0, 99.0, 98.0 }, profile.Manholes.Select(m => m.BottomLevel));
                Assert.Equal(new[] { "P1", "P2" }, profile.Pipes.Select(p => p.ID));

                // the profile window lays it out with the project's drawers: each manhole at its station along the route
                var settings = new ProfileControlSetting(ProfileControlSetting.PROFILE_SETTING_NAME);
                // Defaults are restored so the layout does not depend on profile settings left
                // behind by earlier runs.
                settings.DiscardAllValuesToDefaults();
                using (var window = new LongitudalControl { Size = new System.Drawing.Size(800, 500), Settings = settings })
                {
                    // The project's drawers are given before LoadData, which lays the profile out
                    // with them.
                    window.DrawersFactory = project.GuiConfiguration.ProfileDrawersFactory;
                    window.LoadData(profile);
                }
                // LoadData filled FixUpX with each manhole's station along the route: M1 at 0, M2
                // at 100 (1100 − 1000), M3 at 150 (1150 − 1000). The values stay on the dataset
                // after the window is disposed.
                Assert.Equal(new[] { 0.0, 100.0, 150.0 }, profile.Manholes.Select(m => m.FixUpX));

                // a pipe back from M3 to M1 closes the route to a ring: the path ends on the manhole it starts from
                edit.StartEditing(false);
                // P3 carries only its ID and its two manholes, with no levels or length, and the
                // converter still closes the route through it.
                Add(pipes, HystemExtranTests.He7Environment.Line(1150, 2000, 1000, 2000), StructureConstants.Pipes.PIPE_ID, "P3",
                    StructureConstants.Pipes.FROM_MANHOLE_ID, "M3", StructureConstants.Pipes.TO_MANHOLE_ID, "M1");
                edit.StopEditing(true);
                SelectAll(manholes);
                SelectAll(pipes);
                var ring = converter.ConvertMapSelectionToProfile();
                var ringManholes = ring.Manholes.Select(m => m.ID).ToList();
                // The ring has three manholes but four entries, because the start manhole appears
                // again at the end.
                Assert.Equal(4, ringManholes.Count);
                Assert.Equal(ringManholes.First(), ringManholes.Last());
                // The pipes are compared after sorting, so the order in which the ring lists them
                // does not matter here.
                Assert.Equal(new[] { "P1", "P2", "P3" }, ring.Pipes.Select(p => p.ID).OrderBy(id => id));
            }
        }

        [Fact]
        public void TheFlowDirectionRendererOfThePipesPutsEachArrowInTheDirectionOfItsPipesSlope()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                // The pipes below are given slopes of 0.01, −0.01 and 0.0.
                ICalveNia project = Open(environment, "Arrows");
                // three pipes: falling, rising and flat
                IFogElement pipes = AddPipes(project, 0.01, -0.01, 0.0);

                // the HystemExtran renderer and arrow symbol on the pipes' own renderer, as the pipe symbology sets them
                // up; the direction field chosen on the renderer's property page
                var extensionEnvironment = new Fog.HystemExtran.Extension.HeExtensionEnvironment(null);
                IFOGDirectionLineRenderer renderer = extensionEnvironment.CreateDirectionLineRenderer();
                var line = new SimpleLineSymbolClass();
                // The base renderer's simple line symbol is what a pipe gets when its slope gives
                // no direction; the loop below tells it from the arrow by reference.
                renderer.BaseRenderer = new SimpleRendererClass { Symbol = (ISymbol)line };
                var arrow = (FogHeInterfaces.IHystemExtranDirectionLineSymbol)extensionEnvironment.CreateDirectedLineSymbol();
                arrow.ShowArrowAtCenter = true;
                renderer.DirectedSymbol = arrow;
                using (var page = new Fog.HystemExtran.Extension.Customization.DirectionLine.FogDirectionLineRendererPropertyPage())
                {
                    ApplyWithTheSlope(page, renderer, pipes);
                }
                // The page stores the chosen field in DirectionField as the field's stored name,
                // as FindESRIName returns it.
                Assert.Equal(pipes.Fields.FindESRIName(StructureConstants.Pipes.SLOPE), renderer.DirectionField);

                var drawer = (IFeatureRenderer)renderer;
                // CanRender accepts the pipes' class and refuses the manholes', so the renderer is
                // bound to the pipe element's class.
                Assert.True(drawer.CanRender(pipes.ESRIFeatureClass, null));
                Assert.False(drawer.CanRender(project.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass, null));
                // PrepareFilter runs before any SymbolByFeature, in the order a map draw calls
                // them.
                drawer.PrepareFilter(pipes.ESRIFeatureClass, new QueryFilterClass());
                var arrows = new System.Collections.Generic.Dictionary<string, double?>();
                using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, null, false))
                {
                    foreach (IFeature pipe in cursor.Features)
                    {
                        // A single arrow instance is shared by all pipes, so its angle is read
                        // right after Draw, while it still reflects this pipe, and is recorded
                        // under the pipe's ID; a non-arrow symbol records null.
                        ISymbol symbol = drawer.get_SymbolByFeature(pipe);
                        symbol.Draw(pipe.Shape);
                        arrows[pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.PIPE_ID)] = symbol == arrow ? arrow.ArrowSymbol.Angle : (double?)null;
                    }
                }

                // the falling pipe's arrow points east along it, the rising pipe's west; the flat pipe keeps its plain line
                Assert.Equal(0.0, arrows["P1"].Value, 6);
                // Every pipe is digitised eastwards, so the positive slope (0.01) gives 0° and the
                // negative one (−0.01) turns the arrow to 180°; both are compared to six decimal
                // places.
                Assert.Equal(180.0, arrows["P2"].Value, 6);
                Assert.Null(arrows["P3"]);
            }
        }

        /// <summary>
        /// The profile window's actions are used as the user would use them: load, zoom to route,
        /// options dialog, insert into layout, then convert to graphics.
        /// </summary>
        [Fact]
        public void TheProfileWindowsActionsZoomTheMapSetItsOptionsAndPutTheProfileOnTheLayout()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                ICalveNia project = Open(environment, "Window");
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)project.Structure.Workspace;
                edit.StartEditing(false);
                Add(manholes, HystemExtranTests.He7Environment.Point(1000, 2000), StructureConstants.Manholes.MANHOLE_ID, "M1",
                    StructureConstants.Manholes.TOP_LEVEL, 103.0, StructureConstants.Manholes.BOTTOM_LEVEL, 100.0);
                Add(manholes, HystemExtranTests.He7Environment.Point(1200, 2000), StructureConstants.Manholes.MANHOLE_ID, "M2",
                    StructureConstants.Manholes.TOP_LEVEL, 103.0, StructureConstants.Manholes.BOTTOM_LEVEL, 99.0);
                Add(pipes, HystemExtranTests.He7Environment.Line(1000, 2000, 1200, 2000), StructureConstants.Pipes.PIPE_ID, "P1",
                    StructureConstants.Pipes.FROM_MANHOLE_ID, "M1", StructureConstants.Pipes.TO_MANHOLE_ID, "M2",
                    StructureConstants.Pipes.FROM_LEVEL, 100.0, StructureConstants.Pipes.TO_LEVEL, 99.0, StructureConstants.Pipes.LENGTH, 200.0);
                edit.StopEditing(true);
                SelectAll(manholes);
                SelectAll(pipes);

                // ProfileWindow shows the extension's dockable profile window with its manager;
                // the using block takes the form down at the end.
                using (var window = new ProfileWindow(environment))
                {
                    ProfileManager manager = window.Manager;
                    // load to profile: the map selection in the window
                    manager.LoadMapSelectionToProfile();
                    // Two manholes and one pipe give the route M1–M2, 200 long.
                    Assert.Equal(new[] { "M1", "M2" }, manager.ProfileDataset.Manholes.Select(m => m.ID));

                    // zoom to profile: the map shows the route
                    var document = (ESRI.ArcGIS.ArcMapUI.IMxDocument)environment.Repository.ConfigurationManager.Application.Document;
                    // The zoom must frame the route: the extent includes X 1000 to 1200, is
                    // narrower than 1000 units and is centred on 1100, the pipe's midpoint; the
                    // failure message prints the extent.
                    manager.ZoomMapToCurrentLongitudinalSection();
                    IEnvelope extent = ((IActiveView)document.FocusMap).Extent;
                    Assert.True(extent.XMin <= 1000 && extent.XMax >= 1200 && extent.XMax - extent.XMin < 1000, extent.XMin + ".." + extent.XMax);
                    Assert.Equal(1100.0, (extent.XMin + extent.XMax) / 2, 6);

                    // options: a manual extent of 20..80 m along the route (95..105 m high), applied with OK, is what the window shows
                    WhenShown("ProfileOptionsDialog", dialog =>
                    {
                        ((System.Windows.Forms.RadioButton)Find(dialog, "rbManualExtent")).Checked = true;
                        ((FogNumericControl)Find(dialog, "txtMinX")).Value = 20f;
                        ((FogNumericControl)Find(dialog, "txtMaxX")).Value = 80f;
                        ((FogNumericControl)Find(dialog, "txtMinY")).Value = 95f;
                        ((FogNumericControl)Find(dialog, "txtMaxY")).Value = 105f;
                        ((System.Windows.Forms.Button)Find(dialog, "btnOK")).PerformClick();
                    });
                    // WhenShown was armed before ShowProfileOptions opens the modal dialog. The
                    // Idle handler fills the dialog in while it runs, and Unexpected must then
                    // return null, meaning no other dialog or message appeared.
                    manager.ShowProfileOptions();
                    Assert.Null(Unexpected());
                    // The first physical domain the manager shows carries the extent entered in
                    // the dialog.
                    IDomain2D shown = manager.CurrentPhysicalDomains.Values.First();
                    Assert.Equal(20.0, shown.MinX, 6);
                    Assert.Equal(80.0, shown.MaxX, 6);
                    Assert.Equal(95.0, shown.MinY, 6);

                    // insert into layout: the profile element on the page of the layout view
                    document.ActiveView = (IActiveView)document.PageLayout;
                    // The name matches no dialog type, so any dialog or message the insert raises
                    // is closed and its text reported by Unexpected.
                    WhenShown("no dialog", dialog => { });
                    manager.MirrorProfileToLayoutElement();
                    Assert.Null(Unexpected());
                    IElement[] elements = Elements(document.PageLayout);
                    // Exactly one element is on the page, the profile element, whose
                    // IElementProperties type is "LongitudinalProfile" and whose envelope has a
                    // width.
                    IElement profileElement = elements.Single();
                    Assert.Equal("LongitudinalProfile", ((IElementProperties)profileElement).Type);
                    Assert.True(profileElement.Geometry.Envelope.Width > 0);

                    // convert to graphics, replacing the current element: the profile element gives way to its drawing as graphics
                    WhenShown("ConvertToGraphicsDialog", dialog =>
                    {
                        ((System.Windows.Forms.CheckBox)Find(dialog, "chkReplaceCurrentElement")).Checked = true;
                        ((System.Windows.Forms.Button)Find(dialog, "btnConvertToGraphics")).PerformClick();
                    });
                    manager.ConvertSelectedOrDefaultProfileElementToGraphics();
                    Assert.Null(Unexpected());
                    elements = Elements(document.PageLayout);
                    // The original profile element is gone from the page, and at least one element
                    // has taken its place.
                    Assert.DoesNotContain(profileElement, elements);
                    Assert.NotEmpty(elements);
                }
            }
        }

        /// <summary>
        /// Removing sections covers a stored section removed twice and a new section removed before
        /// any save.
        /// </summary>
        [Fact]
        public void ASavedSectionRemovedStaysGoneAndANewSectionRemovedBeforeSavingIsNotStored()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                IFOGLongitudinalSectionCollection sections = Open(environment, "Sections").Structure.LongitudinalSections;
                sections.Load();
                sections.Add().Name = "Quay";
                Assert.True(sections.Save());
                sections.Load();

                // the stored section removed twice and a new one added and removed again before the save
                IFOGLongitudinalSection stored = sections.Single();
                sections.Remove(stored);
                // A second Remove of the same section returns false, and a section added and
                // removed before the save leaves nothing behind.
                Assert.False(sections.Remove(stored));
                sections.Remove(sections.Add());
                Assert.True(sections.Save());
                // After Save the collection holds nothing in memory, and the reload below shows
                // that nothing was written back either.
                Assert.Equal(0, sections.Count);

                sections.Load();
                Assert.Empty(sections);
            }
        }

        [Fact]
        public void AProfileSettingStoredWithADecimalPointIsReadBackWhereTheDecimalSignIsAComma()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                var provider = environment.Repository.ConfigurationManager.Extension.Options.LongitudinalProfileSettingsProvider;
                // The thread's culture is saved and restored in finally, so later tests do not run
                // under de-DE.
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    // The value is written under en-US, where 8.5 has a point, and read under
                    // de-DE, where the comma is the decimal sign. It must come back as 8.5, not
                    // the default of 10.
                    provider.SetValue("Profile.Title", "Size", 8.5f);
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    Assert.Equal(8.5f, provider.GetValue("Profile.Title", "Size", 10f));
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public void AConvertedHystemExtranProfileHoldsTheManholeNamesAndLevelsOfTheRoute()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                WithRouteOnTheLayout(environment, "Table", (manager, layout) =>
                {
                    // convert to graphics, ungrouped, replacing the profile element
                    ConvertToGraphics(manager, false, true);

                    // From WithRouteOnTheLayout, the tops of L1..L4 are 104.5, 104.2, 103.9, 103.6
                    // and the bottoms 101.0, 100.7, 100.4, 100.1, and each pipe runs from one
                    // bottom to the next.
                    string[] texts = Elements(layout).OfType<ITextElement>().Select(text => text.Text).ToArray();
                    // Every manhole name L1..L4 must appear as a text element; the level texts
                    // below come from ToString under the thread culture, so they must match that
                    // formatting.
                    Assert.All(new[] { "L1", "L2", "L3", "L4" }, name => Assert.Contains(name, texts));
                    // levels off the axis marks: the top levels of L1 and L3, the bottoms of L2 and L4 and the inverts at them
                    Assert.All(new[] { 104.5, 103.9, 100.7, 100.1 }.Select(level => level.ToString()), level => Assert.Contains(level, texts));
                });
            }
        }

        [Fact]
        public void AGroupedConvertToGraphicsHoldsTheProfilesElementsAndTheProfileConvertsAgain()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                WithRouteOnTheLayout(environment, "Group", (manager, layout) =>
                {
                    // the convert dialog's default: grouped, the profile element kept on the page
                    ConvertToGraphics(manager, true, false);
                    // With grouping on and replace off, the profile element stays on the page next
                    // to a single group, which OfType picks out.
                    var group = Elements(layout).OfType<IGroupElement>().Single();
                    // The group's members are read by index through get_Element, from 0 to
                    // ElementCount − 1.
                    IElement[] grouped = Enumerable.Range(0, group.ElementCount).Select(i => group.get_Element(i)).ToArray();
                    Assert.NotEmpty(grouped.OfType<ILineElement>());
                    Assert.NotEmpty(grouped.OfType<IFillShapeElement>());
                    Assert.Contains("L1", grouped.OfType<ITextElement>().Select(text => text.Text));

                    // a second convert finds the profile element among the converted graphics
                    ConvertToGraphics(manager, true, false);
                    // The second convert adds a second group beside the first, which shows the
                    // kept profile element was found again.
                    Assert.Equal(2, Elements(layout).OfType<IGroupElement>().Count());
                });
            }
        }

        /// <summary>
        /// Assigning one profile element from another is checked on the target and the source,
        /// without a host environment.
        /// </summary>
        [Fact]
        public void AProfileElementAssignedFromAnotherTakesItsSynchronisationAndLeavesTheSourceAlone()
        {
            // the layout's profile element: the source follows its window's extent, the target follows nothing
            var source = new Fog.HystemExtran.Extension.Customization.LongitudinalProfile.LongitudinalProfileDispayElement();
            source.Geometry = HystemExtranTests.He7Environment.Rectangle(0, 0, 200, 100);
            source.SynchronizeByExtent = true;
            var target = new Fog.HystemExtran.Extension.Customization.LongitudinalProfile.LongitudinalProfileDispayElement();
            target.Geometry = HystemExtranTests.He7Environment.Rectangle(0, 0, 50, 50);

            // Assign copies into the target the source's synchronisation flags and its geometry,
            // 200 wide, in place of the target's 50; the source keeps its own values.
            target.Assign(source);

            Assert.True(target.SynchronizeByExtent);
            Assert.False(target.SynchronizeByDataset);
            Assert.True(source.SynchronizeByExtent);
            Assert.Equal(200, target.Geometry.Envelope.Width);
            Assert.Equal(200, source.Geometry.Envelope.Width);
        }

        [Fact]
        public void ThePropertyPageAppliedToAnotherProfileElementAfterAnUnappliedReplaceKeepsThatElement()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                WithRouteOnTheLayout(environment, "Replace", (manager, layout) =>
                {
                    IElement first = Elements(layout).Single();
                    // A clone of the first element is added, so two profile elements sit on the
                    // page.
                    var second = (IElement)((IClone)first).Clone();
                    ((IGraphicsContainer)layout).AddElement(second, 0);
                    using (var page = new Fog.HystemExtran.Extension.Customization.LongitudinalProfile.ProfileElementPropertyPage())
                    {
                        // the page of the first element: converted to graphics with replace checked, the page not applied
                        page.SetObjects(Objects(first, layout));
                        ((System.Windows.Forms.CheckBox)Find(page, "chkReplaceCurrentElement")).Checked = true;
                        ((System.Windows.Forms.Button)Find(page, "btnConvertToGraphics")).PerformClick();
                        // the page of the second element: its data link switched and applied
                        page.SetObjects(Objects(second, layout));
                        var link = (System.Windows.Forms.CheckBox)Find(page, "chkLinkToData");
                        // Toggling the link checkbox, whatever its starting state, is a change for
                        // Apply to write.
                        link.Checked = !link.Checked;
                        // Apply must act on the page's current object, the second element, which
                        // therefore stays on the page.
                        page.Apply();
                    }
                    Assert.Contains(second, Elements(layout));
                });
            }
        }

        [Fact]
        public void TheFlowDirectionPageAppliedToThePipesLayerGivesARendererDrawingEachPipe()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                // Four pipes with slopes of 0.08, −0.04, 0 and 0.003, one falling, one rising, one
                // flat and one slightly falling.
                IFogElement pipes = AddPipes(Open(environment, "Page"), 0.08, -0.04, 0.0, 0.003);

                // the page on the layer's symbology tab: a renderer of its kind made from the layer's own, the slope as the
                // direction field, applied and taken back into the layer
                var layer = (IGeoFeatureLayer)pipes.ESRIFeatureLayer;
                using (var page = new Fog.HystemExtran.Extension.Customization.DirectionLine.FogDirectionLineRendererPropertyPage())
                {
                    var embedded = (ESRI.ArcGIS.Framework.IComEmbeddedPropertyPage)page;
                    // CreateCompatibleObject makes the page's renderer from the layer's current
                    // one. After Apply, QueryObject writes the page's state into it, and only then
                    // does it replace the layer's renderer.
                    object renderer = embedded.CreateCompatibleObject(layer.Renderer);
                    ApplyWithTheSlope(page, renderer, pipes);
                    embedded.QueryObject(renderer);
                    layer.Renderer = (IFeatureRenderer)renderer;
                }

                IFeatureRenderer drawer = layer.Renderer;
                Assert.True(drawer.CanRender(pipes.ESRIFeatureClass, null));
                drawer.PrepareFilter(pipes.ESRIFeatureClass, new QueryFilterClass());
                using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, null, false))
                {
                    // Every pipe, whatever its slope, must get a symbol from the new renderer.
                    Assert.All(cursor.Features.Cast<IFeature>().ToArray(), pipe => Assert.NotNull(drawer.get_SymbolByFeature(pipe)));
                }
            }
        }

        /// <summary>
        /// Manholes L1–L4 along a street and the 180 m route of pipes Q1–Q3 between them, loaded into the profile window
        /// from the map selection and inserted into the layout page, which the action is given with the window's manager.
        /// </summary>
        private static void WithRouteOnTheLayout(HystemExtranTests.He7Environment environment, string name, Action<ProfileManager, IPageLayout> action)
        {
            ICalveNia project = Open(environment, name);
            IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var edit = (IWorkspaceEdit)project.Structure.Workspace;
            edit.StartEditing(false);
            // The manholes are 60 apart from X 1000 to 1180, with tops falling 0.3 from 104.5 and
            // bottoms 0.3 from 101.0 at each step.
            for (int i = 0; i < 4; i++)
            {
                Add(manholes, HystemExtranTests.He7Environment.Point(1000 + 60 * i, 2000), StructureConstants.Manholes.MANHOLE_ID, "L" + (i + 1),
                    StructureConstants.Manholes.TOP_LEVEL, 104.5 - 0.3 * i, StructureConstants.Manholes.BOTTOM_LEVEL, 101.0 - 0.3 * i);
            }
            // Pipe Qn runs from the bottom of Ln to the bottom of the next manhole, e.g. Q1
            // 101.0→100.7 and Q3 100.4→100.1, each 60 long, 180 in all.
            for (int i = 0; i < 3; i++)
            {
                Add(pipes, HystemExtranTests.He7Environment.Line(1000 + 60 * i, 2000, 1060 + 60 * i, 2000), StructureConstants.Pipes.PIPE_ID, "Q" + (i + 1),
                    StructureConstants.Pipes.FROM_MANHOLE_ID, "L" + (i + 1), StructureConstants.Pipes.TO_MANHOLE_ID, "L" + (i + 2),
                    StructureConstants.Pipes.FROM_LEVEL, 101.0 - 0.3 * i, StructureConstants.Pipes.TO_LEVEL, 100.7 - 0.3 * i, StructureConstants.Pipes.LENGTH, 60.0);
            }
            edit.StopEditing(true);
            SelectAll(manholes);
            SelectAll(pipes);

            using (var window = new ProfileWindow(environment))
            {
                window.Manager.LoadMapSelectionToProfile();
                var document = (ESRI.ArcGIS.ArcMapUI.IMxDocument)environment.Repository.ConfigurationManager.Application.Document;
                // The layout view becomes active before the insert, so the element lands on the
                // page that Elements reads.
                document.ActiveView = (IActiveView)document.PageLayout;
                window.Manager.MirrorProfileToLayoutElement();
                // the user draws the profile element out over the page, room for its table
                Elements(document.PageLayout).Single().Geometry = document.PageLayout.Page.PrintableBounds;
                // The action runs inside the using block, while the window and its manager are
                // still alive.
                action(window.Manager, document.PageLayout);
            }
        }

        /// <summary>
        /// Convert to graphics, as the window's action runs it, answered in its dialog; no other message.
        /// </summary>
        private static void ConvertToGraphics(ProfileManager manager, bool group, bool replace)
        {
            // Only ConvertToGraphicsDialog is answered, with the given group and replace choices;
            // any other message shown during the convert is collected and fails the assertion with
            // its text.
            var messages = new System.Collections.Generic.List<string>();
            NetworkEditingTests.WhileAnswering(messages, form => form.Name == "ConvertToGraphicsDialog", form =>
            {
                ((System.Windows.Forms.CheckBox)Find(form, "chkGroupGraphics")).Checked = group;
                ((System.Windows.Forms.CheckBox)Find(form, "chkReplaceCurrentElement")).Checked = replace;
                ((System.Windows.Forms.Button)Find(form, "btnConvertToGraphics")).PerformClick();
            }, manager.ConvertSelectedOrDefaultProfileElementToGraphics);
            Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
        }

        private static ISet Objects(params object[] items)
        {
            // Property pages take their objects through SetObjects as an ISet, so the items are
            // wrapped into one.
            ISet objects = new SetClass();
            foreach (object item in items)
            {
                objects.Add(item);
            }
            return objects;
        }

        private static IElement[] Elements(IPageLayout layout)
        {
            var container = (IGraphicsContainer)layout;
            var elements = new System.Collections.Generic.List<IElement>();
            // Reset comes first because Next carries on from the container's current position; the
            // loop ends at the null Next returns after the last element.
            container.Reset();
            for (IElement element; (element = container.Next()) != null;)
            {
                elements.Add(element);
            }
            return elements.ToArray();
        }

        internal static System.Windows.Forms.Control Find(System.Windows.Forms.Control parent, string name)
        {
            // The search covers every nested control, and Single fails the test if the name is
            // missing or appears more than once.
            return parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// What the user does in the next modal dialog, once it is shown: the answer where it is the dialog named,
        /// else (a message) it is closed and its text returned by the next call of Unexpected.
        /// </summary>
        internal static void WhenShown(string dialogType, Action<System.Windows.Forms.Form> answer)
        {
            // Any handler from an earlier WhenShown is unhooked first, so only one answer is armed
            // at a time; s_idle keeps it so Unexpected can unhook it.
            System.Windows.Forms.Application.Idle -= s_idle;
            s_idle = (sender, e) =>
            {
                // Idle fires again and again while a modal loop runs. The last visible modal form
                // opened is taken, and the "answered" tag keeps a dialog from being handled twice.
                System.Windows.Forms.Form dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(form => form.Modal && form.Visible);
                if (dialog == null || dialog.Tag as string == "answered")
                {
                    return;
                }
                dialog.Tag = "answered";
                try
                {
                    // A dialog of another type, or any dialog after the answer is used up, throws
                    // here. The catch records the dialog's caption and private string fields and
                    // then closes it.
                    if (dialog.GetType().Name != dialogType || answer == null)
                    {
                        // a message box: its text
                        throw new InvalidOperationException(dialog.Text + ": " + string.Join(" ", dialog.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(dialog))));
                    }
                    // The lambda captures answer, so setting it to null before the call makes it
                    // single-use even when the answer itself opens another dialog.
                    Action<System.Windows.Forms.Form> once = answer;
                    answer = null;
                    once(dialog);
                }
                catch (Exception ex)
                {
                    // The texts pile up in s_unexpected until Unexpected reads and clears them.
                    s_unexpected += ex.Message;
                    dialog.Close();
                }
            };
            System.Windows.Forms.Application.Idle += s_idle;
        }

        /// <summary>
        /// These two fields are shared by WhenShown's handler and Unexpected: the text of dialogs
        /// closed as unexpected, and the Idle handler currently hooked.
        /// </summary>
        private static string s_unexpected;
        private static EventHandler s_idle;

        /// <summary>
        /// Unexpected unhooks the handler and returns the collected text, which is null when
        /// nothing unexpected was shown, and clears it for the next check.
        /// </summary>
        internal static string Unexpected()
        {
            System.Windows.Forms.Application.Idle -= s_idle;
            string text = s_unexpected;
            s_unexpected = null;
            return text;
        }

        /// <summary>
        /// The profile window as the host made it at start (the HystemExtran extension's dockable window), shown, with
        /// the extension's profile manager, which the extension's start initialised.
        /// </summary>
        internal sealed class ProfileWindow : IDisposable
        {
            private readonly System.Windows.Forms.Form m_form;

            public ProfileWindow(HystemExtranTests.He7Environment environment)
            {
                // the user's settings as read from a settings file holding no tasks yet (an empty task list)
                var settings = (FOG.Project.FOGUserSettings)environment.Repository.ConfigurationManager.CurrentUser.Settings;
                settings.Tasks_2 = settings.Tasks_2 ?? new FOGTasks();
                // This is the extension's own ProfileManager instance, so the test and the shown
                // window act on the same manager state.
                Manager = (ProfileManager)((IFogExtension)environment.Extension).ProfileManager;
                m_form = environment.ShowDockableWindow<Fog.HystemExtran.Extension.Dockables.FogLongitudinalProfile>(900, 500);
            }

            public ProfileManager Manager { get; private set; }

            public void Dispose()
            {
                // Clear detaches the dockable window's control from the form before the form is
                // disposed, so disposing the form does not take that control with it.
                m_form.Controls.Clear();
                m_form.Dispose();
            }
        }

        [Fact]
        public void AChangedSectionStaysSaveableWhenAnUnchangedOneIsSelectedInTheSectionManager()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                ICalveNia project = Open(environment, "Sections");
                IFOGLongitudinalSectionCollection sections = project.Structure.LongitudinalSections;
                sections.Load();
                sections.Add().Name = "A";
                sections.Add().Name = "B";
                Assert.True(sections.Save());
                sections.Load();
                using (var manager = new LongitudinalSectionManager { Sections = sections })
                {
                    // The manager opens on section A; the local Find below searches only the
                    // manager's own controls.
                    manager.Initialize(sections.Single(s => s.Name == "A"));
                    System.Windows.Forms.Control Find(string name) => manager.Controls.Find(name, true).Single();

                    // A's reference height switched on, then B picked in the list
                    ((System.Windows.Forms.CheckBox)Find("chkReferenceHeight")).Checked = true;
                    ((System.Windows.Forms.ComboBox)Find("cmbLongitudinalSections")).SelectedItem = sections.Single(s => s.Name == "B");

                    // Picking B must not drop A's unsaved change: A is still IsUpdated and Save
                    // stays enabled.
                    Assert.True(sections.Single(s => s.Name == "A").IsUpdated);
                    Assert.True(Find("btnSave").Enabled);
                }
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map.
        /// </summary>
        private static ICalveNia Open(HystemExtranTests.He7Environment environment, string name)
        {
            ICalveNia project = environment.CreateAndOpenProject(name);
            // The project's map document is opened in the application, so its layers exist and the
            // tests can select on them.
            environment.Repository.ConfigurationManager.Application.OpenDocument(project.MxdFilePath);
            return project;
        }

        private static void Add(IFogElement element, IGeometry shape, params object[] fieldAndValue)
        {
            // fieldAndValue alternates field and value; each even slot is replaced in place with
            // that field's stored name before the pairs go to AddFeature.
            for (int i = 0; i < fieldAndValue.Length; i += 2)
            {
                fieldAndValue[i] = element.Fields.FindESRIName((string)fieldAndValue[i]);
            }
            HystemExtranTests.He7Environment.AddFeature(element.ESRIFeatureClass, shape, fieldAndValue);
        }

        /// <summary>
        /// The flow-direction page set up with the renderer and the pipes' class, the slope chosen as the direction field, applied.
        /// </summary>
        private static void ApplyWithTheSlope(Fog.Extension.Customization.DirectionLine.FogDirectionLineRendererPropertyPage page, object renderer, IFogElement pipes)
        {
            // The page is given the renderer and the pipes' feature class in one set; the combo
            // box is then set to the slope field's stored name before Apply.
            ISet objects = new SetClass();
            objects.Add(renderer);
            objects.Add(pipes.ESRIFeatureClass);
            page.SetObjects(objects);
            ((System.Windows.Forms.ComboBox)page.Controls["cmbDirectionField"]).SelectedItem = pipes.Fields.FindESRIName(StructureConstants.Pipes.SLOPE);
            page.Apply();
        }

        /// <summary>
        /// Pipes P1, P2, ... digitised eastwards, one over another, with the slopes given; the project's pipes.
        /// </summary>
        private static IFogElement AddPipes(ICalveNia project, params double[] slopes)
        {
            IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var edit = (IWorkspaceEdit)project.Structure.Workspace;
            edit.StartEditing(false);
            // Every pipe gets the same line from (1000, 2000) to (1100, 2000), so the pipes differ
            // only in ID and slope.
            for (int i = 0; i < slopes.Length; i++)
            {
                Add(pipes, HystemExtranTests.He7Environment.Line(1000, 2000, 1100, 2000), StructureConstants.Pipes.PIPE_ID, "P" + (i + 1), StructureConstants.Pipes.SLOPE, slopes[i]);
            }
            edit.StopEditing(true);
            return pipes;
        }

        /// <summary>
        /// A null filter with a new-selection result selects every feature of the layer and
        /// replaces any earlier selection.
        /// </summary>
        private static void SelectAll(IFogElement element)
        {
            ((IFeatureSelection)element.ESRIFeatureLayer).SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);
        }
    }
}
