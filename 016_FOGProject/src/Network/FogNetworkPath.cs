/*
 * Path model for the network. FogNetworkPath holds ordered manhole and pipe lists, and the
 * manhole, pipe and structure classes implement the path interfaces, each adding a structure array
 * or type plus an IFogRow. The lists and arrays are created in the constructors and cannot be
 * replaced, only filled.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Network
{
    internal sealed class FogNetworkPath : IFogNetworkPath
    {
        public FogNetworkPath()
        {
            Manholes = new List<IFogNetworkPathManhole>();
            Pipes = new List<IFogNetworkPathPipe>();
        }

        #region Implementation of IFogNetworkPath

        public IList<IFogNetworkPathManhole> Manholes { get; private set; }
        public IList<IFogNetworkPathPipe> Pipes { get; private set; }
        #endregion
    }

    internal sealed class FogBaseNetworkPathManhole : NetworkManhole,
        IFogNetworkPathManhole
    {
        /// <summary>
        /// Passes the id and oid on to NetworkManhole and starts with an empty structure array.
        /// </summary>
        public FogBaseNetworkPathManhole(string id, int oid)
            : base(id, oid)
        {
            Structures = new FogNetworkPathStructureArray();
        }

        #region Implementation of IFogNetworkPathManhole

        public IFogNetworkPathStructureArray Structures { get; private set; }

        public IFogRow Row { get; set; }
        #endregion
    }


    internal sealed class FogBaseNetworkPathPipe : NetworkPipe,
        IFogNetworkPathPipe
    {
        public FogBaseNetworkPathPipe(string id, int oid, string fromManholeId, string toManholeId)
            : base(id, oid, fromManholeId, toManholeId)
        {
            Structures = new FogNetworkPathStructureArray();
        }

        public IFogNetworkPathStructureArray Structures { get; private set; }
        /// <summary>
        /// Swaps the from and to manhole ids in place, so calling it twice restores the original
        /// direction.
        /// </summary>
        public void InvertOrientation()
        {
            string mfrom = FromManholeID;
            FromManholeID = ToManholeID;
            ToManholeID = mfrom;
        }

        public IFogRow Row { get; set; }
    }

    /// <summary>
    /// Holds a structure's id, oid and type string; the constructor leaves Row unset.
    /// </summary>
    internal sealed class FogBaseNetworkPathStructure : IFogNetworkPathStructure
    {
        public FogBaseNetworkPathStructure(string id, int oid, string structureType)
        {
            ID = id;
            OID = oid;
            Type = structureType;
        }
        #region Implementation of IFogNetworkPathStructure

        public string ID { get; set; }
        public int OID { get; set; }
        public string Type { get; set; }

        public IFogRow Row { get; set; }
        #endregion
    }
}
