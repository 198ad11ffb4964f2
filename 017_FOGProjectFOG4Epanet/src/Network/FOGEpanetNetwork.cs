/*
 * Sets up the network model for the Epanet project. The constructor maps the manhole top fields,
 * the manhole elevation fields, pipe roughness and pipe type onto the base network. It also plugs
 * in Epanet variants of network selection, level adjustment, level assignment, manhole
 * construction and pipe construction. The base network calls the protected overrides to get the
 * old-style validation checks, the statistics constructor and the pipe splitter.
 */
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Network
{
	internal sealed class FOGEpanetNetwork : FOG.Project.Network.FogNetwork
	{
		public FOGEpanetNetwork(FOG.Interfaces.IFogExtension extension) : base(extension)
		{
			// Selection is replaced with the Epanet variant, whose end pipe and manhole selection
			// uses its own dialog and selector.
			base.m_networkSelection = new EpanetNetworkSelection(extension);
			// Top level and top status keep the common manhole fields; only the bottom fields and
			// the roughness use Epanet names.
			base.ModelTopLevelFieldName = FOG.Interfaces.StructureConstants.Manholes.TOP_LEVEL;
			base.ModelTopStatusFieldName = FOG.Interfaces.StructureConstants.Manholes.TOP_STATUS;
			// The manhole elevation field serves as the bottom level, and its status field as the
			// bottom status.
			base.ModelBottomLevelFieldName = EpanetStructureConstants.Manholes.ELEVATION;
			base.ModelBottomStatusFieldName = EpanetStructureConstants.Manholes.ELEVATION_STATUS;
			base.ModelRoughnessFieldName = EpanetStructureConstants.Pipes.ROUGHNESS_COEFF;
			base.ModelPipeStructureTypeFieldName = FOG.Interfaces.StructureConstants.Pipes.TYPE;
			// Pipe levels are taken as bottom levels, in line with the elevation used as the
			// manhole bottom above.
			base.PipeLevelType = FOG.Interfaces.PipeLevelLocationType.Bottom;
			// The level adjuster, level assigner and manhole constructor are all built from the
			// same extension as the network.
			base.LevelAdjuster = new FogEpanetLevelAdjuster(extension);
			base.LevelAssignerGui = new EpanetLevelAssignerWithGui(extension);
			base.ManholeConstructor = new EpanetManholeConstructor(extension);
			// The pipe constructor shares the manhole constructor and slope calculator held by the
			// base. It must therefore be built after ManholeConstructor is assigned on the line
			// before; built any earlier, it would receive whatever the base held at that time.
			base.PipeNetworkConstructor = new EpanetPipeNetworkConstructor(extension)
			{
				ManholeConstructor = base.ManholeConstructor,
				SlopeCalculator = base.SlopeCalculator
			};
		}

		/// <summary>
		/// Builds the list of checks as one definition per validator. Each definition pairs a
		/// message resource with a one-element validator array whose Structure is set to this
		/// network's structure. Five checks use AddNotRecreatable: pipes without levels, pipes
		/// without dimensions, pipes missing manholes, rising flow and nodes missing elevation. The
		/// other five use Add. Checks are added in the order shown.
		/// </summary>
		protected override FOG.Interfaces.IFogOldStyleValidations InitializeOldStyleErrorChecking()
		{
			// A new validations object is created on each call and shares the network structure
			// with every validator added to it.
			FOG.Project.Network.FogOldStyleValidations oldStyleValidations = new FOG.Project.Network.FogOldStyleValidations();
			oldStyleValidations.Structure = base.Structure;
			string pipesWithNoLevelsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_WITH_NO_VALUE;
			FOG.Interfaces.IFogLayerValidator[] fogPipeWithoutLevelsValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int pipesWithNoLevelsSlot = 0;
			// Structure is set through the FogErrorLayerValidator base type, as for the other
			// shared validators below.
			FOG.Project.Validation.Layers.FogPipeWithoutLevelsValidator fogPipeWithoutLevelsValidator = new FOG.Project.Validation.Layers.FogPipeWithoutLevelsValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogPipeWithoutLevelsValidator).Structure = base.Structure;
			fogPipeWithoutLevelsValidators[pipesWithNoLevelsSlot] = fogPipeWithoutLevelsValidator;
			oldStyleValidations.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(pipesWithNoLevelsMessage, fogPipeWithoutLevelsValidators));
			string pipesWithNoDimensionsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_WITH_NO_DIMENSION;
			FOG.Interfaces.IFogLayerValidator[] epanetPipeWithoutDimensionValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int pipesWithNoDimensionsSlot = 0;
			// This dimension check and the elevation check further down are Epanet validators,
			// whose Structure is set directly; the rest are shared network validators.
			FOG.Project.FOG4Epanet.Validation.Layers.EpanetPipeWithoutDimensionValidator epanetPipeWithoutDimensionValidator = new FOG.Project.FOG4Epanet.Validation.Layers.EpanetPipeWithoutDimensionValidator();
			epanetPipeWithoutDimensionValidator.Structure = base.Structure;
			epanetPipeWithoutDimensionValidators[pipesWithNoDimensionsSlot] = epanetPipeWithoutDimensionValidator;
			oldStyleValidations.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(pipesWithNoDimensionsMessage, epanetPipeWithoutDimensionValidators));
			string manholesMissingPipesMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_MANHOLES_MISSING_PIPES;
			FOG.Interfaces.IFogLayerValidator[] fogManholesMissingPipesValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int manholesMissingPipesSlot = 0;
			FOG.Project.Validation.Layers.FogManholesMissingPipesValidator fogManholesMissingPipesValidator = new FOG.Project.Validation.Layers.FogManholesMissingPipesValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogManholesMissingPipesValidator).Structure = base.Structure;
			fogManholesMissingPipesValidators[manholesMissingPipesSlot] = fogManholesMissingPipesValidator;
			// Unlike the pipe checks on either side of it, this check is registered with Add.
			oldStyleValidations.Add(new FOG.Project.Validation.FogLayerValidationDefinition(manholesMissingPipesMessage, fogManholesMissingPipesValidators));
			string pipesMissingManholesMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_MISSING_MANHOLES;
			FOG.Interfaces.IFogLayerValidator[] fogPipeMissingManholesValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int pipesMissingManholesSlot = 0;
			FOG.Project.Validation.Layers.FogPipeMissingManholesValidator fogPipeMissingManholesValidator = new FOG.Project.Validation.Layers.FogPipeMissingManholesValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogPipeMissingManholesValidator).Structure = base.Structure;
			fogPipeMissingManholesValidators[pipesMissingManholesSlot] = fogPipeMissingManholesValidator;
			oldStyleValidations.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(pipesMissingManholesMessage, fogPipeMissingManholesValidators));
			string networkIdNotConnectedNetworkLayerName = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_LAYER_NAME;
			FOG.Interfaces.IFogLayerValidator[] fogNetworkSubnetworksValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int subnetworksSlot = 0;
			FOG.Project.Validation.Layers.FogNetworkSubnetworksValidator fogNetworkSubnetworksValidator = new FOG.Project.Validation.Layers.FogNetworkSubnetworksValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogNetworkSubnetworksValidator).Structure = base.Structure;
			fogNetworkSubnetworksValidators[subnetworksSlot] = fogNetworkSubnetworksValidator;
			// Only this definition also sets a Title, taken from its own resource.
			FOG.Project.Validation.FogLayerValidationDefinition fogLayerValidationDefinition = new FOG.Project.Validation.FogLayerValidationDefinition(networkIdNotConnectedNetworkLayerName, fogNetworkSubnetworksValidators);
			fogLayerValidationDefinition.Title = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_TITLE;
			oldStyleValidations.Add(fogLayerValidationDefinition);
			string risingFlowMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_RISING_FLOW;
			FOG.Interfaces.IFogLayerValidator[] fogPipesWithRisingFlowValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int risingFlowSlot = 0;
			FOG.Project.Validation.Layers.FogPipesWithRisingFlowValidation fogPipesWithRisingFlowValidation = new FOG.Project.Validation.Layers.FogPipesWithRisingFlowValidation();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogPipesWithRisingFlowValidation).Structure = base.Structure;
			fogPipesWithRisingFlowValidators[risingFlowSlot] = fogPipesWithRisingFlowValidation;
			oldStyleValidations.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(risingFlowMessage, fogPipesWithRisingFlowValidators));
			string overlappingPipesMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_OVERLAPPING;
			FOG.Interfaces.IFogLayerValidator[] fogOverlappingPipesValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int overlappingPipesSlot = 0;
			FOG.Project.Validation.Layers.FogOverlappingPipesValidator fogOverlappingPipesValidator = new FOG.Project.Validation.Layers.FogOverlappingPipesValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogOverlappingPipesValidator).Structure = base.Structure;
			fogOverlappingPipesValidators[overlappingPipesSlot] = fogOverlappingPipesValidator;
			oldStyleValidations.Add(new FOG.Project.Validation.FogLayerValidationDefinition(overlappingPipesMessage, fogOverlappingPipesValidators));
			// The message for missing node elevation comes from this project's resources, not the
			// common ones.
			string nodesMissingElevationMessage = FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CHECKING_NODES_MISSING_ELEVATION;
			FOG.Interfaces.IFogLayerValidator[] epanetNodesMissingElevationValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int nodesMissingElevationSlot = 0;
			FOG.Project.FOG4Epanet.Validation.Layers.EpanetNodesMissingElevationValidator epanetNodesMissingElevationValidator = new FOG.Project.FOG4Epanet.Validation.Layers.EpanetNodesMissingElevationValidator();
			epanetNodesMissingElevationValidator.Structure = base.Structure;
			epanetNodesMissingElevationValidators[nodesMissingElevationSlot] = epanetNodesMissingElevationValidator;
			oldStyleValidations.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(nodesMissingElevationMessage, epanetNodesMissingElevationValidators));
			string notUniqueGlobalIdsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_GLOBAL_IDS;
			FOG.Interfaces.IFogLayerValidator[] fogNotUniqueGlobalIdValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int notUniqueGlobalIdsSlot = 0;
			// Both unique ID validators also need the application context, set through the
			// FogUniqueIdValidator base type.
			FOG.Project.Validation.Layers.FogNotUniqueGlobalIdValidator fogNotUniqueGlobalIdValidator = new FOG.Project.Validation.Layers.FogNotUniqueGlobalIdValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogNotUniqueGlobalIdValidator).Structure = base.Structure;
			((FOG.Project.Validation.Layers.FogUniqueIdValidator)fogNotUniqueGlobalIdValidator).Context = this.m_appContext;
			fogNotUniqueGlobalIdValidators[notUniqueGlobalIdsSlot] = fogNotUniqueGlobalIdValidator;
			// Global and local ID uniqueness are separate checks, each with its own message.
			oldStyleValidations.Add(new FOG.Project.Validation.FogLayerValidationDefinition(notUniqueGlobalIdsMessage, fogNotUniqueGlobalIdValidators));
			string notUniqueLocalIdsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_LOCAL_IDS;
			FOG.Interfaces.IFogLayerValidator[] fogNotUniqueLocalIdValidators = new FOG.Interfaces.IFogLayerValidator[1];
			int notUniqueLocalIdsSlot = 0;
			FOG.Project.Validation.Layers.FogNotUniqueLocalIdValidator fogNotUniqueLocalIdValidator = new FOG.Project.Validation.Layers.FogNotUniqueLocalIdValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogNotUniqueLocalIdValidator).Structure = base.Structure;
			((FOG.Project.Validation.Layers.FogUniqueIdValidator)fogNotUniqueLocalIdValidator).Context = this.m_appContext;
			fogNotUniqueLocalIdValidators[notUniqueLocalIdsSlot] = fogNotUniqueLocalIdValidator;
			oldStyleValidations.Add(new FOG.Project.Validation.FogLayerValidationDefinition(notUniqueLocalIdsMessage, fogNotUniqueLocalIdValidators));
			// The object is returned holding all ten definitions.
			return oldStyleValidations;
		}

		protected override FOG.Project.Network.FogNetworkStatisticsConstructor CreateStatisticsConstructor()
		{
			// The statistics constructor is the Epanet one, given the network structure and the
			// application context.
			return new EpanetNetworkStatisticsConstructor()
			{
				Structure = base.Structure,
				Context = this.m_appContext
			};
		}

		protected override FOG.Project.Network.FogPipeByManholeSplitter CreatePipeByManholeSplitter()
		{
			// Splitting pipes at manholes uses the Epanet splitter bound to the current project.
			return new EpanetPipeByManholeSplitter(base.CurrentProject);
		}
	}
}
