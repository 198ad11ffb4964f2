/*
 * Map tool that identifies objects under a click or a dragged rectangle and opens an editor for
 * the chosen one. OnClicked starts a rectangle selection for this tool and puts the longitudinal
 * profile window into slider mode; OnDeactivate cancels that selection and puts the window back
 * into pointer mode. When a selection finishes, OnStopSelect turns a bare click into a small
 * circle. It then calls PopulateObjectNameSelection group by group, gathering hits into one shared
 * FOGObjectNameSelection. A single hit, or a single manhole or pipe, opens its editor directly;
 * otherwise an intermediate dialog lets the user pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Network.Identify
{
	public abstract class ObjectInfoTool : FogMxTool
	{
		protected ObjectInfoTool()
		{
			CurrentCursor = Cursors.Cross;
			BitmapName = "Fog.Extension.Network.Identify.res.ObjectInfoTool.bmp";
			ResetCaptionMessageTooltip();
			CommandName = "FOGDesign_ObjectInfoTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown,
				new[] { Resources.OBJECT_INFO_TOOL });
		}

		protected override void OnClicked()
		{
			// Each click replaces the previous selection object; OnDeactivate breaks it and clears
			// the reference.
			m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
			try
			{
				// Чтобы не "мешал" блокирует продольный профиль
				IDockableWindow window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
				// Errors while reaching the profile window are swallowed, so the tool activates
				// even without a usable profile.
				if(window != null) window.GetUserData<ILongitudalProfileDialogCommands>().Mode = FogChartToolCode.Slider;
			}
			catch(Exception)
			{
			}
		}

		public override bool OnDeactivate()
		{
			// The pending selection is broken before the reference is dropped, so no selection
			// stays active after the tool is switched off.
			if(m_mapSelection != null)
			{
				m_mapSelection.BreakSelect();
				m_mapSelection = null;
			}
			try
			{
				// Чтобы "не мешал" - возвращаем
				if(CurrentProject != null)
				{
					IDockableWindow window = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;
					if(window != null) window.GetUserData<ILongitudalProfileDialogCommands>().Mode = FogChartToolCode.Pointer;
				}
			}
			catch(Exception)
			{
			}
			// The base result is returned whether or not the profile mode could be restored.
			return base.OnDeactivate();
		}

		public override void OnStopSelect(IGeometry selection)
		{
			const double epsilon = 7; // пикселей

			try
			{
				if(CurrentProject != null)
				{
					IEnvelope env = selection.Envelope;
					// A drag that is zero in only one dimension is a line, not an area, and is
					// ignored.
					if(env.Width == 0 && env.Height > 0 || env.Width > 0 && env.Height == 0) return;
					// Both dimensions zero means a plain click. The 7-pixel tolerance becomes map
					// units by comparing the map X of screen points (0,0) and (7,0): if they map
					// to X 100.0 and 103.5, the circle radius is 3.5.
					if(env.Width == 0 && env.Height == 0)
					{
						// Выбрали точку - мы создаем круг вокруг нее
						double epsMeters = Math.Abs(
							Context.DefaultMapContext.GetMapPointFromMouseCoord(0, 0).X -
							Context.DefaultMapContext.GetMapPointFromMouseCoord((int)epsilon, 0).X);

						// For a point, the envelope's upper-left corner is the clicked point
						// itself, so the circle is centred on the click.
						selection = ((ITopologicalOperator)selection.Envelope.UpperLeft).Buffer(epsMeters);
					}

					// Перевести прямоугольник селекции в общую-для-слоёв систему координат
					GeometryUtils.Calibrate(selection, CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME]
						.ESRISpatialReference);

					// Создаём список
					int manholeIndex = -1;
					// manholeIndex and pipeIndex stay -1 until their group has been scanned. After
					// that they hold how many objects that group added, and 1 means exactly one
					// hit.
					int pipeIndex = -1;
					IEnumerable<IFogObjectGroup> groups;
					var identifiableLayers = CurrentProject.Structure.IdentifiableLayerCases.SelectedList;
					var objectNameSelection = new FOGObjectNameSelection();
					// A null list means every object group is identifiable; otherwise only groups
					// named in the list are scanned.
					if(identifiableLayers == null)
						groups = CurrentProject.Structure.ObjectGroupFactory.Groups.Select(objectGroup => objectGroup);
					else
						groups =
							CurrentProject.Structure.ObjectGroupFactory.Groups.Where(
								objectGroup => identifiableLayers.Contains(objectGroup.GroupName));
					// groups is a deferred query, so it is evaluated again when the extra layers
					// are gathered below.
					foreach(IFogObjectGroup objectGroup in groups)
					{
						// Заполнить список выбранными объектами типа слоя
						int selected = PopulateObjectNameSelection(
							selection,
							objectNameSelection,
							objectGroup.GroupName,
							objectGroup.ParentGroupName);
						if(objectGroup.GroupName == StructureConstants.Manholes.ELEMENT_NAME)
						{
							manholeIndex = selected;
							// Exactly one manhole ends the scan at once, and groups after the
							// manholes are never queried.
							if(selected == 1) break;
						}
						else if(objectGroup.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
						{
							pipeIndex = selected;
							// A single pipe ends the scan only once the manholes have been
							// scanned, so a manhole hit later in the order can still win.
							if(selected == 1 && manholeIndex >= 0) break;
						}
					}

					// Выбираем и все fields-слои (они - интерактивные).
					string[] catchmentElementNames = CurrentProject.Structure.Catchment.FOGCatchmentElementNames;
					// Extra layers are gathered only when neither a single manhole nor a single
					// pipe was hit.
					if(manholeIndex != 1 && pipeIndex != 1)
					{
						var fields =
							from objectGroup in groups
							select new {
							   	objectGroup,
							   	fogElement = CurrentProject.Structure[objectGroup.GroupName]
							   };
						// This keeps elements that allow group editing, that have no entries in
						// the selection yet, and that are not catchment elements, which are
						// handled separately next.
						var groupedFields = from e in fields
											where e.fogElement != null
											&& e.fogElement.IsAllowGroupEditing
											&& objectNameSelection.GetAllFromGroup(e.fogElement.InternalName) == null
											&& !catchmentElementNames.Contains(e.fogElement.InternalName)
											select e.fogElement;
						foreach(IFogElement element in groupedFields)
						{
							// No parent name is passed, so nothing already collected is removed.
							PopulateObjectNameSelection(selection, objectNameSelection, element.InternalName, null);
						}

						// Выбираем все водоразд. бассейны, т.к. они видимы даже когда выключен соотв. слой, а значит, с ними можно спокойно взаимодействовать
						IEnumerable<string> intCatchmentElementNames = identifiableLayers == null
																		 ? catchmentElementNames
																		 : catchmentElementNames.Where(identifiableLayers.Contains);
						// When an identifiable list exists, catchment elements not named in it are
						// skipped.
						foreach(string catchmentElementName in intCatchmentElementNames)
						{
							PopulateObjectNameSelection(selection, objectNameSelection, catchmentElementName, null);
							// для MainD бассейнов формируем OID из FaceID.
							if(CurrentProject.ProjectType == ProjectTypes.MainD && objectNameSelection.GroupNames.Count == 0)
							{
								// This MainD fallback runs only when nothing at all has been
								// collected so far. It then looks up a row by its FaceID instead
								// of by geometry.
								IFOGGroupObjectNamesList curObjectNamesList = objectNameSelection.GetAllFromGroup(catchmentElementName);
								if(curObjectNamesList == null || curObjectNamesList.Get("MainD") == null)
								{
									IFogElement curFogElement = CurrentProject.Structure[catchmentElementName];
									ISQLSyntax sqlSyntax = (ISQLSyntax)CurrentProject.Structure.Workspace;
									// The workspace's own UPPER function is used, so the where
									// clause compares the FaceID column in upper case against the
									// upper-cased literal in that workspace's SQL dialect.
									string functionName = sqlSyntax.GetFunctionName(esriSQLFunctionName.esriSQL_UPPER);
									var curQueryFilter = GdbUtils.CreateQueryFilter(
										FOGCursor.MakeFieldsList(curFogElement, true, false, curFogElement.Fields.FaceIDFieldName),
										string.Format("{0}({1})=\'{2}\'", functionName, ((IDbSetField)curFogElement.Fields.FaceIDField).ESRIName, "MainD".ToUpper()));
									using(var curCursor = FOGCursor.MakeSearchCursor(curFogElement.ESRITable, curQueryFilter, true))
									{
										// Only the first matching row is added, even if more rows
										// match.
										if(curCursor.GetNext())
										{
											var curID = (string)GdbUtils.GetRowValue(curCursor.CurrentRow, ((IDbSetField)curFogElement.Fields.FaceIDField).ESRIIndex);
											IFOGObjectName curFOGObjectName = curFogElement.FogObjectGroup.CreateObjectName(curID, curCursor.CurrentRow.OID);
											objectNameSelection.Add(curFOGObjectName);
										}
									}
									// The query filter is released only after the cursor's using
									// block has ended.
									CommonUtils.ReleaseComObject(curQueryFilter);
								}
							}
						}
					}

					if(objectNameSelection.GroupNames.Count > 0)
					{
						// A single group holding a single object opens that object's editor and
						// ends the method.
						if(objectNameSelection.GroupNames.Count == 1)
						{
							string groupNameToSelect = objectNameSelection.GroupNames[0];
							IFOGGroupObjectNamesList curObjectNamesList = objectNameSelection.GetAllFromGroup(groupNameToSelect);
							if(curObjectNamesList.Count == 1)
							{
								CurrentProject.Structure.Editors.Show(
									null,
									groupNameToSelect,
									curObjectNamesList[0].OID);
								return;
							}
						}
						// A single manhole takes precedence over a single pipe. The first manhole
						// is shown even if other groups also added objects earlier in the scan.
						if(manholeIndex == 1)
						{
							// Либо простая колодец, либо несколько колодцев, но никакие другие объекты
							IFOGGroupObjectNamesList curObjectNamesList = objectNameSelection.GetAllFromGroup(StructureConstants.Manholes.ELEMENT_NAME);
							IFOGObjectName objectName = curObjectNamesList[0];
							CurrentProject.Structure.Editors.Show(null, StructureConstants.Manholes.ELEMENT_NAME, objectName.OID);
						}
						else if(pipeIndex == 1)
						{
							// Либо простая труба, либо несколько труб, но никакие другие объекты
							IFOGGroupObjectNamesList curObjectNamesList = objectNameSelection.GetAllFromGroup(StructureConstants.Pipes.ELEMENT_NAME);
							IFOGObjectName objectName = curObjectNamesList[0];
							CurrentProject.Structure.Editors.Show(null, StructureConstants.Pipes.ELEMENT_NAME, objectName.OID);
						}
						else
						{
							// In every other case, the dialog lists all collected objects for the
							// user to choose from.
							using(FOGIntermediateIdentifyForm dlg = new FOGIntermediateIdentifyForm(CurrentProject, objectNameSelection))
							{
								if(dlg.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
								{
									//Не знаю, почему при двойном выборе в списке редактор отображается второй раз
									//Попробую экспериментально решить эту проблему
									System.Windows.Forms.Application.DoEvents();
									// The editor opens only if the dialog returned a group name
									// and a non-negative OID.
									if(!string.IsNullOrEmpty(dlg.SelectedGroupName) && dlg.SelectedOid > -1)
									{
										CurrentProject.Structure.Editors.Show(
											null,
											dlg.SelectedGroupName,
											dlg.SelectedOid);
									}
								}
							}
						}
					}
				}
			}
			catch(Exception exc)
			{
				// Any failure while identifying shows the full exception text instead of ending
				// the tool.
				Context.ShowErrorMessage(exc.ToString());
			}
		}

		/// <summary>
		/// Queries the named element's features that intersect the selection geometry, adds their
		/// object names to the shared selection, and returns how many it added. A missing element,
		/// a missing object group or a negative FaceID field index gives 0. When a parent group is
		/// named, an object with the same ID already in the parent group is removed before the
		/// child one is added, so the child entry replaces it.
		/// </summary>
		private int PopulateObjectNameSelection(
			IGeometry selectionGeometry,
			IFOGObjectNameSelection objectNameSelection,
			string fogElementName,
			string fogParentElementName)
		{
			int result = 0;

			// Получить IFogElement
			IFogElement fogElement = CurrentProject.Structure[fogElementName];
			if(fogElement != null)
			{
				IFogObjectGroup group = fogElement.FogObjectGroup;
				int idFieldIndex = fogElement.Fields.FaceIDField.ESRIIndex;
				if(group != null && idFieldIndex > -1)
				{
					try
					{
						// перевести геометрию выбора в казус слоя
						selectionGeometry = GeometryUtils.CreateCopy(selectionGeometry);
						// Projecting a copy leaves the caller's geometry in its own reference, so
						// it can be reused for the next element.
						GeometryUtils.Project(selectionGeometry, fogElement.ESRISpatialReference);

						// создать фильд-лист
						IQueryFilter queryFilter = GdbUtils.CreateSpatialFilter(
							FOGCursor.MakeFieldsList(fogElement, true, true, fogElement.Fields.IDFieldName),
							string.Empty,
							selectionGeometry,
							fogElement.Fields.ShapeFieldName,
							esriSpatialRelEnum.esriSpatialRelIntersects);

						// создать курсор
						using(
							FOGCursor cursor = FOGCursor.MakeSearchCursor(
								fogElement.ESRIFeatureClass,
								queryFilter,
								true))
						{
							// заполняем IFOGObjectName давай
							IEnumerable<IFOGObjectName> collection;

							// Features with empty shapes are dropped only when the selection
							// geometry itself is not empty.
							if(!GeometryUtils.IsNullOrEmpty(selectionGeometry))
							{
								var fieldValues = from feature in cursor.Features
												  where !GeometryUtils.IsNullOrEmpty(feature.Shape)
												  select new
												  {
													  feature,
													  id = GdbUtils.GetRowValue(feature, idFieldIndex).ToString()
												  };
								// These queries are lazy and read the cursor, so they must be
								// consumed inside the using block, before the cursor is disposed.
								var newCortage = from e in fieldValues
												 select @group.CreateObjectName(e.id, e.feature.OID);
								collection = newCortage;
							}
							else
							{
								var fieldValues = from feature in cursor.Features
												  select new
												  {
													  feature,
													  id = GdbUtils.GetRowValue(feature, idFieldIndex).ToString()
												  };
								var newCortage = from e in fieldValues
												 select @group.CreateObjectName(e.id, e.feature.OID);
								collection = newCortage;
							}

							foreach(IFOGObjectName objectName in collection)
							{
								// Removing the matching parent entry keeps one object from
								// appearing under both the parent group and this group.
								if(string.IsNullOrEmpty(fogParentElementName) != true)
								{
									var curObjectNames = objectNameSelection.GetAllFromGroup(fogParentElementName);
									if(null != curObjectNames)
									{
										var curObjectName = curObjectNames.Get(objectName.ID);
										if(null != curObjectName)
											curObjectNames.Remove(curObjectName);
									}
								}
								objectNameSelection.Add(objectName);
								// The count includes every name added from this element,
								// replacements of parent entries included.
								++result;
							}
						}
						CommonUtils.ReleaseComObject(queryFilter);
					}
					catch(Exception)
					{
						// A failure stops adding for this element only: the message names its
						// database name, and the count added so far is returned.
						CommonUtils.ShowErrorMessage(
							null,
							string.Format(Resources.ERROR_ITEM_NOT_SELECTABLE, fogElement.DBName));
					}
				}
			}
			return result;
		}
	}
}
