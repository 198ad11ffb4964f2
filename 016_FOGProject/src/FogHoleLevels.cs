/*
 * Declares the data contracts for manhole levels and for the parameters of new manholes and pipes
 * along a network path. The path interface holds path-wide values, such as length, diameter, start
 * and end level and slope, together with lists of manhole levels and pipe lengths. Its two Create
 * methods hand out the per-pipe and per-manhole parameter objects. Each level pairs a height with
 * a fogMeasurementTypes status.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using ISimplifiedRowName = FOG.Interfaces.ISimplifiedRowName;
using SimplifiedRowName = FOG.Project.Catchment.Assignment.Manual.SimplifiedRowName;

namespace FOG.Project
{
    public interface ILevelInManhole
    {
        /// <summary>
        /// The level is nullable, so a level with no value is held as null and not as a sentinel
        /// number.
        /// </summary>
        double? Level { get; set; }
        fogMeasurementTypes Status { get; set; }

        /// <summary>
        /// There are two checks, one that also involves Status and one that ignores it; their rules
        /// are set by the implementations.
        /// </summary>
        bool IsLevelDefined();
        bool IsLevelDefinedIgnoreStatus();
    }

    public interface IManholeLevels
    {
        double? TopLevel { get; set; }
        fogMeasurementTypes TopStatus { get; set; }

        double? BottomLevel { get; set; }
        fogMeasurementTypes BottomStatus { get; set; }

        bool IsBottomLevelDefined();
        bool IsBottomLevelDefinedIgnoreStatus();
    }

    public interface INewManholeParameters
    {
        short Type { get; set; }
        double Level { get; set; }

        IFogRow ManholePrototype { get; set; }
    }

    public interface INewNetworkPathParameters
    {
        /// <summary>
        /// This list is getter-only, so callers fill the returned list and cannot replace it; the
        /// same holds for PipeLengths.
        /// </summary>
        IList<IManholeLevels> ManholeLevelsCollection { get; }
        IList<double>         PipeLengths             { get; }

        double TotalLength      { get; set; }
        double Diameter         { get; set; }
        double StartLevel       { get; set; }
        double EndLevel         { get; set; }
        short  Type             { get; set; }
        string SubType          { get; set; }
        bool   Design           { get; set; }
        double BelowTerrain     { get; set; }
        double Slope            { get; set; }
        double PreciseSlope     { get; set; }

        IFogRow ManholePrototype { get; set; }

        /// <summary>
        /// Takes the index of one pipe on the path, while the manhole counterpart below takes no
        /// index.
        /// </summary>
        INewPipeParameters    CreatePipeParameters   ( int pipeIndex );
        INewManholeParameters CreateManholeParameters();
    }

    /// <summary>
    /// Holds the per-pipe values; unlike the path level, each end of the pipe carries its own
    /// measurement status.
    /// </summary>
    public interface INewPipeParameters
    {
        double Diameter     { get; set; }
        double FromLevel    { get; set; }
        double ToLevel      { get; set; }
        fogMeasurementTypes FromStatus { get; set; }
        fogMeasurementTypes ToStatus   { get; set; }
        double Length       { get; set; }
        short  Type         { get; set; }
        bool   Design       { get; set; }
        double Slope        { get; set; }
        double PreciseSlope { get; set; }
    }
}
