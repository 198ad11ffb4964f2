using FOG.Interfaces;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// Description of area target for split
    /// </summary>
    public class SplitAreaDescription : RunoffAreaDescriptionDecorator
    {

        /// <summary>
        /// Percentage of original area, is approximate
        /// </summary>
        public double PercentageOfOriginalArea
        {
            get;
            set;
        }

        /// <summary>
        /// Null when the parent is not an AreaToSplitDescription.
        /// </summary>
        public IFogAreaConstructionParameters ConstructionParameters
        {
            get
            {
                var catchmentParent = ParentArea as AreaToSplitDescription;
                return catchmentParent == null ? null : catchmentParent.ConstructionParameters;
            }
        }
    }
}
