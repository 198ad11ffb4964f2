using ESRI.ArcGIS.Carto;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Provides the database field name as it is.
    /// </summary>
    class DatabaseFieldNameProvider : IFieldNameProvider
    {
        public string FieldIdentifier { get; set; }

        /// <summary>
        /// The element is ignored; the stored name is returned unchanged.
        /// </summary>
        public string ToQualifiedDatabaseFieldName(IFogElement targetElement)
        {
            return FieldIdentifier;
        }
    }

    /// <summary>
    /// Translates an internal field name to the database field name of the element.
    /// </summary>
    class InternalFieldNameProvider : IFieldNameProvider
    {
        public string FieldIdentifier { get; set; }

        /// <summary>
        /// Joined tables need the qualified name; without a join the plain name found for the
        /// element is used.
        /// </summary>
        public string ToQualifiedDatabaseFieldName(IFogElement targetElement)
        {
            IFeatureLayer layer = targetElement.ESRIFeatureLayer;

            // A layer that is not an IDisplayRelationshipClass, or has no relationship class,
            // counts as having no join.
            if ((layer is IDisplayRelationshipClass) &&
                ((IDisplayRelationshipClass) layer).RelationshipClass != null)
            {
                return targetElement.Fields.GetQualifiedESRIName(FieldIdentifier);
            }
            return targetElement.Fields.FindESRIName(FieldIdentifier);
        }
    }
}
