/*
 * Holds the settings for creating one pipe. The constructor starts levels, slopes and length at
 * NaN, Type at -1, both statuses at TypeCount and Diameter at 0.
 * NewNetworkPathParameters.CreatePipeParameters fills in all of these except the statuses.
 */
using FOG.Interfaces;
using System;

namespace FOG.Project
{
    public class NewPipeParameters : INewPipeParameters
    {
        public NewPipeParameters()
        {
            this.Type = -1;
            this.FromLevel = double.NaN;
            this.ToLevel = double.NaN;
            this.Diameter = 0;
            this.Slope = double.NaN;
            this.PreciseSlope = double.NaN;
            this.Length = double.NaN;
            this.FromStatus = this.ToStatus = fogMeasurementTypes.TypeCount;
        }

        #region INewPipeParameters Members

        public double Diameter { get; set; }

        public double FromLevel { get; set; }

        public double ToLevel { get; set; }

        public fogMeasurementTypes FromStatus { get; set;}

        public fogMeasurementTypes ToStatus { get; set; }

        public double Length { get; set; }

        public short Type { get; set; }

        public double Slope { get; set; }

        public double PreciseSlope { get; set; }

        public bool Design { get; set; }

        #endregion
    }
}
