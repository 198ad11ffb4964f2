/*
 * Defines the pipe group. It sets its names and key, links pipes to manholes as end nodes and to
 * pumps, control valves and valves as dependents keyed by PIPE_ID, and sets up the matching
 * geometric links. It creates EpanetPipeObject instances and its own editing manager.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Pipe;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class EpanetPipeObjectGroup : FogObjectGroup
	{
		public EpanetPipeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
		{
			Init(project, groupFactory, this, StructureConstants.Pipes.ELEMENT_NAME,
				Properties.Resources.PIPE_GROUP_NAME, Properties.Resources.PIPE_EDITOR_TITLE,
				StructureConstants.Pipes.PIPE_ID, null);
			// Pipes cannot be created by simple creation.
			CanSimpleCreate = false;
			NeedTabs = false;

			// Pipes are associated with pipes. EpanetPipeObject.GetGeometricallyLinkedObjects uses
			// manholes to find neighbouring pipes.
			m_associatedGroupNames.Add(StructureConstants.Pipes.ELEMENT_NAME);
			// Node association: FROM_MANHOLE_ID and TO_MANHOLE_ID each match a manhole's
			// MANHOLE_ID.
			AddAssociatedGroup(StructureConstants.Manholes.ELEMENT_NAME,
				StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Manholes.MANHOLE_ID,
				StructureConstants.Pipes.TO_MANHOLE_ID, StructureConstants.Manholes.MANHOLE_ID,
				fogGroupAssociationType.fogAssociationNodes);
			// Dependent objects share the pipe's ID as their own ID, which is how EpanetPipeObject
			// finds valves by ID.
			AddAssociatedGroup(StructureConstants.Pumps.ELEMENT_NAME,
				StructureConstants.Pipes.PIPE_ID, StructureConstants.Pumps.PUMP_ID,
				fogGroupAssociationType.fogAssociationDependent);
			AddAssociatedGroup(EpanetStructureConstants.ControlValves.ELEMENT_NAME,
				StructureConstants.Pipes.PIPE_ID, EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID,
				fogGroupAssociationType.fogAssociationDependent);
			AddAssociatedGroup(EpanetStructureConstants.Valves.ELEMENT_NAME,
				StructureConstants.Pipes.PIPE_ID, EpanetStructureConstants.Valves.VALVE_ID,
				fogGroupAssociationType.fogAssociationDependent);

			// Pipes and manholes link at line end points. Pumps and both valve kinds link anywhere
			// on the line.
			LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.fogLinkEndPoints);
			LinkGeometry(StructureConstants.Manholes.ELEMENT_NAME, fogGeometricallyLinkType.fogLinkEndPoints);
			LinkGeometry(StructureConstants.Pumps.ELEMENT_NAME, fogGeometricallyLinkType.fogLinkOnLine);
			LinkGeometry(EpanetStructureConstants.ControlValves.ELEMENT_NAME, fogGeometricallyLinkType.fogLinkOnLine);
			LinkGeometry(EpanetStructureConstants.Valves.ELEMENT_NAME, fogGeometricallyLinkType.fogLinkOnLine);
		}

		protected override IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
		{
			// The objectGroup and project parameters are ignored. The object is bound to this
			// group and m_project instead.
			return new EpanetPipeObject(parentGroup, feature, this, m_project);
		}

		protected override IFogObjectGroupEditing InstantiateGroupEditingManager()
		{
			return new EpanetPipeGroupEditing();
		}
	}
}
