/*
 * Sets up topology groups for the project. Initialize runs the base setup, then builds the default
 * groups: one per runoff area-type key, holding that key's distinct feature classes, and one group
 * of visible polygon map layers that match no structure element. It then calls the rule hook.
 * Validators get demo mode from the license state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FOG.Interfaces;
using FOG.Project.Topology;

using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Topology
{
	public class FogHystemExtranTopology : FOG.Project.Topology.FogTopology
	{
		/// <summary>
		/// Filled by Initialize and never cleared, so a second Initialize call would append the
		/// same groups again.
		/// </summary>
		protected  readonly List<IFogTopologyGroup> m_defaultTopologyGroups = new List<IFogTopologyGroup>();

		public FogHystemExtranTopology(ICalveNia project)
			: base(project)
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			CreateDefaultTopologyGroups();
			CreateDefaultTopologyRules();
		}

		protected virtual void CreateDefaultTopologyGroups()
		{
			AddTopologyGroupsFromStructure();
			AddApplicationUnknownLayersGroup();
		}

		private void AddTopologyGroupsFromStructure()
		{
			IEnumerable<IGrouping<String, IFogRunoffSourceAreaType>> areaTypesGroups = Structure.RunoffAreaTypes;
			// AddRange enumerates this query once, so the groups are created at that point. Area
			// types without an Element are skipped, and an element shared by several area types is
			// listed once.
			IEnumerable<IFogTopologyGroup> resultGroups = areaTypesGroups.Select(areaTypeGroup => new FogTopologyGroup()
			{
				Name = areaTypeGroup.Key,
				Classes = areaTypeGroup.Where(areaType => (areaType.Element != null)).
										Select(areaType => areaType.Element).
										Distinct().
										Select(areaElement => areaElement.ESRIFeatureClass).
										ToArray()
			});
			m_defaultTopologyGroups.AddRange(resultGroups);
		}

		private void AddApplicationUnknownLayersGroup()
		{
			IFogTopologyGroup unknownLayersGroup = new FogTopologyGroup()
			{
				Name = Properties.Resources.GROUP_CUSTOM_POLYGON_LAYERS,
				Classes = CollectCustomPolygonLayers()
			};

			m_defaultTopologyGroups.Add(unknownLayersGroup);
		}

		private IEnumerable<IFeatureClass> CollectCustomPolygonLayers()
		{
			try
			{
					// With no active view there are no custom layers to collect.
					if (Context.ActiveView == null) return Enumerable.Empty<IFeatureClass>();
				// Keeps valid, visible polygon feature layers whose feature-class name is not a
				// structure element's database name, sorted by layer name.
				var customLayers = Context.DefaultMapContext
										  .GetLayers(Common.ArcMapLayerType.FeatureLayer)
										  .OfType<ESRI.ArcGIS.Carto.IFeatureLayer>()
										  .Where(layer => layer.Valid && layer.Visible &&
															((ESRI.ArcGIS.Carto.IFeatureLayer2)layer).ShapeType == ESRI.ArcGIS.Geometry
																			 .esriGeometryType.esriGeometryPolygon
											  )
										  .Where(layer => Structure.GetElementByDatabaseName(Common.GdbUtils.GetFeatureClassName(layer.FeatureClass)) == null)
										  .OrderBy(layer => layer.Name)
										  .Select(layer => layer.FeatureClass);
				return customLayers;
			}
			catch
			{
				// Any exception during the check or the query setup yields an empty set instead of
				// an error.
				return Enumerable.Empty<IFeatureClass>();
			}
		}

		public override IEnumerable<IFogTopologyGroup> GetDefaultTopologyGroups()
		{
			return m_defaultTopologyGroups;
		}

		/// <summary>
		/// Empty hook; subclasses add their default rules here, after the groups exist.
		/// </summary>
		protected virtual void CreateDefaultTopologyRules()
		{
		}

		protected override FOG.Project.Topology.Validators.FogTopologyValidator InstantiateTopologyValidator(ESRI.ArcGIS.Geometry.IEnvelope areaToValidate)
		{
			var topologyValidator = base.InstantiateTopologyValidator(areaToValidate);
			// With no license the validator always runs in demo mode; with a license, demo mode
			// depends on whether it is a demo license for this project type.
			if (Project.ConfigurationManager.Extension.License != null)
			{
				topologyValidator.IsDemoMode = Project.ConfigurationManager.Extension.License.IsDemoLicense(Project.ProjectType);
			}
			else
			{
				topologyValidator.IsDemoMode = true;
			}
			return topologyValidator;
		}
	}
}
