/*
 * Plain settable holder for a field binding: a structure field name, its property type and the
 * name of the control it binds to.
 */
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D.Objects.Utils
{
    class FogObjectFieldDescription:IFogObjectFieldDescription
    {
        public string StructureFieldName { get; set; }

        public FogObjectPropertyType PropertyType { get; set; }

        public string ControlToBindName { get; set; }
    }
}
