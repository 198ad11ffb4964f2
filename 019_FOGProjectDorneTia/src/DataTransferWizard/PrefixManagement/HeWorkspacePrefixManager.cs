/*
 * Decides, for each structure element, which ID fields are renamed through which synonym
 * dictionary when importing with prefixes. CreateCorrespondingPrefixManager maps element names to
 * SynonymRule lists, tying an element's own ID, or its manhole references, to manhole or pipe
 * synonyms. Runoff-source elements go to a subclass hook, and unmatched elements fall back to the
 * base class. The protected properties fetch managers by element name through
 * GetCorrespondingPrefixManager, and the public properties expose each manager's ID synonym
 * dictionary.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer.PrefixManagement;
using System.Collections.Generic;

namespace FOG.Project.DorneTia.DataTransferWizard.PrefixManagement
{
    public abstract class HeWorkspacePrefixManager : WorkspacePrefixManager
    {
        /// <summary>
        /// Should return null for elements the subclass does not treat as runoff sources, so that
        /// the lookup chain can go on to the later checks.
        /// </summary>
        protected abstract ElementPrefixManager CreatePrefixManagerForRunoffSources(string fogElementName);

        protected HeWorkspacePrefixManager(IFogImportOptions importOptions, IFogStructure structure)
            : base(importOptions)
        {
            Structure = structure;
        }

        protected IFogStructure Structure { get; private set; }

        /// <summary>
        /// Each access goes through GetCorrespondingPrefixManager with the element name, so these
        /// properties return whatever manager the base class provides for that element.
        /// </summary>
        protected ElementPrefixManager CatchmentPrefixManager 
        {
            get { return GetCorrespondingPrefixManager(StructureConstants.Catchments.ELEMENT_NAME); }
        }

        protected ElementPrefixManager ConnectionPointPrefixManager 
        {
            get { return GetCorrespondingPrefixManager(StructureConstants.ConnectionPoints.ELEMENT_NAME); }
        }

        protected ElementPrefixManager BuildingPrefixManager 
        {
            get { return GetCorrespondingPrefixManager(HeStructureConstants.Buildings.ELEMENT_NAME); }
        }

        protected ElementPrefixManager GreenPrefixManager 
        {
            get { return GetCorrespondingPrefixManager(HeStructureConstants.Greens.ELEMENT_NAME); }
        }
        
        protected ElementPrefixManager RoadPrefixManager 
        {
            get { return GetCorrespondingPrefixManager(HeStructureConstants.Roads.ELEMENT_NAME); }
        }

        protected ElementPrefixManager WaterPrefixManager 
        {
            get { return GetCorrespondingPrefixManager(HeStructureConstants.Waters.ELEMENT_NAME); }
        }

        /// <summary>
        /// Exposes the catchment manager's ID synonyms. The properties below do the same for their
        /// own elements.
        /// </summary>
        public FOGStringSynonymDictionary<string> CatchmentSynonyms 
        {
            get { return CatchmentPrefixManager.IdSynonyms; }
        }

        public FOGStringSynonymDictionary<string> ConnectionPointSynonyms
        {
            get { return ConnectionPointPrefixManager.IdSynonyms; }
        }

        public FOGStringSynonymDictionary<string> BuildingSynonyms 
        {
            get { return BuildingPrefixManager.IdSynonyms; }
        }

        public FOGStringSynonymDictionary<string> GreenSynonyms 
        {
            get { return GreenPrefixManager.IdSynonyms; }
        }

        public FOGStringSynonymDictionary<string> RoadSynonyms 
        {
            get { return RoadPrefixManager.IdSynonyms; }
        }

        public FOGStringSynonymDictionary<string> WaterSynonyms 
        {
            get { return WaterPrefixManager.IdSynonyms; }
        }

        /// <summary>
        /// The order matters: basins and connection points are matched before the runoff hook, so a
        /// subclass cannot replace them. Orifices, outlets, pumps and weirs come after the hook, so
        /// a subclass returning a manager for those names would take precedence.
        /// </summary>
        protected override ElementPrefixManager CreateCorrespondingPrefixManager(string fogElementName)
        {
            // A basin ID is renamed with the manhole synonyms, so a basin gets the same new ID as
            // a manhole with the same old ID.
            if (fogElementName == HeStructureConstants.Basins.ELEMENT_NAME)
                return new ElementPrefixManager(new List<SynonymRule>
                {
                    new SynonymRule(HeStructureConstants.Basins.BASIN_ID, ManholeSynonyms)
                });
            
            // A connection point ID follows the pipe synonyms instead of having its own
            // dictionary.
            if (fogElementName == StructureConstants.ConnectionPoints.ELEMENT_NAME)
                return new ElementPrefixManager(new List<SynonymRule>
                {
                    new SynonymRule(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, PipeSynonyms)
                });
            
            ElementPrefixManager runoffSourceManager = CreatePrefixManagerForRunoffSources(fogElementName);
            if (runoffSourceManager != null)
                return runoffSourceManager;

            // An orifice's own ID follows the pipe synonyms, while its from and to references use
            // the manhole synonyms, so they stay consistent with the renamed manholes.
            if (fogElementName == HeStructureConstants.Orifices.ELEMENT_NAME)
                return new ElementPrefixManager(new List<SynonymRule>
                {
                    new SynonymRule(HeStructureConstants.Orifices.ORIFICE_ID, PipeSynonyms),
                    new SynonymRule(HeStructureConstants.Orifices.FROM_MANHOLE_ID, ManholeSynonyms),
                    new SynonymRule(HeStructureConstants.Orifices.TO_MANHOLE_ID, ManholeSynonyms)
                });

            // Outlets are renamed like manholes, through the manhole synonyms.
            if (fogElementName == HeStructureConstants.Outlets.ELEMENT_NAME)
                return new ElementPrefixManager(new List<SynonymRule>
                {
                    new SynonymRule(HeStructureConstants.Outlets.OUTLET_ID, ManholeSynonyms)
                });

            // Pumps follow the same pattern as orifices: own ID through pipe synonyms, and both
            // end references through manhole synonyms.
            if (fogElementName == StructureConstants.Pumps.ELEMENT_NAME)
                return new ElementPrefixManager(new List<SynonymRule>
                {
                    new SynonymRule(StructureConstants.Pumps.PUMP_ID, PipeSynonyms),
                    new SynonymRule(HeStructureConstants.Pumps.FROM_MANHOLE_ID, ManholeSynonyms),
                    new SynonymRule(HeStructureConstants.Pumps.TO_MANHOLE_ID, ManholeSynonyms)
                });

            // Weirs also follow this link pattern: pipe synonyms for their own ID and manhole
            // synonyms for both ends.
            if (fogElementName == HeStructureConstants.Weirs.ELEMENT_NAME)
                return new ElementPrefixManager(new List<SynonymRule>
                {
                    new SynonymRule(HeStructureConstants.Weirs.WEIR_ID, PipeSynonyms),
                    new SynonymRule(HeStructureConstants.Weirs.FROM_MANHOLE_ID, ManholeSynonyms),
                    new SynonymRule(HeStructureConstants.Weirs.TO_MANHOLE_ID, ManholeSynonyms)
                });
            
            // Any element not matched above gets the base class's manager.
            return base.CreateCorrespondingPrefixManager(fogElementName);
        }
    }
}
