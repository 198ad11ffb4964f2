/*
 * Merges several selected runoff or catchment areas into one and removes the rest.
 * MergeSelectedAreas builds a task definition in steps: it collects the names of selected items,
 * asks the user which component to keep, and then reads the full feature data of every component.
 * DoMerge then deletes the sources, calls the subclass's CreateArea and selects the result.
 * Subclasses supply the selection filter for each area type and the actual creation of the merged
 * feature, and both steps run against the shared Structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Catchment.Construction.Merge
{
	public abstract class FogAreaMerger : IFogCatchmentMerger
	{
		protected const string CATCHMENT_TYPE_FOG_FIELD_NAME = "CatchmentType";

		public IFogStructure Structure { get; set; }

		public IFogCatchmentCreator AreaCreator { get; set; }

		public IFogAreaMergerUi UserCooperation { get; set; }

		public IAreaToMergeSelector SourceSelector { get; set; }

		protected IFogSourceOrConsumerAreasEngine CatchmentEngine
		{
			get
			{
				return Structure.Catchment;
			}
		}

		#region Implementation of IFogCatchmentMerger
		/// <summary>
		/// Counts selected features across every area type in the selected group, counting a type
		/// with no element as zero, so two or more selected features are needed even when they sit
		/// in different layers.
		/// </summary>
		public virtual bool CanMergeSelectedFeatures
		{
			get
			{
				IEnumerable<IFogRunoffSourceAreaType> selectedList = Structure.RunoffAreaTypes.SelectedGroupContent;
				if (selectedList == null)
				{
					return false;
				}
				// ReSharper disable PossibleNullReferenceException
				int totalFeaturesSelected = selectedList.Sum(x => x.Element != null ? x.Element.SelectedFeatureCount : 0);
				// ReSharper restore PossibleNullReferenceException
				return totalFeaturesSelected > 1;
			}
		}

		private FogAreaMergeTaskDefinitionConstructor CreateMergeTaskDefinitionConstructor()
		{
			return new FogAreaMergeTaskDefinitionConstructor();
		}

		/// <summary>
		/// A definition that is null or not enough to merge ends the call silently. Any exception
		/// thrown while building or merging is rethrown as a FogCatchmentException that carries the
		/// original as its inner exception.
		/// </summary>
		public void MergeSelectedAreas()
		{
			try
			{
				using (var taskDescription = CreateMergeTaskDefinition())
				{
					if(taskDescription == null || taskDescription.IsNotEnoughForMerge())
						return;

					DoMerge(taskDescription);
				}
			}
			catch (Exception exc)
			{
				throw new FogCatchmentException(Resources.CANT_MERGE_CATCHMENTS, exc);
			}
		}
		#endregion

		/// <summary>
		/// Returns null when the user has to stop or chooses to. That happens if fewer than two
		/// components were collected (the user is warned), if no component to keep is chosen, or if
		/// there is no target area type. The geometry and attribute pass runs only after these
		/// checks.
		/// </summary>
		private FogAreaMergeTaskDefinition CreateMergeTaskDefinition()
		{
			using (var mergeTaskConstructor = CreateMergeTaskDefinitionConstructor())
			{
				#region Collect Generic Parameters

				mergeTaskConstructor.InitializeConstruction();
				CollectAreaNamesInvolvedInMerge(mergeTaskConstructor);
				FogAreaMergeTaskDefinition mergeTaskDefinition = mergeTaskConstructor.Definition;

				// ReSharper disable PossibleNullReferenceException
				if (mergeTaskDefinition.Components.Count() < 2)
				{
					UserCooperation.WarnUser(Resources.NOT_ENOUGH_AREAS_TO_MERGE);
					return null;
				}
				// ReSharper restore PossibleNullReferenceException
				mergeTaskDefinition.ComponentToKeep = UserCooperation.SelectMainMergeComponent(mergeTaskDefinition.Components);
				// A null ComponentToKeep comes from SelectMainMergeComponent returning nothing, so
				// the merge is dropped without a warning.
				if(mergeTaskDefinition.ComponentToKeep == null || mergeTaskDefinition.TargetAreaType == null)
					return null;
				#endregion

				CollectParametersForSpecificTargetItemMerge(mergeTaskConstructor);
				mergeTaskConstructor.CompleteConstruction();

				return mergeTaskConstructor.Definition;
			}
		}

		/// <summary>
		/// Runs the subclass selection filter again for each area type. It passes a feature on only
		/// if its OID matches a component collected earlier, so features selected after name
		/// collection are ignored.
		/// </summary>
		private void CollectParametersForSpecificTargetItemMerge(FogAreaMergeTaskDefinitionConstructor mergeTaskConstructor)
		{
			FogAreaMergeTaskDefinition drawnSubareaMergeDefinition = mergeTaskConstructor.Definition;

			// ReSharper disable PossibleNullReferenceException
			foreach (IFogRunoffSourceAreaType areaType in drawnSubareaMergeDefinition.Components.AreaTypes)
			{
				IFogElement areaElement = areaType.Element;
				IQueryFilter areaFilter = CreateRunoffAreaSelectionFilter(areaType);
				areaFilter.SubFields = String.Empty; // we want to have ALL fields because these features will be copied.
				using (var areaCursor = FOGCursor.MakeSearchCursor(areaElement.ESRIFeatureClass, areaFilter, true))
				{
					foreach (IFeature drawnSubareaFeature in areaCursor.Features)
					{
						if (drawnSubareaMergeDefinition.Components.GetItemByOid(areaType, drawnSubareaFeature.OID) != null)
							mergeTaskConstructor.AppendShapeAndParametersFromFeature(areaType, drawnSubareaFeature);
					}
				}
			}
		}

		protected abstract void CreateArea(FogAreaMergeTaskDefinition mergeTaskDescription);

		protected abstract IQueryFilter CreateRunoffAreaSelectionFilter(IFogRunoffSourceAreaType areaType);

		/// <summary>
		/// When no single area type is selected in the UI, every area type in the selected group is
		/// searched. Otherwise only the selected type is searched.
		/// </summary>
		private void CollectAreaNamesInvolvedInMerge(FogAreaMergeTaskDefinitionConstructor mergeDefinitionConstructor)
		{
			// Selected area names are to be retrieved from area type selected in UI
			if (SourceSelector == null)
			{
				// Created on first use and kept afterwards, so a selector injected from outside
				// takes priority.
				SourceSelector = new SelectedAreaToMergeSelector(Structure);
			}
			IFogRunoffSourceAreaType selectedAreaType = Structure.RunoffAreaTypes.SelectedItem;
			if (selectedAreaType == null)
			{
				CollectAllsSelectedAreaItemNamesForCurrentGroup(mergeDefinitionConstructor);
				return;
			}
			CollectAllSelectedItemNamesInAreaLayer(mergeDefinitionConstructor, selectedAreaType);
		}

		private void CollectAllsSelectedAreaItemNamesForCurrentGroup(FogAreaMergeTaskDefinitionConstructor mergeDefinitionConstructor)
		{
			var selectedGroup = Structure.RunoffAreaTypes.SelectedGroup;
			foreach (IFogRunoffSourceAreaType areaType in selectedGroup)
			{
				CollectAllSelectedItemNamesInAreaLayer(mergeDefinitionConstructor, areaType);
			}
		}

		public void CollectAllSelectedItemNamesInAreaLayer(FogAreaMergeTaskDefinitionConstructor mergeDefinitionConstructor, IFogRunoffSourceAreaType areaType)
		{
			IQueryFilter selectedAreasFilter = CreateRunoffAreaSelectionFilter(areaType);
			SourceSelector.CollectAllSelectedItemNamesInAreaLayer(mergeDefinitionConstructor, areaType, selectedAreasFilter);
		}

		/// <summary>
		/// The source areas are deleted before CreateArea runs, and selection of the merged feature
		/// happens last.
		/// </summary>
		private void DoMerge(FogAreaMergeTaskDefinition mergeTaskDescription)
		{
			DeleteAreasToMerge(mergeTaskDescription);
			CreateArea(mergeTaskDescription);
			UserCooperation.SelectMergedFeature(mergeTaskDescription);
		}

		/// <summary>
		/// In the target area type, every component except the one whose ID equals
		/// ComponentToKeep.ID is deleted through DeleteCatchments. In other area types all
		/// components are deleted. The kept component's own row is then removed from the target
		/// table by a direct ID query.
		/// </summary>
		protected void DeleteAreasToMerge(FogAreaMergeTaskDefinition mergeDefinition)
		{
			IFOGGroupObjectNamesList idList;
			foreach (IFogRunoffSourceAreaType areaType in mergeDefinition.Components.AreaTypes)
			{
				#region Delete every selected area except those in maximum area type
				idList = new FogGroupObjectNamesList();
				// ReSharper disable PossibleNullReferenceException
				if (areaType == mergeDefinition.TargetAreaType)
				{
					foreach (FogAreaMergeComponentItem item in mergeDefinition.Components.GetEnumeratorForAreaType(areaType))
					{
						if (item.ID != mergeDefinition.ComponentToKeep.ID)
						{
							idList.Add(item.Name);
						}
					}
				}
				else
				{
					foreach (FogAreaMergeComponentItem item in mergeDefinition.Components.GetEnumeratorForAreaType(areaType))
					{
						idList.Add(item.Name);
					}
				}
				CatchmentEngine.DeleteCatchments(idList);
				#endregion
			}
			#region Keep new id for one excessive area
			IFogElement areaElement = mergeDefinition.TargetAreaType.Element;
			string queryClause;
			// When the ID field is the OID field, the kept ID is parsed as an integer. A
			// non-numeric ID throws here, and MergeSelectedAreas wraps that exception.
			if (areaElement.Fields.IDField.ESRIName == areaElement.Fields.OIDFieldName)
			{
				queryClause = FogQueryConstructor.OidEquals(areaElement.ESRITable, int.Parse(mergeDefinition.ComponentToKeep.ID));
			}
			else
			{
				queryClause = FogQueryConstructor.FieldEquals(areaElement.Fields.IDField.ESRIName, mergeDefinition.ComponentToKeep.ID);
			}
			IQueryFilter allButChosenAreaFilter = GdbUtils.CreateQueryFilter(string.Empty, queryClause);
			GdbUtils.ClearTable(areaElement.ESRITable, allButChosenAreaFilter);
			// ReSharper restore PossibleNullReferenceException
			#endregion
		}
	}
}
