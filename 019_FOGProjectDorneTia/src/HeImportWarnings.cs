/*
 * Lists the warning kinds an import can raise about structures, manholes, manhole elements and
 * pipes.
 */
namespace FOG.Project.DorneTia
{
    public enum HeImportWarnings
    {
        /// <summary>
        /// First member, with implicit value 0; the rest follow as 1 through 14.
        /// </summary>
        None,
        CouldNotAddStructureInUpdateMode,
        CouldNotUpdateStructureWithoutLayer,
        CouldNotAddStructureWithoutLayer,
        SomePipesWereTurnedToStructure,
        SomeExistingStructureWereRemoved,
        SomeManholesShouldContainStructure,
        CouldNotAddManholeElementInUpdateMode,
        SomeManholeElementsWereRemoved,
        CannotImportElementWithoutManhole,
        CouldNotAddManholeElementWithoutLayer,
        CouldNotAddStructureWithoutPipe,
        SomeGDBStructuresDidNotHavePipeInSource,
        CouldNotAddStructureWithoudUpperOrLowerManhole,
        CouldNotAddStructureWithoudId,
    }
}
