/*
 * Records, for each pipe identifier, whether the pipe runs along or against its geometry, storing
 * 1 or -1. Adding an identifier again replaces its earlier direction. Both queries throw
 * ArgumentOutOfRangeException for an unknown identifier, so HasPipeDirection is the way to test
 * first.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Results
{
    public class FogPipeDirections : IFogPipeDirections
    {
        /// <summary>
        /// Maps a pipe identifier to 1 for along the geometry or -1 for against it.
        /// </summary>
        private readonly Dictionary<string, short> m_pipeDirections = new Dictionary<string, short>();

        public void AddPipeAsOrientedAlongGeometry(string id)
        {
            m_pipeDirections[id] = 1;
        }

        public void AddPipeAsOrientedAgainstGeometry(string id)
        {
            m_pipeDirections[id] = -1;
        }

        public bool HasPipeDirection(string id)
        {
            return m_pipeDirections.ContainsKey(id);
        }

        public bool IsOrientedAlongGeometry(string id)
        {
            short direction;
            if (!m_pipeDirections.TryGetValue(id, out direction))
            {
                throw new ArgumentOutOfRangeException("id");
            }
            // Only the stored 1 or -1 can appear here, so positive means along.
            return direction > 0;
        }

        public short GetOrientationAsDatabaseValue(string id)
        {
            short direction;
            if (!m_pipeDirections.TryGetValue(id, out direction))
            {
                throw new ArgumentOutOfRangeException("id");
            }
            // The stored value is returned as is: 1 along, -1 against.
            return direction;
        }
    }
}
