/*
 * Abstract project base that sets the resource culture from the project type and builds a data
 * importer. The importer's element names are grouped into structure, site and auxiliary lists.
 * Native database import is left to subclasses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.Structure;
using Resources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.DorneTia
{
    [DebuggerDisplay("{ProjectType} project | {ProjectPath}")]
    public abstract class FOGHystemExtranProject : CalveNia
    {
        public abstract void ImportNativeDatabase(string filePath, ImportDataTransferMode mode,
                                                  IEnumerable<HeNativeImportSection> sections);
        
        public override void UpdateProjectUiCulture()
        {
            Resources.Culture = FogCultureProvider.GetUiCultureForProject(ProjectType);
        }

        /// <summary>
        /// Each read builds a new importer with new name lists. Connection points are imported
        /// alongside the structure elements.
        /// </summary>
        public override ICalveNiaDataImporter DataTransferer
        {
            get
            {
                IList<string> structureNames = Structure.GetElementNamesByClassType(ObjectClassType.Structure);
                structureNames.Add(StructureConstants.ConnectionPoints.ELEMENT_NAME);

                IList<string> siteNames = Structure.GetElementNamesByClassType(ObjectClassType.Site);
                // Catchment element names are appended to the site list, so catchments are
                // imported with the sites.
                Array.ForEach(Structure.Catchment.FOGCatchmentElementNames, siteNames.Add);
                
                // Auxiliary tables: runoff parameters, soil types, pollutants, streets, rain gauge
                // and subcatchments.
                IList<string> auxiliaryTableImportNames = new List<string>();
                auxiliaryTableImportNames.Add(HeStructureConstants.RunoffParameters.ELEMENT_NAME);
                auxiliaryTableImportNames.Add(HeStructureConstants.SoilTypes.ELEMENT_NAME);
                auxiliaryTableImportNames.Add(HeStructureConstants.Pollutants.ELEMENT_NAME);
                auxiliaryTableImportNames.Add(HeStructureConstants.Streets.ELEMENT_NAME);
                auxiliaryTableImportNames.Add(HeStructureConstants.Raingauge.ELEMENT_NAME);
                auxiliaryTableImportNames.Add(HeStructureConstants.Subcatchments.ELEMENT_NAME);
                
                return new HeProjectDataImporter
                       {
                           Project = this,
                           StructureNames = structureNames,
                           SiteNames = siteNames,
                           AuxiliaryTableImportNames = auxiliaryTableImportNames,
                       };
            }
        }
    }
}
