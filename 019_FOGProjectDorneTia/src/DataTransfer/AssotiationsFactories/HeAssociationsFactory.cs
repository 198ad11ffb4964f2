/*
 * Lazily builds and registers association settings for a table the first time it is looked up by
 * name, taking the content type from the table's shape type when the structure element is a
 * feature class.
 */
using FOG.Project.DataTransfer;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.DataTransfer.AssotiationsFactories
{
    public abstract class HeAssociationsFactory : AssociationsFactory
    {
        protected HeAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
        }

        public override ITableAssociations this[string tableName]
        {
            get
            {
                // On a miss, a new association is built from the structure element and handed to
                // AddAssociation; later lookups read m_tableAssotiations directly.
                if (!m_tableAssotiations.ContainsKey(tableName))
                {
                    TableAssociations assotiation =
                        new TableAssociations(tableName, Structure);

                    IFogElement element = Structure[tableName];

                    // Non-feature tables get ContentType.Unknown; the enum value is narrowed
                    // through int to short to fit the property.
                    assotiation.ContentType =
                        (short)
                        (element.IsFeatureClass
                            ? (int)ImportedDataset.ConvertShapeType(element.ESRIFeatureClass.ShapeType)
                            : (int)ContentType.Unknown);

                    this.AddAssociation(assotiation);
                    return assotiation;
                }

                return m_tableAssotiations[tableName];
            }
        }
    }
}
