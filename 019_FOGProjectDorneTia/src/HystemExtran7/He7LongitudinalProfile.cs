using FOG.GraphControls;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Properties;
using FOG.Project.DorneTia.SpecificObjects.Profile;
using FOG.Project.DorneTia.SpecificObjects.ProfileDrawers;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Reads the manholes, pipes and structures of a HystemExtran 7 network into a longitudinal profile.
    /// </summary>
    public sealed class He7LongitudinalProfileElementsUpdater : HystemExtranLongitudinalProfileElementsUpdater
    {
        public override ILongitudinalProfileDataset CreateNewProfileDataset()
        {
            return new He7LongitudinalProfileDataset();
        }
    }

    /// <summary>
    /// A longitudinal profile of a HystemExtran 7 network, with the HystemExtran table rows.
    /// </summary>
    public sealed class He7LongitudinalProfileDataset : HystenExtranLongitudinalProfileDataset
    {
        public He7LongitudinalProfileDataset()
        {
            CommonTableAttributes = new He7ProfileTableRowDescriptions();
        }

        protected override ILongitudinalProfileDataset CreateCompatibleInstance()
        {
            return new He7LongitudinalProfileDataset();
        }
    }

    /// <summary>
    /// The rows of a HystemExtran 7 profile table: the values at the manholes are written upright at each manhole,
    /// those of the pipes between them.
    /// </summary>
    public sealed class He7ProfileTableRowDescriptions : ProfileTableRowDescriptions
    {
        public He7ProfileTableRowDescriptions()
        {
            // at each manhole the end manhole of the pipe coming in and the start manhole of the pipe going out: each name once
            Add(new ProfilePipeTwoSidesVerticalRowInfo(LongitudinalProfileConstants.ManholeID, Resources.PROFILE_MANHOLE_IDS, null,
                StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID));
            Add(new ProfileManholeTwoValuesVerticalRowInfo(LongitudinalProfileConstants.ManholeTop, Resources.PROFILE_MANHOLE_TOP_LEVEL)
            {
                FirstRowPart = new ProfileManholeRowInfo(LongitudinalProfileConstants.ManholeTop, Resources.PROFILE_MANHOLE_TOP_LEVEL, UNIT_M,
                    StructureConstants.Manholes.TOP_LEVEL),
                SecondRowPart = new ProfileManholeRowInfo(LongitudinalProfileConstants.ManholeBottom, FOG.Common.Properties.Resources.MANHOLE_BOTTOM_CURVE_NAME,
                    UNIT_M, StructureConstants.Manholes.BOTTOM_LEVEL)
            });
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeID, Resources.PROFILE_PIPE_ID, null, StructureConstants.Pipes.PIPE_ID));
            // at each manhole the invert of the pipe coming in and that of the pipe going out
            Add(new ProfilePipeTwoSidesVerticalRowInfo(LongitudinalProfileConstants.PipeLevels, Resources.PROFILE_PIPE_LEVELS, UNIT_M,
                StructureConstants.Pipes.FROM_LEVEL, StructureConstants.Pipes.TO_LEVEL));
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeSlope, Resources.PROFILE_PIPE_SLOPE, null, StructureConstants.Pipes.SLOPE));
            Add(new ProfilePipeRowInfo(LongitudinalProfileConstants.PipeRoughness, Resources.PROFILE_PIPE_ROUGHNESS, null, HeStructureConstants.Pipes.ROUGHNESS));
            Add(new ProfilePipeAveDepthRowInfo(LongitudinalProfileConstants.HE.AverageDepthBelowSurface,
                FOG.Common.Properties.Resources.TABLE_SETTING_AVERAGE_DEPTH, UNIT_M));
        }
    }

    /// <summary>
    /// Draws the pipes of a HystemExtran 7 profile with their structures.
    /// </summary>
    public sealed class He7ProfileDrawAreaDrawer : HeCoreProfileDrawAreaDrawer
    {
    }

    /// <summary>
    /// The drawers of a HystemExtran 7 profile in its window.
    /// </summary>
    public sealed class He7ProfileDrawerFactory : StandardLongitudinalProfileDrawerFactory
    {
        public override IProfileDrawAreaDrawer CreateProfileDrawAreaDrawer()
        {
            return new He7ProfileDrawAreaDrawer();
        }
    }

    /// <summary>
    /// The drawers of a HystemExtran 7 profile on a layout.
    /// </summary>
    public sealed class He7LayoutProfileDrawerFactory : LayoutProfileDrawerFactory
    {
        public override IProfileDrawAreaDrawer CreateProfileDrawAreaDrawer()
        {
            return new He7ProfileDrawAreaDrawer();
        }
    }
}
