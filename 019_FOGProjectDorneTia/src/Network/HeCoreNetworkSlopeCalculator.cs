/*
 * Rounds the precise percent slope from the base calculator to three decimals for display; for
 * example, 1.23456 becomes 1.235.
 */
using System;
using FOG.Interfaces;
using FOG.Project.Network;

namespace FOG.Project.DorneTia.Network
{
    public sealed class HeCoreNetworkSlopeCalculator : FogNetworkSlopeCalculator
    {
        public override double CalculateSlopeInFormattedUnits(double fromLevel, double toLevel, double length)
        {
            return Math.Round(CalculateSlopePreciseInPercent(fromLevel, toLevel, length), 3);
        }
    }
}
