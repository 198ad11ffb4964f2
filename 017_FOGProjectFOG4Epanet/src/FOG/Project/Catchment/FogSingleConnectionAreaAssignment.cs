using System;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// Assignment of a runoff area to a single connection (inlet).
    /// </summary>
    public sealed class FogSingleConnectionAreaAssignment : IFogSingleConnectionRunoffAreaAssignment
    {
        public FogSingleConnectionAreaAssignment(string areaId)
        {
            AreaId = areaId;
        }

        public string AreaId { get; private set; }

        public string InletId { get; set; }

        /// <summary>
        /// A copy with the same inlet, referring to another area.
        /// </summary>
        public IFogRunoffAreaAssignment ChangeAreaId(string newAreaId)
        {
            return new FogSingleConnectionAreaAssignment(newAreaId) { InletId = InletId };
        }

        public void Assign(IFogClone originalObject)
        {
            var assignment = originalObject as IFogSingleConnectionRunoffAreaAssignment;
            if (assignment == null)
            {
                throw new ArgumentOutOfRangeException("originalObject");
            }
            AreaId = assignment.AreaId;
            InletId = assignment.InletId;
        }

        public IFogClone Clone()
        {
            return new FogSingleConnectionAreaAssignment(AreaId) { InletId = InletId };
        }
    }
}
