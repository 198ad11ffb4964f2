/*
 * Declares what a line task hands to the engine. The simplified options hold a tolerance and a
 * progress message template, and the full options add a cancel validator and an auxiliary progress
 * bar. The task definition bundles those options with the boundary, the lines and the set of
 * ExcludedOids. AssignFrom copies one option set into another, and
 * InitializeMissingItemsWithDefaults fills the items left unset.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace Thiessen
{
    public interface ISimplifiedThiessenForLineConstructionOptions
    {
        double Tolerance { get; set; }

        string ProgressTemplateMessage { get; set; }

        void AssignFrom(ISimplifiedThiessenForLineConstructionOptions otherOptions);

        void InitializeMissingItemsWithDefaults();
    }

    public interface IThiessenForLineConstructionOptions : ISimplifiedThiessenForLineConstructionOptions
    {
        IUserCancelValidator UserCancelValidator { get; set; }

        IThiessenProgressBar AuxiliaryProgressBar { get; set; }
    }

    /// <summary>
    /// Everything the engine needs to build the polygons of a set of lines.
    /// </summary>
    public interface IEngineThiessenTaskDefinition
    {
        IThiessenForLineConstructionOptions Options { get; set; }

        IThiessenBoundary Boundary { get; set; }

        IThiessenLineCollection ThiessenLineCollection { get; set; }

        HashSet<int> ExcludedOids { get; set; }

        void Validate();
    }
}
