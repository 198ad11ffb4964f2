/*
 * Deletes the selected network features together with the items that depend on them, in two calls.
 * CollectItemsToDelete gathers names from each object group's layer selection. DeleteSelectedItems
 * then removes them inside one workspace edit operation and reports the deleted IDs per group to
 * the network. Both calls require Structure and Context. HasItemsToDelete tells whether collection
 * found anything, and deletion throws if it did not.
 */
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network
{
	/// <summary>
	/// Processes deletion of the network entities.
	/// </summary>
	public class FogNetworkEntitiesRemover
	{
		/// <summary>
		/// Names collected by the last CollectItemsToDelete call; null until a group with a
		/// selection is found.
		/// </summary>
		private IFOGObjectNameSelection m_namesToDelete;

		public IFogStructure Structure { get; set; }

		public ApplicationContext Context { get; set; }

		public void CollectItemsToDelete()
		{
			Validate();

			Structure.ObjectGroupFactory.DisposeAllFogObjects();
			
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);

			// Reset so that a collection finding no selection leaves HasItemsToDelete false.
			m_namesToDelete = null;

			foreach(IFogObjectGroup fogObjectGroup in Structure.ObjectGroupFactory.Groups)
			{
				// Groups without a matching element, and flow-source elements, are skipped; see
				// IsFlowSourceElement.
				IFogElement groupElement = Structure[fogObjectGroup.GroupName];

                // Skip search returning flow source nodes
				if(groupElement == null ||
					IsFlowSourceElement(groupElement))
				{
					continue;
				}

				IFeatureLayer elementFeatureLayer = groupElement.ESRIFeatureLayer;

				if(elementFeatureLayer == null || ! elementFeatureLayer.Valid ||
					! CartoUtils.HasNotEmptySelection(elementFeatureLayer))
				{
					continue;
				}

				IFOGGroupObjectNamesList pipeNamesToDelete = new FogGroupObjectNamesList();

				// Fetched fields are built around the element's ID field name; the same filter
				// object is reused for every group and released after the loop.
				queryFilter.SubFields = FOGCursor.MakeFieldsList(groupElement, true, false,
                    new string[] { groupElement.Fields.IDFieldName });
				
				using(FOGCursor geomCursor = FOGCursor.MakeSearchCursor(elementFeatureLayer, queryFilter, true, 
					CursorOptions.Sort))
				{
					foreach(IRow sourceFeature in geomCursor.Rows)
					{
						// The ID value is cast to string, so the ID field must hold text or null.
						string id = (string)GdbUtils.GetRowValue(sourceFeature, groupElement.Fields.IDField.ESRIIndex);

						pipeNamesToDelete.Add(fogObjectGroup.CreateObjectName(id, sourceFeature.OID));
					}
				}

                // Expands the group's names with everything that depends on them. The first
                // group's result becomes the shared accumulator, and later groups are merged into
                // it with Include.
                IFOGObjectNameSelection allNetworkElementsToDelete = fogObjectGroup.GetAllDependentNames(pipeNamesToDelete, true);

				if(m_namesToDelete == null)
				{
					m_namesToDelete = allNetworkElementsToDelete;
				}
				else
				{
					m_namesToDelete.Include(allNetworkElementsToDelete);
				}

				// The selected names themselves are added after their dependents.
				m_namesToDelete.Add(pipeNamesToDelete);
			}

			CommonUtils.ReleaseComObject(queryFilter);
		}

		public bool HasItemsToDelete
		{
			get
			{
				// False when nothing was collected or the collection holds no groups.
				return m_namesToDelete != null && m_namesToDelete.GroupNames.Count > 0;
			}
		}

		public void DeleteSelectedItems()
		{
			Validate();

			if(! HasItemsToDelete)
			{
				throw new System.InvalidOperationException("It is require to collect names to delete first");
			}

			FogWorkspaceEditingOperation editOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);

            try
			{
				editOperation.StartEditing();

				// Maps each group name to its deleted IDs; passed to OnNetworkObjectsDeleted after
				// all groups are removed.
				var objectsForConnectivityTraceDeletion = new Dictionary<string, List<string>>();

				if(m_namesToDelete != null)
				{
					foreach(string groupName in m_namesToDelete.GroupNames)
					{
						List<string> objectIdsInGroupForDeletion = new List<string>();
						IFOGGroupObjectNamesList namesInGroupForDeletion = 
							m_namesToDelete.GetAllFromGroup(groupName);

						// Removes the group's objects by name; the IDs recorded next are read from
						// the same list.
						Structure.ObjectGroupFactory.GetGroup(groupName).DeleteObjectsWithoutAssociation(namesInGroupForDeletion);
						objectIdsInGroupForDeletion.AddRange(namesInGroupForDeletion.Select(name => name.ID));

						objectsForConnectivityTraceDeletion.Add(groupName, objectIdsInGroupForDeletion);
					}
				}

                Structure.Network.OnNetworkObjectsDeleted(objectsForConnectivityTraceDeletion);
				editOperation.StopEditing(Resources.DELETE_NETWORK_FEATURES);
                Context.DefaultMapContext.UpdateMapCacheIfRequired();
			}
			catch
			{
				// Any failure, including in OnNetworkObjectsDeleted or the map cache update,
				// aborts the edit operation and rethrows, so the final Refresh runs only on
				// success.
				editOperation.AbortEditing();

				throw;
			}

            Context.DefaultMapContext.Refresh();
		}

		private static bool IsFlowSourceElement(IFogElement element)
		{
			// && binds tighter than ||. Special elements always count as flow sources. Reference
			// elements count unless they are the connection points element.
			return element.ClassType == ObjectClassType.Special || 
				element.ClassType == ObjectClassType.Reference && 
                element.InternalName != StructureConstants.ConnectionPoints.ELEMENT_NAME;
		}
        
		private void Validate()
        {
            if (Structure == null)
            {
                throw new System.InvalidOperationException("Structure is null");
            }
		    if (Context == null)
		    {
		        throw new System.InvalidOperationException("Context is null");
			}
		}
	}
}
