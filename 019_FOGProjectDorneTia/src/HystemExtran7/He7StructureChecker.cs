using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Tells the level checks whether a pipe carries a special structure (weir, pump, orifice):
    /// its structure type, set when the structure is stored on it, is other than a plain pipe.
    /// </summary>
    public sealed class He7StructureChecker : IHasStructureChecker
    {
        public bool HasStructure(IFogObject pipe)
        {
            return pipe.GetValue(HeStructureConstants.Pipes.STRUCTURE_TYPE).ToEnum(HePipeStructureType.Pipe) != HePipeStructureType.Pipe;
        }
    }
}
