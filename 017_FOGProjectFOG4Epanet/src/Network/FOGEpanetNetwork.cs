using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Network
{
	/// <summary>
	/// Epanet flavour of the shared pipe network: nodes are stored in the manhole layer, and a
	/// node's single elevation takes the place of the bottom level used by the base network.
	/// </summary>
	internal sealed class FOGEpanetNetwork : FOG.Project.Network.FogNetwork
	{
		public FOGEpanetNetwork(FOG.Interfaces.IFogExtension extension) : base(extension)
		{
			// Replaces the base selection so that end pipe selection goes through the Epanet
			// dialog and selector.
			base.m_networkSelection = new EpanetNetworkSelection(extension);
			base.ModelTopLevelFieldName = FOG.Interfaces.StructureConstants.Manholes.TOP_LEVEL;
			base.ModelTopStatusFieldName = FOG.Interfaces.StructureConstants.Manholes.TOP_STATUS;
			// Bottom level and bottom status map to the node elevation fields, so base code that
			// reads a "bottom" level reads the elevation.
			base.ModelBottomLevelFieldName = EpanetStructureConstants.Manholes.ELEVATION;
			base.ModelBottomStatusFieldName = EpanetStructureConstants.Manholes.ELEVATION_STATUS;
			base.ModelRoughnessFieldName = EpanetStructureConstants.Pipes.ROUGHNESS_COEFF;
			base.ModelPipeStructureTypeFieldName = FOG.Interfaces.StructureConstants.Pipes.TYPE;
			// Pipe levels are placed at the bottom, which matches the mapping of the bottom level
			// to node elevation above.
			base.PipeLevelType = FOG.Interfaces.PipeLevelLocationType.Bottom;
			base.LevelAdjuster = new FogEpanetLevelAdjuster(extension);
			base.LevelAssignerGui = new EpanetLevelAssignerWithGui(extension);
			base.ManholeConstructor = new EpanetManholeConstructor(extension);
			// Built last because it takes the manhole constructor and slope calculator the base
			// now holds; if it came before line 23 it would capture a stale or null manhole
			// constructor.
			base.PipeNetworkConstructor = new EpanetPipeNetworkConstructor(extension)
			{
				ManholeConstructor = base.ManholeConstructor,
				SlopeCalculator = base.SlopeCalculator
			};
		}

		/// <summary>
		/// Builds the list of network checks, in the order they are added here. Checks added with
		/// AddNotRecreatable are kept apart from those added with Add, so moving a check between
		/// the two calls changes how it is handled.
		/// </summary>
		protected override FOG.Interfaces.IFogOldStyleValidations InitializeOldStyleErrorChecking()
		{
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidations = new FOG.Project.Network.FogOldStyleValidations();
			fOGOldStyleValidations.Structure = base.Structure;
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation = fOGOldStyleValidations;
			string pipesWithNoLevelsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_WITH_NO_VALUE;
			// Each definition takes an array of validators; every check here uses one validator at
			// slot 0.
			FOG.Interfaces.IFogLayerValidator[] fogPipeWithoutLevelsValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num = 0;
			FOG.Project.Validation.Layers.FogPipeWithoutLevelsValidator fogPipeWithoutLevelsValidator1 = new FOG.Project.Validation.Layers.FogPipeWithoutLevelsValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogPipeWithoutLevelsValidator1).Structure = base.Structure;
			fogPipeWithoutLevelsValidator[num] = fogPipeWithoutLevelsValidator1;
			fOGOldStyleValidation.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(pipesWithNoLevelsMessage, fogPipeWithoutLevelsValidator));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation1 = fOGOldStyleValidations;
			string pipesWithNoDimensionsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_WITH_NO_DIMENSION;
			FOG.Interfaces.IFogLayerValidator[] fogLayerValidatorArray = new FOG.Interfaces.IFogLayerValidator[1];
			int num1 = 0;
			FOG.Project.FOG4Epanet.Validation.Layers.EpanetPipeWithoutDimensionValidator epanetPipeWithoutDimensionValidator = new FOG.Project.FOG4Epanet.Validation.Layers.EpanetPipeWithoutDimensionValidator();
			epanetPipeWithoutDimensionValidator.Structure = base.Structure;
			fogLayerValidatorArray[num1] = epanetPipeWithoutDimensionValidator;
			fOGOldStyleValidation1.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(pipesWithNoDimensionsMessage, fogLayerValidatorArray));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation2 = fOGOldStyleValidations;
			string manholesMissingPipesMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_MANHOLES_MISSING_PIPES;
			FOG.Interfaces.IFogLayerValidator[] fogManholesMissingPipesValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num2 = 0;
			FOG.Project.Validation.Layers.FogManholesMissingPipesValidator fogManholesMissingPipesValidator1 = new FOG.Project.Validation.Layers.FogManholesMissingPipesValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogManholesMissingPipesValidator1).Structure = base.Structure;
			fogManholesMissingPipesValidator[num2] = fogManholesMissingPipesValidator1;
			fOGOldStyleValidation2.Add(new FOG.Project.Validation.FogLayerValidationDefinition(manholesMissingPipesMessage, fogManholesMissingPipesValidator));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation3 = fOGOldStyleValidations;
			string pipesMissingManholesMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_MISSING_MANHOLES;
			FOG.Interfaces.IFogLayerValidator[] fogPipeMissingManholesValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num3 = 0;
			FOG.Project.Validation.Layers.FogPipeMissingManholesValidator fogPipeMissingManholesValidator1 = new FOG.Project.Validation.Layers.FogPipeMissingManholesValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogPipeMissingManholesValidator1).Structure = base.Structure;
			fogPipeMissingManholesValidator[num3] = fogPipeMissingManholesValidator1;
			fOGOldStyleValidation3.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(pipesMissingManholesMessage, fogPipeMissingManholesValidator));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation4 = fOGOldStyleValidations;
			string networkIdNotConnectedNetworkLayerName = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_LAYER_NAME;
			FOG.Interfaces.IFogLayerValidator[] fogNetworkSubnetworksValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num4 = 0;
			FOG.Project.Validation.Layers.FogNetworkSubnetworksValidator fogNetworkSubnetworksValidator1 = new FOG.Project.Validation.Layers.FogNetworkSubnetworksValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogNetworkSubnetworksValidator1).Structure = base.Structure;
			fogNetworkSubnetworksValidator[num4] = fogNetworkSubnetworksValidator1;
			// This check gets a separate Title in addition to its layer name message.
			FOG.Project.Validation.FogLayerValidationDefinition fogLayerValidationDefinition = new FOG.Project.Validation.FogLayerValidationDefinition(networkIdNotConnectedNetworkLayerName, fogNetworkSubnetworksValidator);
			fogLayerValidationDefinition.Title = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_CONNECTED_NETWORK_TITLE;
			fOGOldStyleValidation4.Add(fogLayerValidationDefinition);
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation5 = fOGOldStyleValidations;
			string risingFlowMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_RISING_FLOW;
			FOG.Interfaces.IFogLayerValidator[] logPipesWithRisingFlowValidation = new FOG.Interfaces.IFogLayerValidator[1];
			int num5 = 0;
			FOG.Project.Validation.Layers.FogPipesWithRisingFlowValidation fogPipesWithRisingFlowValidation = new FOG.Project.Validation.Layers.FogPipesWithRisingFlowValidation();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogPipesWithRisingFlowValidation).Structure = base.Structure;
			logPipesWithRisingFlowValidation[num5] = fogPipesWithRisingFlowValidation;
			fOGOldStyleValidation5.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(risingFlowMessage, logPipesWithRisingFlowValidation));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation6 = fOGOldStyleValidations;
			string overlappingPipesMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_PIPES_OVERLAPPING;
			FOG.Interfaces.IFogLayerValidator[] fogOverlappingPipesValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num6 = 0;
			FOG.Project.Validation.Layers.FogOverlappingPipesValidator fogOverlappingPipesValidator1 = new FOG.Project.Validation.Layers.FogOverlappingPipesValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogOverlappingPipesValidator1).Structure = base.Structure;
			fogOverlappingPipesValidator[num6] = fogOverlappingPipesValidator1;
			fOGOldStyleValidation6.Add(new FOG.Project.Validation.FogLayerValidationDefinition(overlappingPipesMessage, fogOverlappingPipesValidator));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation7 = fOGOldStyleValidations;
			// The elevation check takes its message from the Epanet resources; the other checks
			// use the common resources.
			string nodesMissingElevationMessage = FOG.Project.FOG4Epanet.Properties.Resources.ERROR_CHECKING_NODES_MISSING_ELEVATION;
			FOG.Interfaces.IFogLayerValidator[] epanetNodesMissingElevationValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num7 = 0;
			FOG.Project.FOG4Epanet.Validation.Layers.EpanetNodesMissingElevationValidator epanetNodesMissingElevationValidator1 = new FOG.Project.FOG4Epanet.Validation.Layers.EpanetNodesMissingElevationValidator();
			epanetNodesMissingElevationValidator1.Structure = base.Structure;
			epanetNodesMissingElevationValidator[num7] = epanetNodesMissingElevationValidator1;
			fOGOldStyleValidation7.AddNotRecreatable(new FOG.Project.Validation.FogLayerValidationDefinition(nodesMissingElevationMessage, epanetNodesMissingElevationValidator));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation8 = fOGOldStyleValidations;
			string notUniqueGlobalIdsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_GLOBAL_IDS;
			FOG.Interfaces.IFogLayerValidator[] fogNotUniqueGlobalIdValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num8 = 0;
			FOG.Project.Validation.Layers.FogNotUniqueGlobalIdValidator fogNotUniqueGlobalIdValidator1 = new FOG.Project.Validation.Layers.FogNotUniqueGlobalIdValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogNotUniqueGlobalIdValidator1).Structure = base.Structure;
			((FOG.Project.Validation.Layers.FogUniqueIdValidator)fogNotUniqueGlobalIdValidator1).Context = this.m_appContext;
			fogNotUniqueGlobalIdValidator[num8] = fogNotUniqueGlobalIdValidator1;
			fOGOldStyleValidation8.Add(new FOG.Project.Validation.FogLayerValidationDefinition(notUniqueGlobalIdsMessage, fogNotUniqueGlobalIdValidator));
			FOG.Project.Network.FogOldStyleValidations fOGOldStyleValidation9 = fOGOldStyleValidations;
			string notUniqueLocalIdsMessage = FOG.Common.Properties.Resources.NETWORK_ERROR_CHECKING_NOT_UNIQUE_LOCAL_IDS;
			FOG.Interfaces.IFogLayerValidator[] fogNotUniqueLocalIdValidator = new FOG.Interfaces.IFogLayerValidator[1];
			int num9 = 0;
			FOG.Project.Validation.Layers.FogNotUniqueLocalIdValidator fogNotUniqueLocalIdValidator1 = new FOG.Project.Validation.Layers.FogNotUniqueLocalIdValidator();
			((FOG.Project.Validation.Layers.FogErrorLayerValidator)fogNotUniqueLocalIdValidator1).Structure = base.Structure;
			((FOG.Project.Validation.Layers.FogUniqueIdValidator)fogNotUniqueLocalIdValidator1).Context = this.m_appContext;
			fogNotUniqueLocalIdValidator[num9] = fogNotUniqueLocalIdValidator1;
			fOGOldStyleValidation9.Add(new FOG.Project.Validation.FogLayerValidationDefinition(notUniqueLocalIdsMessage, fogNotUniqueLocalIdValidator));
			return fOGOldStyleValidations;
		}

		/// <summary>
		/// Statistics are collected by the Epanet constructor, which needs both the structure and
		/// the application context.
		/// </summary>
		protected override FOG.Project.Network.FogNetworkStatisticsConstructor CreateStatisticsConstructor()
		{
			return new EpanetNetworkStatisticsConstructor()
			{
				Structure = base.Structure,
				Context = this.m_appContext
			};
		}

		protected override FOG.Project.Network.FogPipeByManholeSplitter CreatePipeByManholeSplitter()
		{
			return new EpanetPipeByManholeSplitter(base.CurrentProject);
		}
	}
}
