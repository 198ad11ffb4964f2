/*
 * Flashes the object behind Target on the map for a given group. It derives either a string ID or
 * an integer OID, depending on UsesOidAsId, and then asks that group to build an object name and
 * flash it.
 */
namespace FOG.Project.Objects
{
    using FOG.Interfaces;

    public class FogObjectMapSearchProcessor : IFogObjectMapSearchProcessor
    {
        #region IFogObjectMapSearchProcessor Members

        public IFogStructure Structure { get; set; }

        public IFogObject Target { get; set; }

        public IFogObjectControl TargetControl { get; set; }

        public void FlashItemInMap(string groupName, string fieldName)
        {
            // The values -1 and null mean that no identifier was found; the object is flashed only
            // if one of them is replaced.
            int id = -1;
            string strid = null;

            if (Target == null) return;

            if (!Target.UsesOidAsId)
            {
                // If Target is in the requested group, its own ID is used. Otherwise the value of
                // fieldName is read from Target, but only when its status is not Default.
                if (Target.Group.GroupName == groupName) strid = Target.ID;
                else if (Target.Status != FogObjectStatus.Default)
                {
                    strid = (string)((IFOGDynamicObject)Target).GetValue(fieldName);
                }
            }
            else
            {
                // A numeric ID string such as "42" becomes the OID 42.
                if (Target.Group.GroupName == groupName) id = System.Convert.ToInt32(Target.ID);
                else if (Target.Status != FogObjectStatus.Default)
                {
                    id = System.Convert.ToInt32(((IFOGDynamicObject)Target).GetValue(fieldName));
                }
            }

            if (!string.IsNullOrEmpty(strid) || id > -1)
            {
                IFogObjectGroup group = Structure[groupName].FogObjectGroup;
                IFOGObjectName name = group.CreateObjectName(strid, id);
                group.FlashObject(name);
            }
        }

        #endregion
    }
}
