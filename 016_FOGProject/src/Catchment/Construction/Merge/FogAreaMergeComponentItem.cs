/*
 * Pairs an area type with one object name for a merge and gives the pair new default construction
 * parameters. ID falls back to an empty string when the name is null.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction.Merge
{
    public class FogAreaMergeComponentItem
    {
        public FogAreaMergeComponentItem(IFogRunoffSourceAreaType areaType, IFOGObjectName name)
        {
            Name = name;
            AreaType = areaType;
            Parameters = new FogAreaConstructionParameters();
        }

        public IFogRunoffSourceAreaType AreaType { get; private set; }
        public IFOGObjectName Name { get; private set; }
        public IFogAreaConstructionParameters Parameters { get; set; }
        public string ID
        {
            get { return Name == null ? string.Empty : Name.ID; }
        }
    }
}
