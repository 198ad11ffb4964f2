using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Objects;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Keeps HystemExtran 7 rows in step on edits; a pipe's structure type follows the special
    /// structure (weir, pump, orifice) stored on it.
    /// </summary>
    public sealed class He7DatasetRowsUpdater : HeCoreDatasetRowsUpdater
    {
        public He7DatasetRowsUpdater()
        {
            m_areaCalculator = new He7CrossSectionAreaCalculator(() => Structure[StructureConstants.Pipes.ELEMENT_NAME]);
        }

        public override HePipeStructureType GetStructureTypeForElement(IFogElement element)
        {
            string name = element.InternalName;
            if (name == He7StructureConstants.Weirs.ELEMENT_NAME)
            {
                return HePipeStructureType.Weir;
            }
            if (name == StructureConstants.Pumps.ELEMENT_NAME)
            {
                return HePipeStructureType.Pump;
            }
            if (name == He7StructureConstants.Orifices.ELEMENT_NAME)
            {
                return HePipeStructureType.Orifice;
            }
            return HePipeStructureType.Pipe;
        }
    }
}
