/*
 * Builds a StructureDescription from geodatabase tables, or from a raw field set, with one
 * ElementDescription per table. Each element takes its name from the dataset and maps the
 * ArcObjects shape type to the project's GeometryType. Each element gets one FieldDescription per
 * attribute field. ConstructFieldDescription drops the OID and geometry fields, so element field
 * lists hold only attribute columns, and both ConstructElement overloads share that path.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    public class StructureConstructorFromWorkspace
    {
        /// <summary>
        /// Elements come out in the order the tables enumerate, and an empty sequence gives a
        /// structure with no elements. Nothing removes duplicates, so a table passed twice yields
        /// two elements.
        /// </summary>
        public StructureDescription Construct(IEnumerable<ITable> tables)
        {
            var structure = new StructureDescription ();

            foreach (var table in tables) {
                structure.Elements.Add (
                    ConstructElement ( table ) );
            }

            return structure;
        }

        private ElementDescription ConstructElement ( ITable table )
        {
            // The table is cast to IDataset only to get its name, which becomes both DatabaseName
            // and InternalName. Every element gets the same fixed prefix and the Object class
            // type.
            string name = ( (IDataset)table ).Name;

            var retVal = new ElementDescription {
                DatabaseName = name,
                ClassType = ObjectClassType.Object,
                InternalName = name,
                Prefix = "Des_"
            };

            // Only feature classes carry a shape type, so plain tables fall to GeometryType.None.
            if ( table is IFeatureClass ) {
                var featureClass = (IFeatureClass)table;
                retVal.GeometryType = ConvertEsriGeometryTypeToStructureType (
                                              featureClass.ShapeType );
            }
            else {
                retVal.GeometryType = GeometryType.None;
            }

            // Fields are visited by index, so the element's field list keeps the table's column
            // order, minus the skipped OID and shape fields.
            for ( int i = 0; i < table.Fields.FieldCount; i++ ) {
                var fieldDesc = ConstructFieldDescription ( table.Fields.get_Field ( i ) );

                if ( fieldDesc != null ) {
                    retVal.Fields.Fields.Add ( fieldDesc );
                }
            }

            return retVal;
        }

        /// <summary>
        /// Unlike the table overload, this one takes the geometry from the GeometryDef of the field
        /// named by shapeName. A null or empty shapeName makes a non-spatial element.
        /// </summary>
        public ElementDescription ConstructElement ( string name, IFields fields, string shapeName )
        {
            var retVal = new ElementDescription {
                DatabaseName = name,
                ClassType = ObjectClassType.Object,
                InternalName = name,
                Prefix = "Des_"
            };

            if ( !string.IsNullOrEmpty ( shapeName ) ) {
                IField geometryDefinitionContainer = fields.get_Field ( fields.FindField ( shapeName ) );
                retVal.GeometryType = ConvertEsriGeometryTypeToStructureType (
                                              geometryDefinitionContainer.GeometryDef.GeometryType );
            }
            else {
                retVal.GeometryType = GeometryType.None;
            }

            for ( int i = 0; i < fields.FieldCount; i++ ) {
                var fieldDesc = ConstructFieldDescription ( fields.get_Field ( i ) );

                if ( fieldDesc != null ) {
                    retVal.Fields.Fields.Add ( fieldDesc );
                }
            }

            return retVal;
        }

        /// <summary>
        /// Only polyline, polygon, point and multipoint have a counterpart here. Every other
        /// ArcObjects shape type falls to None, the same value a plain table gets.
        /// </summary>
        private GeometryType ConvertEsriGeometryTypeToStructureType ( esriGeometryType esriType )
        {
            switch ( esriType ) {
                case esriGeometryType.esriGeometryPolyline:
                    return GeometryType.Polyline;
                case esriGeometryType.esriGeometryPolygon:
                    return GeometryType.Polygon;
                case esriGeometryType.esriGeometryPoint:
                    return GeometryType.Point;
                case esriGeometryType.esriGeometryMultipoint:
                    return GeometryType.MultiPoint;
                default:
                    return GeometryType.None;
            }
        }

        /// <summary>
        /// Returns null for the object-ID and geometry fields so callers can skip them. Every other
        /// field is kept, even when its type converts to None.
        /// </summary>
        private FieldDescription ConstructFieldDescription ( IField field )
        {
            if ( field.Type == esriFieldType.esriFieldTypeOID ||
                 field.Type == esriFieldType.esriFieldTypeGeometry )
            {
                return null;
            }

            var fieldDesc = new FieldDescription {
                DatabaseName = field.Name,
                InternalName = field.Name,
                StructureFieldType = ConvertEsriTypeToStructureType ( field.Type )
            };

            return fieldDesc;
        }

        /// <summary>
        /// Single-precision fields widen to Double, the same as true doubles. Any type not listed
        /// here gives StructureFieldType.None.
        /// </summary>
        private StructureFieldType ConvertEsriTypeToStructureType ( esriFieldType esriType )
        {
            switch ( esriType ) {
                case esriFieldType.esriFieldTypeBlob:
                    return StructureFieldType.Blob;
                case esriFieldType.esriFieldTypeSingle:
                    return StructureFieldType.Double;
                case esriFieldType.esriFieldTypeInteger:
                    return StructureFieldType.Integer;
                case esriFieldType.esriFieldTypeDate:
                    return StructureFieldType.Date;
                case esriFieldType.esriFieldTypeSmallInteger:
                    return StructureFieldType.ShortInteger;
                case esriFieldType.esriFieldTypeString:
                    return StructureFieldType.String;
                case esriFieldType.esriFieldTypeDouble:
                    return StructureFieldType.Double;
            }

            return StructureFieldType.None;
        }
    }
}
