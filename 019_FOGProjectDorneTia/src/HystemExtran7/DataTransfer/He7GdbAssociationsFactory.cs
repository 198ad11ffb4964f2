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
            AddElementRules(He7StructureConstants.Raingauge.ELEMENT_NAME, "Raingauge");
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
            StructureAdapter = new He7StructureAdapterForSmartImporter();
            CrossSectionAreaUpdater = new FOG.Project.DorneTia.Objects.HeCrossSectionAreaUpdater
                                      {
                                          PipeElement = structure[StructureConstants.Pipes.ELEMENT_NAME],
                                          AreaCalculator = new He7CrossSectionAreaCalculator(() => structure[StructureConstants.Pipes.ELEMENT_NAME])
                                      };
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
    /// CAD drawings are read with the CAD rules, every other source database type with the
    /// geodatabase rules.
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
            m_associationsFactories.Add((int)ImportWorkspaceType.CAD, new He7CadAssociationsFactory(Structure));
        }
    }
}

namespace FOG.Project.HystemExtran7.DataTransfer
{
    using System.Collections.Generic;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;
    using FOG.Project.DorneTia;
    using FOG.Project.DorneTia.DataTransfer.Importers;
    using FOG.Project.DorneTia.DataTransferWizard.Importers;

    /// <summary>
    /// What the import needs to know of the special structures of a HystemExtran 7 network: the
    /// weirs, pumps and orifices lie on pipes and carry their IDs, the basins and outlets lie on
    /// manholes and carry theirs.
    /// </summary>
    public sealed class He7StructureAdapterForSmartImporter : HeStructureAdapterForSmartImporter
    {
        public override HeSmartImporter.PipeStructure ReadPipeStructure(IFogElement fogElement, IFeatureBuffer featureBuffer)
        {
            return new HeSmartImporter.PipeStructure
                   {
                       Id = System.Convert.ToString(fogElement.GetRowValue(featureBuffer, fogElement.Fields.IDFieldName)),
                       Type = ((HeCoreObjectGroupFactory)Structure.ObjectGroupFactory).GetStructureTypeForElement(fogElement),
                       FromManholeId = fogElement.GetRowValue<string>(featureBuffer, He7StructureConstants.Weirs.FROM_MANHOLE_ID),
                       ToManholeId = fogElement.GetRowValue<string>(featureBuffer, He7StructureConstants.Weirs.TO_MANHOLE_ID)
                   };
        }

        public override void DeleteManholeStructures(Dictionary<HeManholeType, HashSet<string>> structuresToDelete)
        {
            foreach (KeyValuePair<HeManholeType, HashSet<string>> structures in structuresToDelete)
            {
                if (structures.Value.Count == 0)
                {
                    continue;
                }
                if (structures.Key != HeManholeType.Basin && structures.Key != HeManholeType.NormalManhole)
                {
                    DeleteElementOldStructures(Structure[He7StructureConstants.Outlets.ELEMENT_NAME], structures.Value);
                }
                if (structures.Key == HeManholeType.Basin || structures.Key == HeManholeType.OutletAndBasin ||
                    structures.Key == HeManholeType.OneWayOutletAndBasin)
                {
                    DeleteElementOldStructures(Structure[He7StructureConstants.Basins.ELEMENT_NAME], structures.Value);
                }
            }
        }

        public override void DeletePipeStructures(Dictionary<HePipeStructureType, HashSet<string>> structuresToDelete)
        {
            foreach (KeyValuePair<HePipeStructureType, HashSet<string>> structures in structuresToDelete)
            {
                string elementName = ElementOf(structures.Key);
                if (elementName != null && structures.Value.Count > 0)
                {
                    DeleteElementOldStructures(Structure[elementName], structures.Value);
                }
            }
        }

        /// <summary>
        /// A HystemExtran 7 project keeps no flow or level controllers.
        /// </summary>
        public override void DeleteQControllers(HashSet<string> qControllersToDelete)
        {
        }

        /// <summary>
        /// A HystemExtran 7 project keeps no flow or level controllers.
        /// </summary>
        public override void DeleteHControllers(HashSet<string> hControllersToDelete)
        {
        }

        /// <summary>
        /// The element of the structure type, when the import takes it.
        /// </summary>
        public override string GetLayerNameIfExists(HePipeStructureType structureType, IDictionary<string, ICalveNiaTableImportInfo> m_sourceTables)
        {
            string elementName = ElementOf(structureType);
            return elementName != null && m_sourceTables.ContainsKey(elementName) ? elementName : null;
        }

        /// <summary>
        /// A basin starts filled at least to the bottom of its manhole.
        /// </summary>
        public override void AdjustBasinLevels(IFogElement basinElement, IFeatureBuffer featureBuffer)
        {
            double? start = basinElement.GetNullableRowValue<double>(featureBuffer, He7StructureConstants.Basins.START_WATER_LEVEL);
            string manholeId = System.Convert.ToString(basinElement.GetRowValue(featureBuffer, basinElement.Fields.IDFieldName));
            if (!start.HasValue || string.IsNullOrEmpty(manholeId))
            {
                return;
            }
            IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IRow manhole = FOG.Project.HystemExtran7.Catchment.He7Connections.FindArea(manholes, manholeId);
            double? bottom = manhole == null ? null : manholes.GetNullableRowValue<double>(manhole, StructureConstants.Manholes.BOTTOM_LEVEL);
            if (bottom.HasValue && start.Value < bottom.Value)
            {
                basinElement.SetRowValue(featureBuffer, He7StructureConstants.Basins.START_WATER_LEVEL, bottom.Value);
            }
        }

        private static string ElementOf(HePipeStructureType structureType)
        {
            switch (structureType)
            {
                case HePipeStructureType.Weir:
                    return He7StructureConstants.Weirs.ELEMENT_NAME;
                case HePipeStructureType.Pump:
                    return StructureConstants.Pumps.ELEMENT_NAME;
                case HePipeStructureType.Orifice:
                    return He7StructureConstants.Orifices.ELEMENT_NAME;
                default:
                    return null;
            }
        }
    }
}
