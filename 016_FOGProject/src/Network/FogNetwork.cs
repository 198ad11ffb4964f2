/*
 * Builds ordered network paths of manholes and pipes from the ArcGIS pipe and manhole feature
 * data, and passes editing jobs to helper objects: creating manholes, building pipe networks,
 * splitting, snapping, filling in missing manholes, duplication, statistics and error checking. A
 * path can be rebuilt from explicit ID lists or collected from what the pipe and manhole layers
 * return. In both cases manholes are converted before pipes, because each pipe is checked against
 * the geometries and connection records its end manholes leave in a per-call construction context.
 * The context then checks the counts, can attach associated structures, and the path is assembled
 * either in a caller-given order or by walking the pipe connections outward from one manhole.
 * Derived classes supply the error checks and the statistics constructor. They must also assign
 * ManholeConstructor and PipeNetworkConstructor, which this constructor leaves unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Extension.Network;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Network;
using FOG.Project.Network.Assign;
using FOG.Project.Network.Construction;
using FOG.Project.Network.Duplication;
using FOG.Project.Network.MissingManholes;
using FOG.Project.Network.Statistics;
using FOG.Project.Validation;

namespace FOG.Project.Network
{
	public abstract class FogNetwork : IFogNetwork
	{
		/// <summary>
		/// Initial value of TemporaryGroupLayer; derived classes can replace it through the
		/// protected setter.
		/// </summary>
		private const string DEFAULT_TEMPORARY_GROUP_LAYER_NAME = "Temporary layers";

		protected const string PIPES_WITH_NO_VALUE = "PipesWithNoValue";

		protected const string PIPES_WITH_NO_DIMENSION = "PipesWithNoDimension";

		protected const string PIPES_MISSING_MANHOLES = "PipesMissingManholes";

		protected const string RISING_FLOW = "RisingFlow";

		protected const string MANHOLES_MISSING_PIPES = "ManholesMissingPipes";

		protected const string SUBNETWORKS = "Subnetworks";

		protected const string PIPES_OVERLAPPING = "PipesOverlapping";

		public const string NOT_UNIQUE_LOCAL_ID = "NotUniqueLocalID";

		public const string NOT_UNIQUE_GLOBAL_ID = "NotUniqueGlobalID";

		/// <summary>
		/// Wraps the host application and is used for every message box, dialog owner window, map
		/// refresh and command call in this class.
		/// </summary>
		protected ApplicationContext m_appContext;

		protected IFogNetworkSelection m_networkSelection;

		/// <summary>
		/// Gives access to the project repository, through which CurrentProject is read on each
		/// use.
		/// </summary>
		protected IFogExtension m_extension;

		protected IWorkspace m_temporaryWorkspace;

		/// <summary>
		/// Filled lazily by ErrorCheckingItems; stays null until that getter is first read.
		/// </summary>
		protected IFogOldStyleValidations m_errorCheckingItems;

		public IFogNetworkSelection Selection => m_networkSelection;

		/// <summary>
		/// Read anew on each access, so it follows project switches in the repository; it can be
		/// null, which RestoreExistingNetworkPath and IsSelectionGeneratedByRoutingTool check for.
		/// </summary>
		protected ICalveNia CurrentProject => m_extension.ProjectRepository.CurrentProject;

		/// <summary>
		/// Dereferences CurrentProject, so reading it while no project is open throws a
		/// NullReferenceException.
		/// </summary>
		protected IFogStructure Structure => CurrentProject.Structure;

		public PipeLevelLocationType PipeLevelType
		{
			get;
			protected set;
		}

		public IAdjustLevels LevelAdjuster
		{
			get;
			protected set;
		}

		public ILevelAssignerWithGui LevelAssignerGui
		{
			get;
			protected set;
		}

		public FogManholeConstructor ManholeConstructor
		{
			get;
			protected set;
		}

		protected FogNetworkSlopeCalculator SlopeCalculator
		{
			get;
			set;
		}

		protected FogPipeNetworkConstructor PipeNetworkConstructor
		{
			get;
			set;
		}

		/// <summary>
		/// Creates the list through the abstract InitializeOldStyleErrorChecking on first read and
		/// reuses it after that; if the initializer returns null, the next read calls it again.
		/// XmlIgnore keeps it out of XML serialization.
		/// </summary>
		[XmlIgnore]
		public IFogOldStyleValidations ErrorCheckingItems
		{
			get
			{
				if (m_errorCheckingItems == null)
				{
					m_errorCheckingItems = InitializeOldStyleErrorChecking();
				}
				return m_errorCheckingItems;
			}
		}

		public string TemporaryGroupLayer
		{
			get;
			protected set;
		}

		public string ModelTopLevelFieldName
		{
			get;
			protected set;
		}

		public string ModelTopStatusFieldName
		{
			get;
			protected set;
		}

		public string ModelBottomLevelFieldName
		{
			get;
			protected set;
		}

		public string ModelBottomStatusFieldName
		{
			get;
			protected set;
		}

		public string ModelRoughnessFieldName
		{
			get;
			protected set;
		}

		public string ModelPipeStructureTypeFieldName
		{
			get;
			protected set;
		}

		/// <summary>
		/// Supplies the validation list that ErrorCheckingItems caches and PerformErrorChecking
		/// runs.
		/// </summary>
		protected abstract IFogOldStyleValidations InitializeOldStyleErrorChecking();

		/// <summary>
		/// Called anew on each ShowNetworkStatistics, so each report starts from a fresh
		/// constructor.
		/// </summary>
		protected abstract FogNetworkStatisticsConstructor CreateStatisticsConstructor();

		/// <summary>
		/// Field names default to the manhole level and status constants, while roughness and pipe
		/// structure type start empty; derived classes can change them through the protected
		/// setters. LevelAdjuster, ManholeConstructor and PipeNetworkConstructor are not set here.
		/// </summary>
		protected FogNetwork(IFogExtension extension)
		{
			ModelTopLevelFieldName = StructureConstants.Manholes.TOP_LEVEL;
			ModelTopStatusFieldName = StructureConstants.Manholes.TOP_STATUS;
			ModelBottomLevelFieldName = StructureConstants.Manholes.BOTTOM_LEVEL;
			ModelBottomStatusFieldName = StructureConstants.Manholes.BOTTOM_STATUS;
			ModelRoughnessFieldName = string.Empty;
			ModelPipeStructureTypeFieldName = string.Empty;
			m_extension = extension;
			m_appContext = new ApplicationContext(m_extension.Application);
			TemporaryGroupLayer = DEFAULT_TEMPORARY_GROUP_LAYER_NAME;
			PipeLevelType = PipeLevelLocationType.none;
			LevelAssignerGui = new FogLevelAssignerWithGui(extension);
			SlopeCalculator = new FogNetworkSlopeCalculator();
		}

		/// <summary>
		/// Rebuilds a stored path in the order given by the two ID lists, where pipeIds[i] is
		/// expected to join manholeIds[i] to manholeIds[i + 1]. With no project or no object group
		/// factory it returns an empty path instead of throwing.
		/// </summary>
		public IFogNetworkPath RestoreExistingNetworkPath(IFogNetworkPathConverter pathConverter, IList<string> manholeIds, IList<string> pipeIds, bool collectStructures)
		{
			IFogNetworkPath result = new FogNetworkPath();
			if (CurrentProject == null || Structure.ObjectGroupFactory == null)
			{
				return result;
			}
			// The context reads the pipe and manhole elements from CurrentProject, so it is made
			// once that is known to be there.
			NetworkPathConstructionContext pathConstructionContext = new NetworkPathConstructionContext(pathConverter, CurrentProject);
			// Manholes must be converted first: each pipe conversion looks up both end manhole
			// geometries and throws if either is absent.
			ConvertPathManholes(pathConstructionContext, manholeIds);
			ConvertPathPipes(pathConstructionContext, pipeIds);
			// Both converted sets empty gives the "not enough" message; exactly one empty gives
			// the "not connected" message, because the second check only runs after the first has
			// passed.
			if (pathConstructionContext.NotEnoughElementsForPathConstruction())
			{
				throw new ArgumentException(Resources.NOT_ENOUGH_ELEMENTS_IN_SELECTION);
			}
			if (pathConstructionContext.NotConnectedElementsDiscoveredDuringPathConstruction())
			{
				throw new ArgumentException(Resources.NOT_CONNECTED_ELEMENTS_IN_SELECTION);
			}
			if (collectStructures)
			{
				CollectAssociatedStructures(pathConstructionContext);
			}
			// Uses the caller's lists rather than a graph walk, so an ID that matched no feature
			// surfaces here as a KeyNotFoundException from GetConvertedNode.
			AddPipesAndManholesToNetworkPath(pathConstructionContext, manholeIds, pipeIds, result);
			return result;
		}

		/// <summary>
		/// Collects the path from the features FOGCursor returns for the pipe and manhole layers.
		/// It uses the routing tool's stored order when that still matches exactly, and otherwise
		/// walks the pipe connections. It then checks that the walk used every collected element.
		/// </summary>
		public IFogNetworkPath CollectSelectionToNetworkPath(IFogNetworkPathConverter pathConverter, bool collectStructures)
		{
			SelectionBasedNetworkPathConstructionContext pathConstructionContext = new SelectionBasedNetworkPathConstructionContext(pathConverter, CurrentProject);
			// The context swaps a null converter for a default one, so the local is refreshed to
			// make the later prototype copy use that same converter.
			pathConverter = pathConstructionContext.PathConverter;
			if (!pathConstructionContext.ArePipeAndManholeLayersAvailable())
			{
				throw new ArgumentException(Resources.BOTH_MANHOLE_AND_PIPE_LAYERS_REQUIRED);
			}
			IFogNetworkPath result = new FogNetworkPath();
			// Manholes go first so that each one already has its geometry and an empty connection
			// record when the pipes register against their end manholes.
			ConvertSelectedPathManholes(pathConstructionContext);
			ConvertSelectedPathPipes(pathConstructionContext);
			if (pathConstructionContext.NotEnoughElementsForPathConstruction())
			{
				throw new ArgumentException(Resources.NOT_ENOUGH_ELEMENTS_IN_SELECTION);
			}
			if (pathConstructionContext.NotConnectedElementsDiscoveredDuringPathConstruction())
			{
				throw new ArgumentException(Resources.NOT_CONNECTED_ELEMENTS_IN_SELECTION);
			}
			if (collectStructures)
			{
				CollectAssociatedStructures(pathConstructionContext);
			}
			// The stored routing order is used only when its OIDs match the converted elements one
			// for one; IsSelectionGeneratedByRoutingTool clears the stored selection otherwise.
			if (CurrentProject != null && Structure.ObjectGroupFactory != null && IsSelectionGeneratedByRoutingTool(pathConstructionContext))
			{
				IFogRoutingSelectionOids routingSelection = CurrentProject.Structure.ObjectGroupFactory.RoutingSelection;
				int[] selectedManholeOids = routingSelection.SelectedManholeOids;
				int[] selectedPipeOids = routingSelection.SelectedPipeOids;
				// A linear path of n pipes has n + 1 manholes, for example 3 manholes and 2 pipes;
				// any other ratio is rejected.
				if (selectedManholeOids.Length != selectedPipeOids.Length + 1)
				{
					throw new Exception("Routing selection tool has left erroneous selection");
				}
				AddPipesAndManholesToNetworkPath(pathConstructionContext, selectedManholeOids, selectedPipeOids, result);
			}
			else
			{
				// Any start manhole works, because the walk extends from it in both directions.
				// The earlier checks guarantee at least one converted manhole, so the empty-string
				// fallback is not reached here.
				string anyCovertedNodeId = pathConstructionContext.GetAnyCovertedNodeId();
				NetworkPathPrototype networkPathPrototype = ConstructNetworkPathFromAbstractMapSelection(pathConstructionContext, anyCovertedNodeId);
				AddPipesAndManholesToNetworkPath(pathConverter, result, networkPathPrototype);
			}
			// Every selected manhole and pipe must end up in the single walked path. Leftovers,
			// such as a branch or a second piece, mean the selection is not one continuous line.
			// A ring ends on the manhole it starts from, so the path holds that manhole twice.
			bool closesRing = result.Manholes.Count > 1 && result.Manholes[0].ID == result.Manholes[result.Manholes.Count - 1].ID;
			// Ring example: the walk yields manholes C, A, B, C and three pipes, giving 4 − 1 = 3
			// against 3 converted manholes, so the path passes. If a fourth manhole D hangs off B
			// as a branch, the walk never visits it and 3 ≠ 4 throws.
			if (result.Manholes.Count - (closesRing ? 1 : 0) != pathConstructionContext.ConvertedNodesByOid.Count || result.Pipes.Count != pathConstructionContext.ConvertedPipesByOid.Count)
			{
				throw new ArgumentException(Resources.PATH_IS_NOT_CONTINOUS);
			}
			return result;
		}

		/// <summary>
		/// The first time an ID occurs, the path gets the converted object itself; later
		/// occurrences, such as a ring's closing manhole, get a copy from the converter, so no
		/// entry object appears twice. Pipe i is turned to start at manholeIds[i]. For example,
		/// with manholes M1, M2, M3 and pipe P2 stored as M3→M2, P2 is inverted to run M2→M3.
		/// manholeIds needs at least as many entries as pipeIds, or the index throws.
		/// </summary>
		private static void AddPipesAndManholesToNetworkPath(NetworkPathConstructionContext pathConstructionContext, IList<string> manholeIds, IList<string> pipeIds, IFogNetworkPath networkPath)
		{
			IFogNetworkPathConverter pathConverter = pathConstructionContext.PathConverter;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (string manholeId in manholeIds)
			{
				IFogNetworkPathManhole convertedNode = pathConstructionContext.GetConvertedNode(manholeId);
				if (dictionary.ContainsKey(manholeId))
				{
					networkPath.Manholes.Add(pathConverter.CreateManholeEntryCopy(convertedNode));
				}
				else
				{
					networkPath.Manholes.Add(convertedNode);
					dictionary[manholeId] = manholeId;
				}
			}
			dictionary.Clear();
			IFogNetworkPathPipe pipe;
			string pipeId;
			for (int i = 0; i < pipeIds.Count; i++)
			{
				pipeId = pipeIds[i];
				pipe = pathConstructionContext.GetConvertedPipe(pipeId);
				if (dictionary.ContainsKey(pipeId))
				{
					pipe = pathConverter.CreatePipeEntryCopy(pipe);
				}
				else
				{
					dictionary[pipeId] = pipeId;
				}
				if (pipe.FromManholeID != manholeIds[i])
				{
					// Inverts the converted object itself on a first occurrence, so the entry held
					// by the context is changed as well.
					pipe.InvertOrientation();
				}
				networkPath.Pipes.Add(pipe);
			}
		}

		/// <summary>
		/// Same assembly as the ID-list overload, keyed by OID and following the routing tool's
		/// stored order. OIDs missing from the converted dictionaries are skipped, though
		/// CanReconstructOldSelection has already required all of them to be present.
		/// </summary>
		private static void AddPipesAndManholesToNetworkPath(SelectionBasedNetworkPathConstructionContext pathConstructionContext, IEnumerable<int> selectedManholeOids, int[] selectedPipeOids, IFogNetworkPath networkPath)
		{
			IFogNetworkPathConverter pathConverter = pathConstructionContext.PathConverter;
			IDictionary<int, IFogNetworkPathManhole> convertedNodesByOid = pathConstructionContext.ConvertedNodesByOid;
			IDictionary<int, IFogNetworkPathPipe> convertedPipesByOid = pathConstructionContext.ConvertedPipesByOid;
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			foreach (int selectedManholeOid in selectedManholeOids)
			{
				IFogNetworkPathManhole fogNetworkPathManhole;
				if (convertedNodesByOid.TryGetValue(selectedManholeOid, out fogNetworkPathManhole))
				{
					IFogNetworkPathManhole fogNetworkPathManhole2 = fogNetworkPathManhole;
					if (dictionary.ContainsKey(fogNetworkPathManhole.OID))
					{
						fogNetworkPathManhole2 = pathConverter.CreateManholeEntryCopy(fogNetworkPathManhole);
					}
					else
					{
						dictionary[fogNetworkPathManhole.OID] = fogNetworkPathManhole.OID;
					}
					networkPath.Manholes.Add(fogNetworkPathManhole2);
				}
			}
			dictionary.Clear();
			IFogNetworkPathPipe fogNetworkPathPipe2;
			IFogNetworkPathPipe pipe;
			for (int i = 0; i < selectedPipeOids.Length; i++)
			{
				int key = selectedPipeOids[i];
				if (convertedPipesByOid.TryGetValue(key, out fogNetworkPathPipe2))
				{
					pipe = fogNetworkPathPipe2;
					if (dictionary.ContainsKey(fogNetworkPathPipe2.OID))
					{
						pipe = pathConverter.CreatePipeEntryCopy(fogNetworkPathPipe2);
					}
					else
					{
						dictionary[fogNetworkPathPipe2.OID] = fogNetworkPathPipe2.OID;
					}
					// Pipe i is compared with the manhole at index i of the path being built, so
					// the manholes must all be added before the pipes.
					if (networkPath.Manholes[i].ID != pipe.FromManholeID)
					{
						pipe.InvertOrientation();
					}
					networkPath.Pipes.Add(pipe);
				}
			}
		}

		/// <summary>
		/// Converts every pipe feature the cursor yields from the pipe layer (no query filter),
		/// indexes it by OID and records it on both end manholes' connection records. A repeated
		/// OID makes the dictionary Add throw.
		/// </summary>
		private static void ConvertSelectedPathPipes(SelectionBasedNetworkPathConstructionContext pathConstructionContext)
		{
			IDictionary<string, FogNetworkManholeConnection> nodeConnections = pathConstructionContext.NodeConnections;
			IFeatureLayer eSRIFeatureLayer = pathConstructionContext.PipeElement.ESRIFeatureLayer;
			using (FOGCursor fOGCursor = FOGCursor.MakeSearchCursor(eSRIFeatureLayer, null, recycling: true, CursorOptions.Updating))
			{
				foreach (IFeature feature in fOGCursor.Features)
				{
					IFogNetworkPathPipe fogNetworkPathPipe = ConvertPathPipeFeatureAndAddItToStorages(pathConstructionContext, feature);
					pathConstructionContext.ConvertedPipesByOid.Add(fogNetworkPathPipe.OID, fogNetworkPathPipe);
					RegisterConnectionsBetweenPipeAndFromToManholes(fogNetworkPathPipe, nodeConnections);
				}
			}
		}

		/// <summary>
		/// Looks up the pipes by an IN list on the element's ID field. IDs that match no feature
		/// are simply absent, and later lookups of them fail.
		/// </summary>
		private static void ConvertPathPipes(NetworkPathConstructionContext pathConstructionContext, IEnumerable<string> pipeIds)
		{
			IFogElement pipeElement = pathConstructionContext.PipeElement;
			string whereClause = FOGCursor.CreateCommaSeparatedList(pipeIds, true);
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, $"{((IDbSetFields<IFogField>)pipeElement.Fields).IDField.ESRIName} IN ({whereClause})");
			using (FOGCursor fOGCursor = FOGCursor.MakeSearchCursor(pipeElement.ESRIFeatureClass, queryFilter, recycling: true))
			{
				foreach (IFeature feature in fOGCursor.Features)
				{
					ConvertPathPipeFeatureAndAddItToStorages(pathConstructionContext, feature);
				}
			}
		}

		/// <summary>
		/// Converts one pipe and registers it everywhere later steps need it: the structure name
		/// list, the digitizing direction flag and the ID dictionary. A null from the converter, a
		/// missing end manhole geometry or a repeated pipe ID all throw.
		/// </summary>
		private static IFogNetworkPathPipe ConvertPathPipeFeatureAndAddItToStorages(NetworkPathConstructionContext pathConstructionContext, IFeature pipeFeature)
		{
			IFogNetworkPathConverter pathConverter = pathConstructionContext.PathConverter;
			IFogNetworkPathPipe fogNetworkPathPipe = pathConverter.CreatePipeEntry(pipeFeature);
			if (fogNetworkPathPipe == null)
			{
				throw new Exception("Failed to convert the pipe for feature with OID=" + pipeFeature.OID);
			}
			if (!pathConstructionContext.NodeGeometries.ContainsKey(fogNetworkPathPipe.FromManholeID) || !pathConstructionContext.NodeGeometries.ContainsKey(fogNetworkPathPipe.ToManholeID))
			{
				throw new FogValidationException(Resources.SELECTION_DOES_NOT_CONTAIN_ALL_MANHOLES_BELONGING_TO_SELECTED_PIPES);
			}
			pathConstructionContext.AddPipeObjectNameForStructureCheck(fogNetworkPathPipe.ID, pipeFeature.OID);
			fogNetworkPathPipe.IsPipeDigitizedAgainstLogicalDirection = IsPipeDigitizedAgainstLogicalDirection(pipeFeature, fogNetworkPathPipe, pathConstructionContext.NodeGeometries);
			pathConstructionContext.AddConvertedPipe(fogNetworkPathPipe);
			return fogNetworkPathPipe;
		}

		/// <summary>
		/// Both end manholes must have connection records; a pipe whose end lacks one throws
		/// NotConnectedPathException. GetNextNode later consumes these records to walk the path.
		/// </summary>
		private static void RegisterConnectionsBetweenPipeAndFromToManholes(IFogNetworkPathPipe convertedPipe, IDictionary<string, FogNetworkManholeConnection> nodeConnections)
		{
			if (!nodeConnections.TryGetValue(convertedPipe.FromManholeID, out FogNetworkManholeConnection value))
			{
				throw new NotConnectedPathException();
			}
			value.ConnectedToPipe(convertedPipe.ID);
			if (!nodeConnections.TryGetValue(convertedPipe.ToManholeID, out value))
			{
				throw new NotConnectedPathException();
			}
			value.ConnectedToPipe(convertedPipe.ID);
		}

		/// <summary>
		/// Returns true when the drawn polyline does not run from the From manhole point to the To
		/// manhole point. ShapeCopy is used because the cursors recycle their feature objects
		/// between rows.
		/// </summary>
		private static bool IsPipeDigitizedAgainstLogicalDirection(IFeature pipeFeature, IFogNetworkPathPipe convertedPipe, IDictionary<string, IPoint> nodeGeometries)
		{
			IPolyline geometry = (IPolyline)pipeFeature.ShapeCopy;
			bool isDirectionFromTo = GeometryUtils.IsPolylineDirectionFromTo(geometry, nodeGeometries[convertedPipe.FromManholeID], nodeGeometries[convertedPipe.ToManholeID]);
			return !isDirectionFromTo;
		}

		/// <summary>
		/// Mirrors ConvertPathPipes for manholes: one IN query on the manhole ID field, with each
		/// hit converted and stored.
		/// </summary>
		private static void ConvertPathManholes(NetworkPathConstructionContext pathConstructionContext, IEnumerable<string> manholeIds)
		{
			IFogElement manholeElement = pathConstructionContext.ManholeElement;
			string whereClause = FOGCursor.CreateCommaSeparatedList(manholeIds, true);
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, $"{((IDbSetFields<IFogField>)manholeElement.Fields).IDField.ESRIName} IN ({whereClause})");
			using (FOGCursor fOGCursor = FOGCursor.MakeSearchCursor(manholeElement.ESRIFeatureClass, queryFilter, recycling: true))
			{
				foreach (IFeature feature in fOGCursor.Features)
				{
					ConvertPathManholeFeatureAndAddItToStorages(pathConstructionContext, feature);
				}
			}
		}

		/// <summary>
		/// Besides the common conversion, each manhole is indexed by OID and given an empty
		/// connection record that the pipe registrations fill. A repeated OID or ID throws on Add.
		/// </summary>
		private static void ConvertSelectedPathManholes(SelectionBasedNetworkPathConstructionContext pathConstructionContext)
		{
			IFeatureLayer eSRIFeatureLayer = pathConstructionContext.ManholeElement.ESRIFeatureLayer;
			using (FOGCursor fOGCursor = FOGCursor.MakeSearchCursor(eSRIFeatureLayer, null, recycling: true, CursorOptions.Updating))
			{
				foreach (IFeature feature in fOGCursor.Features)
				{
					IFogNetworkPathManhole fogNetworkPathManhole = ConvertPathManholeFeatureAndAddItToStorages(pathConstructionContext, feature);
					pathConstructionContext.ConvertedNodesByOid.Add(fogNetworkPathManhole.OID, fogNetworkPathManhole);
					pathConstructionContext.NodeConnections.Add(fogNetworkPathManhole.ID, new FogNetworkManholeConnection(fogNetworkPathManhole.ID));
				}
			}
		}

		/// <summary>
		/// The shape is cast to IPoint, so a manhole feature class with another geometry type
		/// throws InvalidCastException. The stored point is what later pipe checks and direction
		/// tests read.
		/// </summary>
		private static IFogNetworkPathManhole ConvertPathManholeFeatureAndAddItToStorages(NetworkPathConstructionContext pathConstructionContext, IFeature nodeFeature)
		{
			IFogNetworkPathConverter pathConverter = pathConstructionContext.PathConverter;
			IFogNetworkPathManhole fogNetworkPathManhole = pathConverter.CreateManholeEntry(nodeFeature);
			if (fogNetworkPathManhole == null)
			{
				throw new Exception("Failed to convert the node for feature with OID=" + nodeFeature.OID);
			}
			pathConstructionContext.NodeGeometries[fogNetworkPathManhole.ID] = (IPoint)nodeFeature.ShapeCopy;
			pathConstructionContext.AddConvertedNode(fogNetworkPathManhole);
			pathConstructionContext.AddManholeObjectNameForStructureCheck(fogNetworkPathManhole.ID, nodeFeature.OID);
			return fogNetworkPathManhole;
		}

		/// <summary>
		/// Attaches structures first to converted manholes and then to converted pipes, using the
		/// names gathered during conversion. Names that do not match a converted entry are ignored.
		/// The casts require each entry's Structures to be a List, or they throw
		/// InvalidCastException.
		/// </summary>
		private static void CollectAssociatedStructures(NetworkPathConstructionContext pathConstructionContext)
		{
			IFogNetworkPathConverter pathConverter = pathConstructionContext.PathConverter;
			IFogElement pipeElement = pathConstructionContext.PipeElement;
			IFogElement manholeElement = pathConstructionContext.ManholeElement;
			Dictionary<IFOGObjectName, IList<IFogNetworkPathStructure>> structuresByManhole = CollectDependentStructures(manholeElement, pathConstructionContext.ManholeObjectNames, pathConverter);
			foreach (KeyValuePair<IFOGObjectName, IList<IFogNetworkPathStructure>> manholeEntry in structuresByManhole)
			{
				IFOGObjectName manholeName = manholeEntry.Key;
				IList<IFogNetworkPathStructure> manholeStructures = manholeEntry.Value;
				if (pathConstructionContext.TryGetConvertedNode(manholeName.ID, out IFogNetworkPathManhole node))
				{
					((List<IFogNetworkPathStructure>)node.Structures).AddRange(manholeStructures);
				}
			}
			Dictionary<IFOGObjectName, IList<IFogNetworkPathStructure>> structuresByPipe = CollectDependentStructures(pipeElement, pathConstructionContext.PipeObjectNames, pathConverter);
			foreach (KeyValuePair<IFOGObjectName, IList<IFogNetworkPathStructure>> pipeEntry in structuresByPipe)
			{
				IFOGObjectName pipeName = pipeEntry.Key;
				IList<IFogNetworkPathStructure> pipeStructures = pipeEntry.Value;
				if (pathConstructionContext.TryGetConvertedPipe(pipeName.ID, out IFogNetworkPathPipe pipe))
				{
					((List<IFogNetworkPathStructure>)pipe.Structures).AddRange(pipeStructures);
				}
			}
		}

		/// <summary>
		/// Grows the path from one start manhole in two directions. One end appends manholes and
		/// pipes at the back and the other inserts them at the front. Each step spends one unused
		/// pipe from that end's connection record. The loop stops when both ends reach a dead end
		/// (null), or when the back end lands on the manhole currently at the front, which closes a
		/// ring. That meeting manhole is then the first and last entry.
		/// </summary>
		private static NetworkPathPrototype ConstructNetworkPathFromAbstractMapSelection(SelectionBasedNetworkPathConstructionContext pathConstructionContext, string startID)
		{
			IDictionary<string, FogNetworkManholeConnection> nodeConnections = pathConstructionContext.NodeConnections;
			NetworkPathPrototype networkPathPrototype = new NetworkPathPrototype();
			IFogNetworkPathManhole fogNetworkPathManhole = pathConstructionContext.GetConvertedNode(startID);
			IFogNetworkPathManhole fogNetworkPathManhole2 = fogNetworkPathManhole;
			networkPathPrototype.Manholes.Add(fogNetworkPathManhole2);
			while (fogNetworkPathManhole != null || fogNetworkPathManhole2 != null)
			{
				// At the start both ends are the same manhole, so the count guard keeps the loop
				// from stopping before any step.
				if (fogNetworkPathManhole2 != null && fogNetworkPathManhole != null && fogNetworkPathManhole2.ID == fogNetworkPathManhole.ID && networkPathPrototype.Manholes.Count > 1)
				{
					break;
				}
				// The back end moves first, and the meeting check follows at once so that the
				// front end does not walk back over a just-closed ring.
				fogNetworkPathManhole2 = GetNextNode(fogNetworkPathManhole2, pathConstructionContext, nodeConnections, networkPathPrototype.Manholes, networkPathPrototype.Pipes, toStart: false);
				if (fogNetworkPathManhole2 != null && fogNetworkPathManhole != null && fogNetworkPathManhole2.ID == fogNetworkPathManhole.ID)
				{
					break;
				}
				fogNetworkPathManhole = GetNextNode(fogNetworkPathManhole, pathConstructionContext, nodeConnections, networkPathPrototype.Manholes, networkPathPrototype.Pipes, toStart: true);
			}
			return networkPathPrototype;
		}

		/// <summary>
		/// Copies the walked prototype into the result, repeating the first-occurrence versus copy
		/// rule by ID. Orientation is not touched, since GetNextNode has already turned each pipe.
		/// </summary>
		private static void AddPipesAndManholesToNetworkPath(IFogNetworkPathConverter pathConverter, IFogNetworkPath networkPath, NetworkPathPrototype networkPathPrototype)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			foreach (IFogNetworkPathManhole manhole in networkPathPrototype.Manholes)
			{
				if (dictionary.ContainsKey(manhole.ID))
				{
					networkPath.Manholes.Add(pathConverter.CreateManholeEntryCopy(manhole));
					continue;
				}
				networkPath.Manholes.Add(manhole);
				dictionary[manhole.ID] = manhole.ID;
			}
			dictionary.Clear();
			foreach (IFogNetworkPathPipe pipe in networkPathPrototype.Pipes)
			{
				if (dictionary.ContainsKey(pipe.ID))
				{
					networkPath.Pipes.Add(pathConverter.CreatePipeEntryCopy(pipe));
					continue;
				}
				networkPath.Pipes.Add(pipe);
				dictionary[pipe.ID] = pipe.ID;
			}
		}

		/// <summary>
		/// For each group associated with the element, only groups that are not the pipe or manhole
		/// element itself, have a multiple association and are of Continuity class type are used.
		/// Each kept group's structures are read in one query and then handed out per input name by
		/// OID. Input names with no structures in a group still get an empty list.
		/// </summary>
		private static Dictionary<IFOGObjectName, IList<IFogNetworkPathStructure>> CollectDependentStructures(IFogElement elementStructuresAssociatedTo, IFOGGroupObjectNamesList namesStructuresAreAssociatedTo, IFogNetworkPathConverter pathConverter)
		{
			if (elementStructuresAssociatedTo == null)
			{
				throw new ArgumentNullException("elementStructuresAssociatedTo");
			}
			Dictionary<IFOGObjectName, IList<IFogNetworkPathStructure>> dictionary = new Dictionary<IFOGObjectName, IList<IFogNetworkPathStructure>>();
			foreach (IAssociatedGroupDescription value in elementStructuresAssociatedTo.FogObjectGroup.AssociatedGroupDescriptions.Values)
			{
				IFogElement fogElement = elementStructuresAssociatedTo.Structure[value.GroupName];
				// The negated inequalities mean the group name equals the pipe or manhole element
				// name; those groups are skipped.
				if (!(value.GroupName != StructureConstants.Pipes.ELEMENT_NAME) || !(value.GroupName != StructureConstants.Manholes.ELEMENT_NAME) || value.AssociatedType != fogGroupAssociationType.multiple || fogElement.ClassType != ObjectClassType.Continuity)
				{
					continue;
				}
				IDictionary<IFOGObjectName, IFOGGroupObjectNamesList> associatedNamesByInput = elementStructuresAssociatedTo.FogObjectGroup.GetAssociatedNamesByInput(namesStructuresAreAssociatedTo, value.GroupName, out IFOGGroupObjectNamesList result);
				// When the group has no associated names, the query is skipped entirely.
				if (result.Count <= 0)
				{
					continue;
				}
				Dictionary<int, IFogNetworkPathStructure> structuresByOid = ConvertStructuresByNames(result, fogElement, pathConverter);
				foreach (KeyValuePair<IFOGObjectName, IFOGGroupObjectNamesList> item in associatedNamesByInput)
				{
					if (!dictionary.TryGetValue(item.Key, out IList<IFogNetworkPathStructure> structures))
					{
						dictionary[item.Key] = structures = new List<IFogNetworkPathStructure>();
					}
					foreach (IFOGObjectName structureName in item.Value)
					{
						if (structuresByOid.TryGetValue(structureName.OID, out IFogNetworkPathStructure structure))
						{
							structures.Add(structure);
						}
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// One query for all names in the list, with results keyed by OID; a repeated OID keeps the
		/// last conversion.
		/// </summary>
		private static Dictionary<int, IFogNetworkPathStructure> ConvertStructuresByNames(IFOGGroupObjectNamesList unsortedStructures, IFogElement structureElement, IFogNetworkPathConverter pathConverter)
		{
			Dictionary<int, IFogNetworkPathStructure> dictionary = new Dictionary<int, IFogNetworkPathStructure>();
			string whereClause = unsortedStructures.MakeWhereClauseForObjectNames();
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, whereClause);
			using (FOGCursor fOGCursor = FOGCursor.MakeSearchCursor(structureElement.ESRIFeatureClass, queryFilter, recycling: true))
			{
				foreach (IFeature feature in fOGCursor.Features)
				{
					dictionary[feature.OID] = pathConverter.CreateStructureEntry(feature, structureElement);
				}
				return dictionary;
			}
		}

		/// <summary>
		/// Errors from duplication are shown to the user as a message rather than thrown to the
		/// caller.
		/// </summary>
		public void DuplicateManholes(IFogNetworkPath pathSelection)
		{
			try
			{
				FogManholeDuplicator fogManholeDuplicator = new FogManholeDuplicator();
				fogManholeDuplicator.Structure = Structure;
				FogManholeDuplicator fogManholeDuplicator2 = fogManholeDuplicator;
				fogManholeDuplicator2.DuplicateManholes(pathSelection);
			}
			catch (Exception ex)
			{
				m_appContext.ShowErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// Relies on a derived class having assigned ManholeConstructor.
		/// </summary>
		public int CreateSeparateManhole(INewManholeSource manholeSource)
		{
			return ManholeConstructor.CreateSeparateManhole(manholeSource);
		}

		/// <summary>
		/// Wraps the point in a new manhole source and hands it to the constructor's unchecked
		/// creation path.
		/// </summary>
		public int CreateManholeUnsafe(IPoint point)
		{
			FogNewManholeSource fogNewManholeSource = new FogNewManholeSource();
			fogNewManholeSource.ManholeToCreate = new NewManholeToCreate(point);
			FogNewManholeSource manholeSource = fogNewManholeSource;
			return ManholeConstructor.CreateManholeUnsafe(manholeSource);
		}

		/// <summary>
		/// The map's current spatial reference is passed in before each build, so the constructor
		/// works in whatever reference the focus map has at that moment.
		/// </summary>
		public bool CreatePipeNetwork(INewNetworkPathSource pathSource)
		{
			PipeNetworkConstructor.MapSpatialReference = m_appContext.FocusMap.SpatialReference;
			return PipeNetworkConstructor.CreatePipeNetwork(pathSource);
		}

		public void CreatePipeNetworkForTest(INewNetworkPathSource networkPathSource, Action<INewNetworkPathParameters> modifyParameters)
		{
			PipeNetworkConstructor.MapSpatialReference = m_appContext.FocusMap.SpatialReference;
			PipeNetworkConstructor.CreatePipeNetworkForTest(networkPathSource, modifyParameters);
		}

		/// <summary>
		/// Test overload that packs the raw manholes and polylines into a path source before
		/// delegating.
		/// </summary>
		public void CreatePipeNetworkForTest(IList<IManholeToCreate> manholes, IList<IPolyline> pipes, Action<INewNetworkPathParameters> modifyParameters)
		{
			PipeNetworkConstructor.MapSpatialReference = m_appContext.FocusMap.SpatialReference;
			FogNewNetworkPathSource fogNewNetworkPathSource = new FogNewNetworkPathSource();
			fogNewNetworkPathSource.Manholes = manholes;
			fogNewNetworkPathSource.PipeGeometries = pipes;
			FogNewNetworkPathSource networkPathSource = fogNewNetworkPathSource;
			PipeNetworkConstructor.CreatePipeNetworkForTest(networkPathSource, modifyParameters);
		}

		public void SplitPipeByManhole(int splitPipeOid, int splittingManholeOid)
		{
			FogPipeByManholeSplitter fogPipeByManholeSplitter = CreatePipeByManholeSplitter();
			fogPipeByManholeSplitter.Perform(splitPipeOid, splittingManholeOid);
		}

		/// <summary>
		/// Virtual so that derived classes can supply another splitter; the default one is bound to
		/// the current project.
		/// </summary>
		protected virtual FogPipeByManholeSplitter CreatePipeByManholeSplitter()
		{
			return new FogPipeByManholeSplitter(CurrentProject);
		}

		public double CalculateSlopeInFormattedUnits(double fromLevel, double toLevel, double length)
		{
			return SlopeCalculator.CalculateSlopeInFormattedUnits(fromLevel, toLevel, length);
		}

		/// <summary>
		/// Reading ErrorCheckingItems here triggers the lazy initialization on the first run.
		/// </summary>
		public virtual void PerformErrorChecking()
		{
			FogOldStyleLayerValidator fogOldStyleLayerValidator = new FogOldStyleLayerValidator();
			fogOldStyleLayerValidator.Structure = Structure;
			fogOldStyleLayerValidator.Context = m_appContext;
			FogOldStyleLayerValidator fogOldStyleLayerValidator2 = fogOldStyleLayerValidator;
			fogOldStyleLayerValidator2.PerformErrorChecking(ErrorCheckingItems);
		}

		/// <summary>
		/// Default accepts every deletion; derived classes can override to refuse one.
		/// </summary>
		public virtual bool DeleteInfoTemporaryLayer(string name, IGeoFeatureLayer featureLayer)
		{
			return true;
		}

		/// <summary>
		/// Empty hook for derived classes.
		/// </summary>
		public virtual void OnNetworkObjectsDeleted(IDictionary<string, List<string>> list)
		{
		}

		/// <summary>
		/// Empty hook for derived classes.
		/// </summary>
		public virtual void OnNetworkObjectsMoved(IDictionary<string, List<string>> list)
		{
		}

		/// <summary>
		/// Only Cancel on the options dialog aborts. Application.DoEvents processes pending window
		/// messages before the collection runs. An empty report shows nothing. The report window is
		/// modeless and closes when the current project changes. Its handler is removed when the
		/// window closes, so the repository keeps no reference to it.
		/// </summary>
		public virtual void ShowNetworkStatistics()
		{
			FogNetworkStatisticsConstructor fogNetworkStatisticsConstructor = CreateStatisticsConstructor();
			fogNetworkStatisticsConstructor.Initialize();
			if (fogNetworkStatisticsConstructor.ShowOptionsDialog() != DialogResult.Cancel)
			{
				Application.DoEvents();
				IDictionary<string, IDictionary<string, object>> report = fogNetworkStatisticsConstructor.CollectStatistics();
				if (report.Count != 0)
				{
					FOGNetworkStatisticsReportDialog fOGNetworkStatisticsReportDialog = new FOGNetworkStatisticsReportDialog(report);
					ICalveNiaRepository_CurrentProjectChangedEventHandler value = fOGNetworkStatisticsReportDialog.Close;
					m_extension.ProjectRepository.OnCurrentProjectChanged += value;
					fOGNetworkStatisticsReportDialog.FormClosed += delegate
					{
						m_appContext.ActivateApplicationWindow();
						m_extension.ProjectRepository.OnCurrentProjectChanged -= value;
					};
					fOGNetworkStatisticsReportDialog.Show(m_appContext.ApplicationWnd);
				}
			}
		}

		/// <summary>
		/// When the stored routing OIDs no longer match, they are cleared so that a later call
		/// cannot reuse the old order.
		/// </summary>
		private bool IsSelectionGeneratedByRoutingTool(SelectionBasedNetworkPathConstructionContext pathConstructionContext)
		{
			if (CurrentProject == null || Structure.ObjectGroupFactory == null)
			{
				return false;
			}
			IDictionary<int, IFogNetworkPathManhole> convertedNodesByOid = pathConstructionContext.ConvertedNodesByOid;
			IDictionary<int, IFogNetworkPathPipe> convertedPipesByOid = pathConstructionContext.ConvertedPipesByOid;
			IFogRoutingSelectionOids routingSelection = CurrentProject.Structure.ObjectGroupFactory.RoutingSelection;
			bool canReconstruct = CanReconstructOldSelection(routingSelection, convertedNodesByOid, convertedPipesByOid);
			if (!canReconstruct)
			{
				routingSelection.Clear();
			}
			return canReconstruct;
		}

		/// <summary>
		/// Requires exact agreement: the same counts, every stored OID converted, and the stored
		/// first manhole present. For example, if the routing tool stored 3 manholes and 2 pipes
		/// and one pipe has since been dropped, the pipe count of 1 ≠ 2 returns false.
		/// </summary>
		private static bool CanReconstructOldSelection(IFogRoutingSelectionOids routingSelection, IDictionary<int, IFogNetworkPathManhole> convertedNodes, IDictionary<int, IFogNetworkPathPipe> convertedPipes)
		{
			if (routingSelection.IsEmpty)
			{
				return false;
			}
			if (convertedNodes == null || convertedPipes == null || routingSelection.SelectedManholeOids.Length != convertedNodes.Count || routingSelection.SelectedPipeOids.Length != convertedPipes.Count)
			{
				return false;
			}
			if (Array.Exists(routingSelection.SelectedManholeOids, (int selectedOidByRouting) => !convertedNodes.ContainsKey(selectedOidByRouting)))
			{
				return false;
			}
			if (Array.Exists(routingSelection.SelectedPipeOids, (int selectedOidByRouting) => !convertedPipes.ContainsKey(selectedOidByRouting)))
			{
				return false;
			}
			if (!convertedNodes.ContainsKey(routingSelection.FirstSelectedManholeOid))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the next pipe from the node's connection record and turns it so the path keeps its
		/// direction. Toward the start, the pipe must end at the node; away from it, the pipe must
		/// begin there. The manhole at the far end is added on the matching side. A null node, or a
		/// pipe ID with no converted pipe, returns null and stops that end.
		/// </summary>
		private static IFogNetworkPathManhole GetNextNode(IFogNetworkPathManhole node, NetworkPathConstructionContext pathConstructionContext, IDictionary<string, FogNetworkManholeConnection> nodeConnections, IList<IFogNetworkPathManhole> resultNodes, IList<IFogNetworkPathPipe> resultPipes, bool toStart)
		{
			if (node != null)
			{
				FogNetworkManholeConnection fogNetworkManholeConnection = nodeConnections[node.ID];
				string pipeId = fogNetworkManholeConnection.TakeNextConnectedPipeID();
				if (pathConstructionContext.TryGetConvertedPipe(pipeId, out IFogNetworkPathPipe request) && request != null)
				{
					string farManholeId;
					if (toStart)
					{
						if (request.ToManholeID != node.ID)
						{
							request.InvertOrientation();
						}
						resultPipes.Insert(0, request);
						farManholeId = request.FromManholeID;
					}
					else
					{
						if (request.FromManholeID != node.ID)
						{
							request.InvertOrientation();
						}
						resultPipes.Insert(resultPipes.Count, request);
						farManholeId = request.ToManholeID;
					}
					if (farManholeId == node.ID)
					{
						farManholeId = node.ID;
					}
					// Removing the pipe from the far manhole's record keeps the walk from that
					// manhole from going back along the same pipe.
					fogNetworkManholeConnection = nodeConnections[farManholeId];
					fogNetworkManholeConnection.RemoveConnectedPipeID(pipeId);
					// If the far manhole was not converted, node becomes null and nothing is
					// inserted, which ends the walk on this side.
					if (pathConstructionContext.TryGetConvertedNode(farManholeId, out node) && node != null)
					{
						resultNodes.Insert(toStart ? 0 : resultNodes.Count, node);
					}
				}
				else
				{
					node = null;
				}
			}
			return node;
		}

		/// <summary>
		/// The progress dialog is tied to the project's owner window and exists only while snapping
		/// runs. The finally block refreshes the pipe layer even when snapping throws.
		/// </summary>
		public void SnapPipesToManholes()
		{
			PipeToManholesSnapper pipeToManholesSnapper = new PipeToManholesSnapper();
			pipeToManholesSnapper.Structure = CurrentProject.Structure;
			pipeToManholesSnapper.ParentWindow = m_appContext.ApplicationWnd;
			PipeToManholesSnapper pipeToManholesSnapper2 = pipeToManholesSnapper;
			try
			{
				IntPtr hWnd = CurrentProject.OwnerHWnd.Handle;
				using (new ArcMapProgressDialogProgressBar(hWnd.ToInt32()))
				{
					pipeToManholesSnapper2.Snap();
				}
				if (!string.IsNullOrEmpty(pipeToManholesSnapper2.Message))
				{
					m_appContext.ShowInfoMessage(pipeToManholesSnapper2.Message);
				}
			}
			finally
			{
				IFogElement fogElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
				IFeatureLayer eSRIFeatureLayer = fogElement.ESRIFeatureLayer;
				m_appContext.DefaultMapContext.Refresh(eSRIFeatureLayer, true);
			}
		}

		/// <summary>
		/// Throws when the pipe element has no data. The parameters object is filled by the dialog
		/// and then handed to the constructor, and any result but OK returns without changes. After
		/// the run, a report dialog can select the pipes that were not snapped exactly and can
		/// start the snapping command by its command ID.
		/// </summary>
		public void CreateMissingManholes()
		{
			IFogElement fogElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
			if (fogElement.IsEmpty)
			{
				throw new NotApplicableDataException(Resources.NO_PIPE_IN_NETWORK);
			}
			FogMissingManholesConstructor fogMissingManholesConstructor = new FogMissingManholesConstructor();
			fogMissingManholesConstructor.CurrentProject = CurrentProject;
			fogMissingManholesConstructor.ManholeConstructor = ManholeConstructor;
			FogMissingManholesConstructor fogMissingManholesConstructor2 = fogMissingManholesConstructor;
			CreateMissingManholeParameters createMissingManholeParameters = new CreateMissingManholeParameters();
			createMissingManholeParameters.PipeSelectionExists = fogElement.IsExistSelection;
			CreateMissingManholeParameters parameters = createMissingManholeParameters;
			using (CreateMissingManholeParametersDialog createMissingManholeParametersDialog = new CreateMissingManholeParametersDialog
			{
				Parameters = parameters
			})
			{
				if (createMissingManholeParametersDialog.ShowDialog(m_appContext.ApplicationWnd) != DialogResult.OK)
				{
					return;
				}
			}
			fogMissingManholesConstructor2.Parameters = parameters;
			MissingManholesNetworkRepairing missingManholesNetworkRepairing;
			using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(m_appContext.Application.hWnd))
			{
				fogMissingManholesConstructor2.ProgressBar = progressBar;
				missingManholesNetworkRepairing = fogMissingManholesConstructor2.CreateMissingManholes();
				IFeatureLayer eSRIFeatureLayer = fogElement.ESRIFeatureLayer;
				m_appContext.DefaultMapContext.Refresh(eSRIFeatureLayer, true);
			}
			using (CreateMissingManholesReportDialog createMissingManholesReportDialog = new CreateMissingManholesReportDialog
			{
				NetworkReparing = missingManholesNetworkRepairing
			})
			{
				if (createMissingManholesReportDialog.ShowDialog(m_appContext.ApplicationWnd) == DialogResult.OK)
				{
					if (createMissingManholesReportDialog.SelectUnsnappedPipes && fogElement.ESRIFeatureLayer != null)
					{
						// Pipes flagged as exact manhole snapping are excluded, leaving only those
						// the user still needs to snap.
						IEnumerable<int> unsnappedPipeOids = missingManholesNetworkRepairing.PipesMissingManholesByOid.Values
							.Where((PipeWithMissingManholes pipeMissingManholes) => !pipeMissingManholes.IsExactManholeSnapping)
							.Select((PipeWithMissingManholes pipeMissingManholes) => pipeMissingManholes.OID);
						IFeatureLayer eSRIFeatureLayer2 = fogElement.ESRIFeatureLayer;
						CartoUtils.SelectFeatures(eSRIFeatureLayer2, unsnappedPipeOids, false);
						m_appContext.GetMapContext(m_appContext.FocusMap).Refresh(eSRIFeatureLayer2, true);
					}
					if (createMissingManholesReportDialog.RunSnappingTool)
					{
						m_appContext.ExecuteCommand("Fog.HystemExtran.Extension.Network.Design.SnappingPipeToManholeCommand");
					}
				}
			}
		}

		/// <summary>
		/// Holds the walk's ordered manholes and pipes before they are copied into the result path.
		/// </summary>
		private class NetworkPathPrototype
		{
			public NetworkPathPrototype()
			{
				Manholes = new List<IFogNetworkPathManhole>();
				Pipes = new List<IFogNetworkPathPipe>();
			}

			public List<IFogNetworkPathManhole> Manholes
			{
				get;
				private set;
			}

			public List<IFogNetworkPathPipe> Pipes
			{
				get;
				private set;
			}
		}

		/// <summary>
		/// Per-call state for building one path: converted entries by ID, manhole points by ID, and
		/// name lists for the structure lookup. Add throws on a repeated ID.
		/// </summary>
		private class NetworkPathConstructionContext
		{
			public NetworkPathConstructionContext(IFogNetworkPathConverter pathConverter, ICalveNia currentProject)
			{
				NodeGeometries = new Dictionary<string, IPoint>();
				PipeObjectNames = new FogGroupObjectNamesList();
				ManholeObjectNames = new FogGroupObjectNamesList();
				ConvertedPipes = new Dictionary<string, IFogNetworkPathPipe>();
				ConvertedNodes = new Dictionary<string, IFogNetworkPathManhole>();
				PipeElement = currentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME];
				ManholeElement = currentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
				// When the caller gives no converter, a default one built on the pipe and manhole
				// elements is used.
				PathConverter = pathConverter ?? new FogBaseNetworkPathConverter(PipeElement, ManholeElement);
			}

			public IFogNetworkPathConverter PathConverter
			{
				get;
				private set;
			}

			public IFogElement PipeElement
			{
				get;
				private set;
			}

			public IFogElement ManholeElement
			{
				get;
				private set;
			}

			public IDictionary<string, IPoint> NodeGeometries
			{
				get;
				private set;
			}

			public IFOGGroupObjectNamesList ManholeObjectNames
			{
				get;
				private set;
			}

			public IFOGGroupObjectNamesList PipeObjectNames
			{
				get;
				private set;
			}

			private IDictionary<string, IFogNetworkPathManhole> ConvertedNodes
			{
				get;
				set;
			}

			private IDictionary<string, IFogNetworkPathPipe> ConvertedPipes
			{
				get;
				set;
			}

			public void AddManholeObjectNameForStructureCheck(string id, int oid)
			{
				ManholeObjectNames.Add(ManholeElement.FogObjectGroup.CreateObjectName(id, oid));
			}

			public void AddPipeObjectNameForStructureCheck(string id, int oid)
			{
				PipeObjectNames.Add(PipeElement.FogObjectGroup.CreateObjectName(id, oid));
			}

			/// <summary>
			/// Returns the first key the dictionary enumerates, or an empty string when nothing has
			/// been converted.
			/// </summary>
			public string GetAnyCovertedNodeId()
			{
				foreach (string nodeId in ConvertedNodes.Keys)
				{
					return nodeId;
				}
				return string.Empty;
			}

			public void AddConvertedNode(IFogNetworkPathManhole node)
			{
				ConvertedNodes.Add(node.ID, node);
			}

			public void AddConvertedPipe(IFogNetworkPathPipe pipe)
			{
				ConvertedPipes.Add(pipe.ID, pipe);
			}

			public bool TryGetConvertedPipe(string id, out IFogNetworkPathPipe pipe)
			{
				return ConvertedPipes.TryGetValue(id, out pipe);
			}

			public bool TryGetConvertedNode(string id, out IFogNetworkPathManhole node)
			{
				return ConvertedNodes.TryGetValue(id, out node);
			}

			public IFogNetworkPathManhole GetConvertedNode(string id)
			{
				return ConvertedNodes[id];
			}

			public IFogNetworkPathPipe GetConvertedPipe(string id)
			{
				return ConvertedPipes[id];
			}

			/// <summary>
			/// True only when both sets are empty.
			/// </summary>
			public bool NotEnoughElementsForPathConstruction()
			{
				return ConvertedNodes.Count == 0 && ConvertedPipes.Count == 0;
			}

			/// <summary>
			/// True when either set is empty, so it also holds in the case above; callers test the
			/// "not enough" case first.
			/// </summary>
			public bool NotConnectedElementsDiscoveredDuringPathConstruction()
			{
				return ConvertedNodes.Count == 0 || ConvertedPipes.Count == 0;
			}
		}

		/// <summary>
		/// Adds the indexes the selection walk needs: converted entries by OID, and one connection
		/// record per manhole ID.
		/// </summary>
		private class SelectionBasedNetworkPathConstructionContext : NetworkPathConstructionContext
		{
			public SelectionBasedNetworkPathConstructionContext(IFogNetworkPathConverter pathConverter, ICalveNia currentProject)
				: base(pathConverter, currentProject)
			{
				NodeConnections = new Dictionary<string, FogNetworkManholeConnection>();
				ConvertedPipesByOid = new Dictionary<int, IFogNetworkPathPipe>();
				ConvertedNodesByOid = new Dictionary<int, IFogNetworkPathManhole>();
			}

			public IDictionary<int, IFogNetworkPathManhole> ConvertedNodesByOid
			{
				get;
				private set;
			}

			public IDictionary<int, IFogNetworkPathPipe> ConvertedPipesByOid
			{
				get;
				private set;
			}

			public IDictionary<string, FogNetworkManholeConnection> NodeConnections
			{
				get;
				private set;
			}

			/// <summary>
			/// Both feature layers must be present in the map, because the selection-based
			/// conversion reads from them.
			/// </summary>
			public bool ArePipeAndManholeLayersAvailable()
			{
				return ManholeElement.ESRIFeatureLayer != null && PipeElement.ESRIFeatureLayer != null;
			}
		}
	}
}
