/*
 * Holds a single flag that, when the parameters are non-null, decides whether batch customization
 * runs. It defaults to false.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    public class FogConnectionPointConstructionParameters :
        IFogConnectionPointConstructionParameters
    {
        #region Implementation of IFogConnectionPointConstructionParameters

        public bool NeedCustomize { get; set; }

        #endregion
    }

}
