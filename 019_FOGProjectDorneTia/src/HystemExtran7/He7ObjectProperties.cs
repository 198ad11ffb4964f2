using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The properties of a HystemExtran 7 object: one for each field of its element that holds a
    /// value (not the object ID, not the shape), stored in the field of the same name, of the
    /// field's type (a field with a domain is a domain property).
    /// </summary>
    public static class He7ObjectProperties
    {
        public static IEnumerable<IObjectProperty> Of(IFogElement element)
        {
            foreach (IFogField field in element.Fields)
            {
                FogObjectPropertyType type;
                if (field.IsOIDField || field.IsShapeField || !TryGetType(field, out type))
                {
                    continue;
                }
                yield return new InternalProperty(field.InternalName, type);
            }
        }

        private static bool TryGetType(IFogField field, out FogObjectPropertyType type)
        {
            type = FogObjectPropertyType.Unknown;
            if (field.IsDomain)
            {
                type = FogObjectPropertyType.Domain;
                return true;
            }
            switch (field.ESRIFieldType)
            {
                case esriFieldType.esriFieldTypeString:
                    type = FogObjectPropertyType.String;
                    break;
                case esriFieldType.esriFieldTypeSmallInteger:
                    type = FogObjectPropertyType.Short;
                    break;
                case esriFieldType.esriFieldTypeInteger:
                    type = FogObjectPropertyType.Integer;
                    break;
                case esriFieldType.esriFieldTypeSingle:
                    type = FogObjectPropertyType.Float;
                    break;
                case esriFieldType.esriFieldTypeDouble:
                    type = FogObjectPropertyType.Double;
                    break;
                case esriFieldType.esriFieldTypeDate:
                    type = FogObjectPropertyType.Date;
                    break;
            }
            return type != FogObjectPropertyType.Unknown;
        }
    }
}
