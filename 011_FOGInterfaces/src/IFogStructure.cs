/*
 * Central project structure over the elements of the FOG dataset, built on
 * IFogDbContext<IFogElement>. It ties the element set to the extension, the project and the ArcGIS
 * application. It exposes the subsystems that work on those elements: network, catchment engine,
 * runoff layers, simulation, topology, special objects, time series, validators and editors. It
 * also clears the database, looks up elements by database name or class type, and holds the
 * spatial reference used for calculation.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    /// <summary>
    /// FogStructure manages all elements in the FOGDB dataset, all items inside a datasource
    /// in ArcCatalog. The Structure can load, store or manipulate the elements.
    /// </summary> 
    public interface IFogStructure : IFogDbContext<IFogElement>
    {
        IFogExtension Extension { get; }
        ICalveNia Project { get; }
        IApplication Application { get; }
        IFOGMenu GetMenu(string name);

        IFogObjectGroupFactory ObjectGroupFactory { get; }

        /// <summary>
        /// Starts group editing of the elements that allow it.
        /// </summary>
        IFogGroupEditingContext StartGroupEditing();
        IFogNetwork Network { get; }
        /// <summary>
        /// Typed as the shared source-or-consumer engine, so callers see only the operations common
        /// to both sides.
        /// </summary>
        IFogSourceOrConsumerAreasEngine Catchment { get; }
        IFogRunoffDataset RunoffDataset { get; }
        IFogSimulation Simulation { get; }
        IFogTopology Topology { get; }
        IFOGSpecificObjectsCollection CrossingSections { get; }
        IFOGSpecificObjectsCollection TabularData { get; }
        IFOGTimeSeriesSet TimeSeriesSet { get; }
        IFOGLongitudinalSectionCollection LongitudinalSections { get; }
        IFOGBaseValuesManager ValuesManager { get; }
        IFogValidators Validators { get; }
        ILongitudinalProfileValuesProvider ProfileValuesProvider { get; }

        IList<string> DefaultPermanentTableNames { get; }
        void ClearDatabase();
        /// <summary>
        /// The overload takes an explicit table list plus a flag, while the parameterless one takes
        /// neither.
        /// </summary>
        void ClearDatabase(IList<string> tables, bool isKeep);

        IRasterLayer RasterLayer { get; }
        /// <summary>
        /// Settable, unlike most members here, so the calculation spatial reference can be replaced
        /// at run time.
        /// </summary>
        ISpatialReference CalculationSpatialReference { get; set; }

        IFOGNamedListsContainer<string> SelectableLayerCases { get; }
        IFOGNamedListsContainer<string> IdentifiableLayerCases { get; }

        IFogElement GetElementByDatabaseName(string databaseName);
        IFogConnectableAreaTypesCollection RunoffAreaTypes { get; }
        IFogTimeSeriesDescriptions SimulationTimeSeriesTypes { get; }

        IExternalDbFieldNames ExternalDBFieldNames { get; }

        IFogItemEditors Editors { get; }
        /// <summary>
        /// Returns element names, not elements, for the given geodatabase object class type.
        /// </summary>
        IList<string> GetElementNamesByClassType(ObjectClassType classType);
        IFogNamingPolitics NamingPolitics { get; }
        IFogParameterSetManager ParameterSetManager { get; }
    }
}
