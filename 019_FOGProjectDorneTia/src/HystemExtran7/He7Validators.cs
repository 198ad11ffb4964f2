/*
 * Builds the check groups of a HystemExtran 7 network into the inherited m_validations dictionary,
 * keyed by group name. Each group holds definitions, and each definition has an id string, a
 * caption and description taken from the resources, and one or more validators. The built-in
 * groups are added first and the plug-ins' groups after them, all through AddGroup, which merges
 * groups that share a name. Load runs last, so saved settings reach every group, plug-in groups
 * included.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.Validation;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The checks of a HystemExtran 7 network, by group: the editing warnings of objects and the
    /// error layers of the network error checking; the plug-ins add their groups.
    /// </summary>
    public sealed class He7Validators : FogValidators
    {
        public He7Validators(ICalveNia project, IFogPluginFactories pluginFactories)
            : base(project)
        {
            // the level checks skip the pipes that carry a weir, pump or orifice
            var structureChecker = new He7StructureChecker();
            // Manhole and pipe id uniqueness go into one internal object definition; parallel
            // pipes form a definition of their own.
            AddGroup(DorneTiaResources.ERROR_CHECKING_GROUP_NETWORK_STRUCTURE,
                     FogValidationDefinition.CreateInternalObjectValidator(new HEValidatorManholeNotUniqueId(project), new HEValidatorPipeNotUniqueId(project)),
                     new FogValidationDefinition("ParallelPipes", DorneTiaResources.VALIDATOR_PARALLEL_PIPES, DorneTiaResources.VALIDATOR_PARALLEL_PIPES,
                                                 new HEValidatorParallelPipes(project)));
            // Each level rule holds two validators under one id. The six validators that get the
            // structureChecker share that one instance.
            AddGroup(DorneTiaResources.ERROR_CHECKING_GROUP_PIPE_MANHOLE_LEVELS,
                     new FogValidationDefinition("ManholesWithoutTopBottomLevels", DorneTiaResources.VALIDATOR_MANHOLES_WITHOUT_TOP_BOTTOM_LEVELS,
                                                 DorneTiaResources.VALIDATOR_MANHOLES_WITHOUT_TOP_BOTTOM_LEVELS, new HEValidatorManholeWithoutTopBottomLevels(project)),
                     new FogValidationDefinition("PipesWithoutFromToLevels", DorneTiaResources.VALIDATOR_PIPES_WITHOUT_FROM_TO_LEVELS,
                                                 DorneTiaResources.VALIDATOR_PIPES_WITHOUT_FROM_TO_LEVELS, new HEValidatorPipeWithoutFromToLevels(project)),
                     new FogValidationDefinition("PipeBottomAboveManholeBottom", DorneTiaResources.VALIDATOR_PIPE_BOTTOM_ABOVE_MANHOLE_BOTTOM,
                                                 DorneTiaResources.VALIDATOR_PIPE_BOTTOM_ABOVE_MANHOLE_BOTTOM,
                                                 new HEValidatorPipeBottomAboveManholeBottom(project) { StructureChecker = structureChecker }, new HEValidatorManholeBottomBelowPipeBottom(project) { StructureChecker = structureChecker }),
                     new FogValidationDefinition("PipeBottomBelowManholeBottom", DorneTiaResources.VALIDATOR_PIPE_BOTTOM_BELOW_MANHOLE_BOTTOM,
                                                 DorneTiaResources.VALIDATOR_PIPE_BOTTOM_BELOW_MANHOLE_BOTTOM,
                                                 new HEValidatorPipeBottomBelowManholeBottom(project) { StructureChecker = structureChecker }, new HEValidatorManholeBottomAbovePipeBottom(project) { StructureChecker = structureChecker }),
                     new FogValidationDefinition("PipeTopAboveManholeTop", DorneTiaResources.VALIDATOR_PIPE_TOP_ABOVE_MANHOLE_TOP_LEVEL,
                                                 DorneTiaResources.VALIDATOR_PIPE_TOP_ABOVE_MANHOLE_TOP_LEVEL,
                                                 new HEValidatorPipeTopAboveManholeTop(project) { StructureChecker = structureChecker }, new HEValidatorManholeTopBelowPipeTop(project) { StructureChecker = structureChecker }),
                     new FogValidationDefinition("PipesWithNoDimension", DorneTiaResources.VALIDATOR_PIPES_WITH_NO_DIMENSION,
                                                 DorneTiaResources.VALIDATOR_PIPES_WITH_NO_DIMENSION, new HEValidatorPipesWithNoDimension(project)));
            // The orifice rule likewise holds two validators under one definition.
            AddGroup(DorneTiaResources.ERROR_CHECKING_GROUP_ORIFICE,
                     new FogValidationDefinition("OrificeBottomLineAboveManholeTop", DorneTiaResources.VALIDATOR_ORIFICE_BOTTOM_LINE_ABOVE_MANHOLE_TOP_LEVEL,
                                                 DorneTiaResources.VALIDATOR_ORIFICE_BOTTOM_LINE_ABOVE_MANHOLE_TOP_LEVEL,
                                                 new HEValidatorOrificeBottomLineAboveUpperManhole(project), new HEValidatorManholeTopWithOrifice(project)));
            // These two check objects while they are edited only; they build no error layer.
            AddGroup(DorneTiaResources.ERROR_CHECKING_GROUP_BASINS,
                     WarningsOnly(new FogValidationDefinition("BasinInitialLevelBelowManhole", DorneTiaResources.VALIDATOR_BASIN_INITIAL_LEVEL_BELOW_MANHOLE,
                                                              DorneTiaResources.VALIDATOR_BASIN_INITIAL_LEVEL_BELOW_MANHOLE,
                                                              new HEValidatorManholeBottomAboveBasinStartLevel(project))));
            // Pump types are checked by an internal object definition.
            AddGroup(DorneTiaResources.ERROR_CHECKING_GROUP_PUMPS,
                     FogValidationDefinition.CreateInternalObjectValidator(new HePumpTypeValidator(project)));
            // Without plug-in factories only the built-in groups exist.
            if (pluginFactories != null)
            {
                foreach (KeyValuePair<string, List<IFogValidationDefinition>> pluginGroup in pluginFactories.GetValidationInfos())
                {
                    // A plug-in group whose name matches a built-in group is appended to that
                    // group, not put in its place; ToArray fits the params parameter of AddGroup.
                    AddGroup(pluginGroup.Key, pluginGroup.Value.ToArray());
                }
            }
            // Saved settings apply to the groups already added; a user whose settings cannot be
            // read keeps the defaults.
            if (project.ConfigurationManager.CurrentUser.Settings != null)
            {
                Load();
            }
        }

        /// <summary>
        /// Turns error layer construction off and locks that option. The same instance is returned
        /// so the call can wrap a definition inline.
        /// </summary>
        private static FogValidationDefinition WarningsOnly(FogValidationDefinition definition)
        {
            definition.IsErrorLayerConstructionConfigurable = false;
            definition.IsErrorLayerConstructionOn = false;
            return definition;
        }

        /// <summary>
        /// Finds the group or creates it, then appends the definitions in the given order. No
        /// duplicates are checked, and a call with no definitions leaves an empty group.
        /// </summary>
        private void AddGroup(string groupName, params IFogValidationDefinition[] definitions)
        {
            List<IFogValidationDefinition> group;
            if (!m_validations.TryGetValue(groupName, out group))
            {
                group = new List<IFogValidationDefinition>();
                m_validations.Add(groupName, group);
            }
            group.AddRange(definitions);
        }
    }
}
