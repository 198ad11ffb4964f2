/*
 * Abstract group type that adds nothing beyond a protected empty constructor; the catchment object
 * group inherits from it.
 */
namespace FOG.Project.DorneTia
{
    public abstract class FOGHystemExtranAreaObjectGroup : FogRunoffSourceAreaObjectGroup
    {
        #region Interface

        protected FOGHystemExtranAreaObjectGroup()
        {
        }

        #endregion Interface
    }
}
