/*
 * Holds one demand node table row as a plain object. The constructor copies the demand type,
 * pattern, coefficient, demand, zone, consumer and transfer flag out of a row buffer, and the base
 * class adds edit-state and control bookkeeping.
 */
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using System.ComponentModel.Composition;

namespace FOG.Project.FOG4Epanet.Catchment.DemandReference
{
    internal sealed class EpanetDemandNodeTableRow : EpanetControlRow
    {
        public EpanetDemandNodeTableRow()
        {
        }

        /// <summary>
        /// When either the element or the buffer is null nothing is read, so the strings stay null,
        /// the two object values stay null and IsDemandTransferred stays false, as with the
        /// parameterless constructor.
        /// </summary>
        public EpanetDemandNodeTableRow(IFogElement demandNodeTableElement, IRowBuffer rowBuffer)
        {
            if (demandNodeTableElement != null && rowBuffer != null)
            {
                DemandNodeType = demandNodeTableElement.GetRowValue<string>(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
                PatternID = demandNodeTableElement.GetRowValue<string>(rowBuffer, EpanetStructureConstants.DemandNodeTable.PATTERN_ID);
                // Coefficient and demand use the untyped read and are kept as object rather than
                // converted to a numeric type.
                DemandCoefficient = demandNodeTableElement.GetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF);
                Demand = demandNodeTableElement.GetRowValue(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND);
                DemandZoneID = demandNodeTableElement.GetRowValue<string>(rowBuffer, EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID);
                ConsumerID = demandNodeTableElement.GetRowValue<string>(rowBuffer, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
                // A null transfer flag counts as false.
                IsDemandTransferred = demandNodeTableElement.GetNullableRowValue<bool>(rowBuffer, EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND) ?? false;
            }
        }

        public string DemandNodeType { get; set; }

        public string PatternID { get; set; }

        public object DemandCoefficient { get; set; }

        public object Demand { get; set; }

        public string DemandZoneID { get; set; }

        public string ConsumerID { get; set; }

        public bool IsDemandTransferred { get; set; }
    }
}
