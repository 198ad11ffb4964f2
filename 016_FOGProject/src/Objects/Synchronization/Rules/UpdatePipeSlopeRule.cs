/*
 * Keeps a pipe's slope field in line with its end levels and length. The rule applies to pipe rows
 * that expose both IRow and IRowChanges. Apply recomputes the slope only when the shape or one of
 * the from level, to level, slope or length fields has changed. The value goes to the row and to
 * any already-loaded object for the same OID.
 */
using System;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.Objects.Synchronization.Rules
{
    class UpdatePipeSlopeRule : FogDatasetRowUpdateRule
    {
        public override bool IsApplicableTo(ESRI.ArcGIS.Geodatabase.IRowBuffer row, IFogElement element)
        {
            if (element.InternalName != StructureConstants.Pipes.ELEMENT_NAME)
                return false;

            return row is IRowChanges && row is IRow;
        }

        public override void Apply(ESRI.ArcGIS.Geodatabase.IRowBuffer row, IFogElement element)
        {
            try
            {
                IRowChanges rowChanges = (IRowChanges)row;
                IRow currentRow = (IRow)row;

                int fromLevelIndex = element.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_LEVEL);
                int toLevelIndex = element.Fields.FindESRIIndex(StructureConstants.Pipes.TO_LEVEL);
                int slopeIndex = element.Fields.FindESRIIndex(StructureConstants.Pipes.SLOPE);
                int lengthIndex = element.Fields.FindESRIIndex(StructureConstants.Pipes.LENGTH);

                // A change to the slope field itself also triggers recalculation, so a slope typed
                // by hand is overwritten with the computed value.
                if (((IFeatureChanges)row).ShapeChanged || rowChanges.get_ValueChanged(fromLevelIndex) ||
                    rowChanges.get_ValueChanged(toLevelIndex) || rowChanges.get_ValueChanged(slopeIndex) ||
                    rowChanges.get_ValueChanged(lengthIndex))
                {
                    // Null levels or length are read as 0 before the slope is calculated.
                    double length = element.GetNullableRowValue<double>(row, StructureConstants.Pipes.LENGTH) ?? 0;
                    double fromLevel = element.GetNullableRowValue<double>(row, StructureConstants.Pipes.FROM_LEVEL) ?? 0;
                    double toLevel = element.GetNullableRowValue<double>(row, StructureConstants.Pipes.TO_LEVEL) ?? 0;

                    // The network object does the unit conversion and formatting; this rule only
                    // supplies the three values.
                    double slopeInMetersPerMeter = element.Structure.Network.CalculateSlopeInFormattedUnits(fromLevel, toLevel, length);

                    // Only objects already requested are updated; rows without an OID update just
                    // the row.
                    if (currentRow.HasOID)
                    {
                        IFogObject obj = element.FogObjectGroup.FindObjectAmongAlreadyRequested(currentRow.OID);
                        if (obj != null)
                            obj.SetValue(StructureConstants.Pipes.SLOPE, slopeInMetersPerMeter);
                    }

                    GdbUtils.SetRowValue(row, slopeIndex, slopeInMetersPerMeter);
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine(exc.ToString());
            }
        }
    }
}
