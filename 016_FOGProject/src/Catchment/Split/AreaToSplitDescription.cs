/*
 * Adds area construction parameters to a decorated description of an area to split.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Split
{
    public class AreaToSplitDescription : RunoffAreaDescriptionDecorator
    {
        public IFogAreaConstructionParameters ConstructionParameters { get; set; }
    }
}
