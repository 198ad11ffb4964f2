/*
 * Builds network-path pipe, manhole and structure entries from geodatabase features, and copies
 * existing entries. Field positions for the manhole ID, pipe ID and from/to manhole IDs are
 * resolved once in the constructor and reused for every feature. Pipe and manhole entries carry a
 * row created by their element and filled from the feature's buffer. Structure entries carry only
 * the ID, the OID and the element's internal name. Copies reuse the source's row instead of
 * building a new one, and the integrity update does nothing.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.Network
{
    /// <summary>
    /// Class that creates and updates objects which are used when tracing connected network
    /// </summary>
    public sealed class FogBaseNetworkPathConverter : IFogNetworkPathConverter
    {
        private readonly IFogElement  m_pipeElement;
        private readonly IFogElement  m_manholeElement;

        /// <summary>
        /// These indexes are resolved once against the two elements' field sets, so they only fit
        /// features from those same elements' tables.
        /// </summary>
        private readonly int m_manholeIdFieldIndex;
        private readonly int m_pipeIdFieldIndex;
        private readonly int m_pipeFromIdFieldIndex;
        private readonly int m_pipeToIdFieldIndex;

        public FogBaseNetworkPathConverter(IFogElement pipeElement, IFogElement manholeElement)
        {
            m_pipeElement = pipeElement;
            m_manholeElement = manholeElement;

            m_manholeIdFieldIndex = manholeElement.Fields.FindESRIIndex(StructureConstants.Manholes.MANHOLE_ID);

            m_pipeIdFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.PIPE_ID);
            m_pipeFromIdFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_MANHOLE_ID);
            m_pipeToIdFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.TO_MANHOLE_ID);
        }

        public IFogNetworkPathPipe CreatePipeEntry(IFeature pipeFeature)
        {
            // The `as string` cast yields null for a non-string value such as DBNull, so a pipe
            // with an empty ID field gets a null ID.
            string id = pipeFeature.GetRowValue(m_pipeIdFieldIndex) as string;
            
            string fromId = pipeFeature.GetRowValue(m_pipeFromIdFieldIndex) as string;
            string toId = pipeFeature.GetRowValue(m_pipeToIdFieldIndex) as string;

            // The row is keyed by the feature OID and gets its values from the feature's buffer,
            // so the entry keeps a snapshot of all attributes.
            IFogRow row = m_pipeElement.CreateRow(pipeFeature.OID);
            row.FromRowBuffer(pipeFeature);
            return new FogBaseNetworkPathPipe(id, pipeFeature.OID, fromId, toId)
            {
                Row = row,
            };
        }

        public IFogNetworkPathManhole CreateManholeEntry(IFeature manholeFeature)
        {
            string id = manholeFeature.GetRowValue(m_manholeIdFieldIndex) as string;

            IFogRow row = m_manholeElement.CreateRow(manholeFeature.OID);
            row.FromRowBuffer(manholeFeature);
            return new FogBaseNetworkPathManhole(id, manholeFeature.OID)
            {
                Row = row,
            };
        }

        /// <summary>
        /// The copy shares the same Row reference when the source implements IFogRowAssociated;
        /// otherwise its Row is null.
        /// </summary>
        public IFogNetworkPathManhole CreateManholeEntryCopy(IFogNetworkPathManhole manholeEntry)
        {
            return new FogBaseNetworkPathManhole(manholeEntry.ID, manholeEntry.OID)
            {
                Row = manholeEntry is IFogRowAssociated ? ((IFogRowAssociated) manholeEntry).Row : null,
            };
        }

        public IFogNetworkPathPipe CreatePipeEntryCopy(IFogNetworkPathPipe pipeEntry)
        {
            return new FogBaseNetworkPathPipe(pipeEntry.ID, pipeEntry.OID, pipeEntry.FromManholeID, pipeEntry.ToManholeID)
            {
                Row = pipeEntry is IFogRowAssociated ? ((IFogRowAssociated)pipeEntry).Row : null,
            };
        }

        /// <summary>
        /// The ID field is looked up by name on each call, because the element is supplied per call
        /// rather than fixed in the constructor.
        /// </summary>
        public IFogNetworkPathStructure CreateStructureEntry(IFeature structureFeature, IFogElement structureElement)
        {
            string buildingId = structureFeature.GetRowValue(structureElement, structureElement.Fields.FaceIDFieldName) as string;
            return new FogBaseNetworkPathStructure(buildingId, structureFeature.OID, structureElement.InternalName);
        }

        public IFogNetworkPathStructure CreateStructureEntryCopy(IFogNetworkPathStructure structureEntry)
        {
            return new FogBaseNetworkPathStructure(structureEntry.ID, structureEntry.OID, structureEntry.Type);
        }

        /// <summary>
        /// Intentionally empty for this network type; the lists are left untouched.
        /// </summary>
        public void UpdateSystemIntegrity(IList<IFogNetworkPathManhole> manholes, IList<IFogNetworkPathPipe> pipes)
        {
            // do nothing for FogBaseNetworkType
        }
    }
}
