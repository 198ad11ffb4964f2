using System;

using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Values are powers of two so options can be combined, e.g. Network | Terrain is 9.
    /// </summary>
    [Flags]
    internal enum HeImportOptions
    {
        Network = 1,
        Area = 2,
        Gips = 4,
        Terrain = 8
    }

    public interface IHeBatchCatchmentAssigner : IHeBatchRunoffSourceAssigner
    {
        IAutomaticCatchmentAssigningOptions Options
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Interface that defines the behaviour of an entity used for assigning catchments.
    /// </summary>
    public interface IHeCatchmentClassAssigner
    {
        /// <summary>
        /// Fills Results from the given connection table rows using the properties below.
        /// </summary>
        void AssignCatchments(IFogConnectionTableRowCollection connectionTableRowCollection);

        IFogElement CatchmentElement
        {
            get;
            set;
        }

        IFogElement ConnectionPointElement
        {
            get;
            set;
        }

        IFogStructure Structure
        {
            get;
            set;
        }

        /// <summary>
        /// Selects sanitary rather than storm catchments for assignment.
        /// </summary>
        bool IsSanitaryCatchment
        {
            get;
            set;
        }

        /// <summary>
        /// Limits how far a catchment may lie from a connection point when assigning.
        /// </summary>
        double MaxDistance
        {
            get;
            set;
        }

        IHeRunoffSourceClassAssignerResults Results
        {
            get;
        }

        IAutomaticCatchmentAssigningOptions Options
        {
            get;
            set;
        }

        IFogProgressBar AuxiliaryProgressBar
        {
            get;
            set;
        }
    }
}

namespace FOG.Project.DorneTia.Catchment.Assign
{
    /// <summary>
    /// Interface that defines the behaviour of a simplified object used for assigning areas
    /// to connections.
    /// </summary>
    public interface IHeSimplifiedConnectionForAssignment
    {
        string Id { get; set; }
        HeSewerType SewerType { get; set; }
        /// <summary>
        /// Geometry used for spatial matching between areas and connections.
        /// </summary>
        ESRI.ArcGIS.Geometry.IGeometry Shape { get; set; }
    }

    /// <summary>
    /// Interface that defines the behaviour of a simplified connection point
    /// together with its distance.
    /// </summary>
    public interface IHeSimplifiedConnectionPointDistance
    {
        string Id { get; set; }
        HeSewerType SewerType { get; set; }
        /// <summary>
        /// Distance from the runoff source to this connection point, used to rank candidates.
        /// </summary>
        double Distance { get; set; }
    }

    /// <summary>
    /// Interface that defines the behaviour of an entity that represents a
    /// simplified collection of connection points.
    /// </summary>
    public interface IHeSimplifiedConnectionsCollection
    {
        /// <summary>
        /// Adds an inlet to the collection.
        /// </summary>
        /// <param name="inlet">Inlet to be added.</param>
        void Add(IHeSimplifiedConnectionForAssignment inlet);

        /// <summary>
        /// Gets the connection point by it's id.
        /// </summary>
        /// <param name="inletId"></param>
        /// <returns></returns>
        IHeSimplifiedConnectionForAssignment GetConnectionPointById(string inletId);
    }

    /// <summary>
    /// Interface that defines the behaviour of a simplified <see cref="IFogRunoffSource"/>.
    /// </summary>
    public interface IHeSimplifiedRunoffSource
    {
        string AreaId { get; set; }
        ESRI.ArcGIS.Geometry.IGeometry Geometry { get; set; }
        IFogRunoffSourceAreaType AreaType { get; set; }
        /// <summary>
        /// Set when the area produces no runoff.
        /// </summary>
        bool NoRunoff { get; set; }
        HeSewerType SewerType { get; set; }
    }
}
