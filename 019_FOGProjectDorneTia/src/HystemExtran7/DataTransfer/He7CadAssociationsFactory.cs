using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransfer.Importers;

namespace FOG.Project.HystemExtran7.DataTransfer
{
    /// <summary>
    /// Which CAD drawing layers fill which area datasets of a HystemExtran 7 project: an area
    /// dataset takes the polygons of a layer of the drawing's "Polygon" class; the polygons bring
    /// their shapes only.
    /// </summary>
    public sealed class He7CadAssociationsFactory : HeCadAssociationsFactory
    {
        public He7CadAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
        }

        protected override SmartImporter InstantiateImporter()
        {
            return new He7CadImporter(Structure, this);
        }

        /// <summary>
        /// Rules of an area element: polygons of the drawing's polygon class, no field filled from
        /// the drawing.
        /// </summary>
        private void AddPolygonRules(string elementName)
        {
            var associations = new HeTableAssociations(elementName, Structure) { ContentType = (short)ImportContentType.Polygons };
            associations.AddMainTable(HeImportWorkspaceLayer.CAD_POLYGON_CLASS_NAME,
                new TableFieldAssociations(elementName, HeImportWorkspaceLayer.CAD_POLYGON_CLASS_NAME, Structure));
            m_tableAssotiations.Add(elementName, associations);
        }

        protected override void CreateCatchmentTableRules()
        {
            AddPolygonRules(StructureConstants.Catchments.ELEMENT_NAME);
        }

        /// <summary>
        /// Sanitary catchments are catchments of the sanitary type in the one catchment dataset,
        /// so they have no rules of their own.
        /// </summary>
        protected override void CreateSanitaryCatchmentTableRules()
        {
        }

        protected override void CreateBuildingTableRules()
        {
            AddPolygonRules(He7StructureConstants.Buildings.ELEMENT_NAME);
        }

        protected override void CreateRoadTableRules()
        {
            AddPolygonRules(He7StructureConstants.Roads.ELEMENT_NAME);
        }

        /// <summary>
        /// The green areas.
        /// </summary>
        protected override void CreateGridTableRules()
        {
            AddPolygonRules(He7StructureConstants.Greens.ELEMENT_NAME);
        }

        protected override void CreateWaterTableRules()
        {
            AddPolygonRules(He7StructureConstants.Waters.ELEMENT_NAME);
        }

        /// <summary>
        /// Point sources are points and connection points lines; the CAD import reads polygons
        /// only, so they have no rules.
        /// </summary>
        protected override void CreateSanitaryTableRules()
        {
        }

        protected override void CreateConnectionPointTableRules()
        {
        }
    }

    /// <summary>
    /// Imports the areas of a CAD drawing into a HystemExtran 7 project, and the catchments of a
    /// GIPS drawing with their pipes.
    /// </summary>
    public sealed class He7CadImporter : HeCadImporter
    {
        public He7CadImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
            : base(structure, associationsFactory)
        {
            StructureAdapter = new He7StructureAdapterForSmartImporter();
        }

        /// <summary>
        /// Catchments take their values as they come.
        /// </summary>
        protected override void CatchmentCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer)
        {
        }

        /// <summary>
        /// The one catchment dataset takes the GIPS catchments of every pipe.
        /// </summary>
        protected override TargetCatchmentDataset[] InitializeCatchmentDatasets()
        {
            return new TargetCatchmentDataset[]
                   {
                       new He7CatchmentDataset
                       {
                           CatchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME],
                           ImportOptions = m_options,
                           Connections = Connections,
                           CalculationSpatialReference = Structure.CalculationSpatialReference,
                           ConnectionPointDataset = ConnectionPointDataset,
                           PerviousAreaFieldIndex = m_perviousAreaFieldIndex
                       }
                   };
        }

        protected override int GetTargetCatchmentDatasetIndexForExternalArea(ImportPipeInfo pipe)
        {
            return 0;
        }

        /// <summary>
        /// A GIPS catchment drains to its pipe's sewer; a HystemExtran 7 catchment keeps no
        /// pervious area.
        /// </summary>
        private sealed class He7CatchmentDataset : TargetSurfaceCatchmentDataset
        {
            protected override void SetCatchmentValues(IFeatureBuffer catchmentBuffer, ImportPipeInfo pipe, IFogElement catchmentElement, double perviousArea)
            {
                catchmentElement.SetRowValue(catchmentBuffer, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME, (short)((HeImportPipeInfo)pipe).Type);
            }
        }
    }
}
