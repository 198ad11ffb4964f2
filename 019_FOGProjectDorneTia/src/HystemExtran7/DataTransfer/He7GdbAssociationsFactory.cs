using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7.DataTransfer
{
    /// <summary>
    /// Which columns of the datasets of a HystemExtran geodatabase fill which fields of the
    /// project: each dataset of the project takes the source dataset of its English name, a field
    /// the source column of its name written in capitals (the ID the column "ID"), or of its own
    /// name.
    /// </summary>
    public sealed class He7GdbAssociationsFactory : HeGdbAssociationsFactory
    {
        public He7GdbAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
            CreateManholeTableRules();
            CreatePipeTableRules();
            CreateWeirTableRules();
            CreatePumpTableRules();
            CreateOrificeTableRules();
            CreateBasinTableRules();
            CreateOutletTableRules();
            CreateCatchmentTableRules();
            CreateSanitaryCatchmentTableRules();
            CreateConnectionPointTableRules();
            CreateBuildingsTableRules();
            CreateRoadTableRules();
            CreateGreenTableRules();
            CreateWaterTableRules();
            CreateSanitaryTableRules();
            CreateSubcatchmentTableRules();
            CreateConnectionTableTableRules();
        }

        protected override SmartImporter InstantiateImporter()
        {
            return new He7GdbImporter(Structure, this);
        }

        /// <summary>
        /// Rules of an element: every field of the element is filled from the source column of
        /// its name in capitals or of its own name; the ID field also from "ID".
        /// </summary>
        private void AddElementRules(string elementName, string sourceTableName)
        {
            IFogElement element = Structure[elementName];
            var associations = new HeTableAssociations(elementName, Structure);
            associations.ContentType = element.IsFeatureClass
                                           ? (short)ImportedDataset.ConvertShapeType(element.ESRIFeatureClass.ShapeType)
                                           : (short)ImportContentType.Table;
            var fields = new TableFieldAssociations(elementName, sourceTableName, Structure);
            string idField = element.Fields.IDFieldName;
            foreach (string field in element.Fields.Cast<IFogField>().Select(field => field.InternalName).Distinct())
            {
                if (field == idField)
                {
                    fields.Add(field, "ID", field.ToUpperInvariant(), field);
                }
                else
                {
                    fields.Add(field, field.ToUpperInvariant(), field);
                }
            }
            associations.AddMainTable(sourceTableName, fields);
            m_tableAssotiations.Add(elementName, associations);
        }

        protected override void CreateManholeTableRules()
        {
            AddElementRules(StructureConstants.Manholes.ELEMENT_NAME, "Manhole");
        }

        protected override void CreatePipeTableRules()
        {
            AddElementRules(StructureConstants.Pipes.ELEMENT_NAME, "Pipe");
        }

        protected override void CreateWeirTableRules()
        {
            AddElementRules(He7StructureConstants.Weirs.ELEMENT_NAME, "Weir");
        }

        protected override void CreatePumpTableRules()
        {
            AddElementRules(StructureConstants.Pumps.ELEMENT_NAME, "Pump");
        }

        protected override void CreateOrificeTableRules()
        {
            AddElementRules(He7StructureConstants.Orifices.ELEMENT_NAME, "Orifice");
        }

        protected override void CreateBasinTableRules()
        {
            AddElementRules(He7StructureConstants.Basins.ELEMENT_NAME, "Basin");
        }

        protected override void CreateCatchmentTableRules()
        {
            AddElementRules(StructureConstants.Catchments.ELEMENT_NAME, "Catchment");
        }

        /// <summary>
        /// Sanitary catchments are catchments of the sanitary type in the one catchment dataset,
        /// so they have no rules of their own.
        /// </summary>
        protected override void CreateSanitaryCatchmentTableRules()
        {
        }

        protected override void CreateConnectionPointTableRules()
        {
            AddElementRules(StructureConstants.ConnectionPoints.ELEMENT_NAME, "ConnectionPoint");
        }

        protected override void CreateBuildingsTableRules()
        {
            AddElementRules(He7StructureConstants.Buildings.ELEMENT_NAME, "Building");
        }

        protected override void CreateRoadTableRules()
        {
            AddElementRules(He7StructureConstants.Roads.ELEMENT_NAME, "Road");
        }

        protected override void CreateGreenTableRules()
        {
            AddElementRules(He7StructureConstants.Greens.ELEMENT_NAME, "Green");
        }

        protected override void CreateWaterTableRules()
        {
            AddElementRules(He7StructureConstants.Waters.ELEMENT_NAME, "Water");
        }

        protected override void CreateSanitaryTableRules()
        {
            AddElementRules(He7StructureConstants.PointSources.ELEMENT_NAME, "PointSource");
        }
    }

    /// <summary>
    /// Imports a HystemExtran geodatabase into a HystemExtran 7 project.
    /// </summary>
    public sealed class He7GdbImporter : HeGdbImporter
    {
        public He7GdbImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
            : base(structure, associationsFactory)
        {
        }

        protected override bool IsPipeStructure(IFogElement fogElement)
        {
            string name = fogElement.InternalName;
            return name == He7StructureConstants.Weirs.ELEMENT_NAME || name == StructureConstants.Pumps.ELEMENT_NAME ||
                   name == He7StructureConstants.Orifices.ELEMENT_NAME;
        }

        /// <summary>
        /// Areas take their values as they come.
        /// </summary>
        protected override bool RunoffSourceCustomAction(IFogElement areaElement, IFeatureBuffer featureBuffer)
        {
            return true;
        }

        /// <summary>
        /// Rain gauges take their values as they come.
        /// </summary>
        protected override bool RaingaugeCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer)
        {
            return true;
        }
    }

    /// <summary>
    /// Every source database type is read with the geodatabase rules.
    /// </summary>
    public sealed class He7FieldNamesAssociations : FieldNamesAssociations
    {
        public He7FieldNamesAssociations(IFogStructure structure)
            : base(structure)
        {
        }

        protected override void InitializeAssociationFactories()
        {
            m_associationsFactories.DefaultAssotiations = new He7GdbAssociationsFactory(Structure);
        }
    }
}
