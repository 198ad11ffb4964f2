/*
 * Tracks up to two pipe IDs attached to one manhole node. Connections fill the first slot, then
 * the second; taking or removing clears a slot by setting it to an empty string.
 */
using System;

namespace FOG.Project.Network
{
    internal sealed class FogNetworkManholeConnection
    {
        public FogNetworkManholeConnection(string nodeId)
        {
            NodeId = nodeId;
        }

        public string NodeId { get; set; }
        public string FirstPipeId { get; set; }
        public string SecondPipeId { get; set; }

        /// <summary>
        /// A third call overwrites SecondPipeId, because the first slot is already filled.
        /// </summary>
        public void ConnectedToPipe(string pipeID)
        {
            if (string.IsNullOrEmpty(FirstPipeId))
            {
                FirstPipeId = pipeID;
            }
            else
            {
                SecondPipeId = pipeID;
            }
        }

        /// <summary>
        /// With First "P1" and Second "P2", calls return "P1", then "P2", then an empty string.
        /// </summary>
        public string TakeNextConnectedPipeID()
        {
            string pipeId = String.Empty;
            if (!String.IsNullOrEmpty(FirstPipeId))
            {
                pipeId = FirstPipeId;
                FirstPipeId = String.Empty;
            }
            else if (!String.IsNullOrEmpty(SecondPipeId))
            {
                pipeId = SecondPipeId;
                SecondPipeId = String.Empty;
            }
            return pipeId;
        }

        /// <summary>
        /// Only the first matching slot is cleared; an ID in neither slot leaves both unchanged.
        /// </summary>
        public void RemoveConnectedPipeID(string pipeId)
        {
            if (FirstPipeId == pipeId)
            {
                FirstPipeId = String.Empty;
            }
            else if (SecondPipeId == pipeId)
            {
                SecondPipeId = String.Empty;
            }
        }
    }
}
