/*
 * Holds a named EPANET time pattern, either as fixed coefficients or as timed samples added with
 * AddData. Interpolate resamples those samples to a required step and turns them into
 * coefficients. GenerateExportedPattern combines this pattern with a zone pattern into a new one
 * named after both, multiplying the two coefficient lists element by element after repeating the
 * shorter one. ToString writes the result as pattern lines with six coefficients per line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    ///  Represents generic pattern
    ///  Has possibility to represents:
    ///    junctio pattern
    ///    zone pattern (local)
    ///    dma pattern (local)
    ///    buffer pattern
    ///    overall pattern
    ///   
    ///   Builds the preview for the result (junction and zone/dma or zone or dma).
    ///   
    ///   Builds simple exported pattern, by multiplying the element coefficients with
    ///   the zone coefficients.
    ///   
    /// </summary>
    [DebuggerDisplay("Id = {ID}")]
    internal sealed class Pattern
    {
        #region Private data
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const string NEW_ID_PART = "_zone";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const string DESCR = "System generated pattern";

        #endregion

        #region Properties
        public string ID { get; set; }

        public string Description { get; set; }

        public TypeEpanetTimeSeries FOGType { get; set; }

        public double[] Coefficients { get; set; }

        public double? Duration { get; set; }

        public double? TimeStep { get; set; }

        #endregion

        #region Evaluation Data

        /// <summary>
        /// Parallel lists: entry n of m_times pairs with entry n of m_values, and Interpolate
        /// replaces both together.
        /// </summary>
        private List<double> m_times = new List<double>();
        private List<double> m_values = new List<double>();
        #endregion

        #region Constructor
        public Pattern()
        { }
        #endregion

        #region Public methods

        public void AddData(double timeInSeconds, double data)
        {
            m_times.Add(timeInSeconds);
            m_values.Add(data);
        }

        /// <summary>
        /// The value is converted to the enum's underlying type and cast. Anything that fails
        /// conversion becomes General.
        /// </summary>
        public void SetType(object type)
        {
            try
            {
                FOGType = (TypeEpanetTimeSeries)Convert.ChangeType(type, Enum.GetUnderlyingType(typeof(TypeEpanetTimeSeries)));
            }
            catch
            {
                FOGType = TypeEpanetTimeSeries.General;
            }
        }

        /// <summary>
        /// The result takes its name from GetComplexName and copies only the type. Without a zone
        /// ID it has neither ID nor coefficients; without both coefficient lists it has an ID but
        /// no coefficients.
        /// </summary>
        public Pattern GenerateExportedPattern(string zoneId, Pattern zonePattern)
        {
            Pattern toRet = new Pattern()
                                {
                                    Description = DESCR,
                                    FOGType = FOGType,
                                };
            if (!String.IsNullOrEmpty(zoneId))
            {
                toRet.ID = GetComplexName(zoneId);

                if (zonePattern != null && zonePattern.Coefficients != null
                    && Coefficients != null)
                {
                    double[] maxArray = Coefficients;
                    double[] minArray = zonePattern.Coefficients;
                    double[] toIter = maxArray;
                    // The shorter list is repeated to the longer length and multiplied by the
                    // longer one. E.g. own [1, 2, 3, 4] and zone [0.5, 2] give [0.5, 4, 1.5, 8].
                    if (maxArray.Length > minArray.Length)
                    {
                        toRet.Coefficients = ExtendArray(maxArray, minArray);
                    }
                    else if (minArray.Length > maxArray.Length)
                    {
                        toRet.Coefficients = ExtendArray(minArray, maxArray);
                        toIter = minArray;
                    }
                    else
                    {
                        // With equal lengths, a copy of the zone coefficients is multiplied by
                        // this pattern's, so neither input array changes.
                        toRet.Coefficients = new double[minArray.Length];
                        Array.Copy(minArray, toRet.Coefficients, minArray.Length);
                    }

                    for (int idx = 0; idx < toIter.Length; idx++)
                    {
                        toRet.Coefficients[idx] *= toIter[idx];
                    }
                }
            }

            return toRet;
        }

        /// <summary>
        /// Does nothing for a non-positive step, for no samples, or when the pattern step already
        /// equals the requested step. Otherwise it samples an interpolator from the first sample
        /// time in steps of patternTimeStep while below the duration, maps NaN or infinite values
        /// to 0, and replaces the samples and Coefficients. E.g. samples at 0, 3600, 7200 and 10800
        /// with no TimeStep and a step of 1800 give duration 10800, an interpolator over the first
        /// three samples, and six coefficients at 0 through 9000.
        /// </summary>
        public void Interpolate(double patternTimeStep)
        {
            // only positive time steps supported
            if (patternTimeStep <= 0 || m_times.Count == 0)
            {
                return;
            }

            // duration
            double duration = (m_times.Count > 0) ? m_times[m_times.Count - 1] - m_times[0] : 0;

            // pattern time step (if the pattern time step coincides with the required step, use directly the pattern); 
            // otherwise perform interpolation
            // A pattern whose step was never set takes it from the spacing of its points.
            double patternStep = TimeStep > 0 || m_times.Count < 2 ? TimeStep.GetValueOrDefault() : m_times[1] - m_times[0];
            if (patternStep == patternTimeStep)
            {
                return;
            }

            // prepare interpolator
            var points = new FOGSimpleInterpolator.FunctionalPoint[(int)(duration / patternStep)];
            var index = 0;
            for (; index < Math.Min(points.Length, m_times.Count); index++)
            {
                points[index] = new FOGSimpleInterpolator.FunctionalPoint(m_times[index], m_values[index]);
            }
            IFOGInterpolator interpolator = new FOGSimpleInterpolator(points);

            // Replace the values with interpolated ones. EPANET handles this at solve time, 
            // but we need to generate the new pattern file.
            var sortedDictionary = new Dictionary<double, double>();
            for (var i = (int)m_times[0]; i < duration; i += (int)patternTimeStep)
            {
                var interpolatedValue = interpolator.GetApproximatedValue(i);
                if (double.IsNaN(interpolatedValue) || double.IsInfinity(interpolatedValue))
                {
                    interpolatedValue = 0;
                }
                sortedDictionary.Add(i, interpolatedValue);
            }

            // save interpolated values
            m_times = new List<double>(sortedDictionary.Count);
            m_values = new List<double>(sortedDictionary.Count);
            foreach (var item in sortedDictionary)
            {
                m_times.Add(item.Key);
                m_values.Add(item.Value);
            }
            var resCoef = new double[ sortedDictionary.Count ];
            sortedDictionary.Values.CopyTo(resCoef, 0);
            Coefficients = resCoef;
        }


        [DebuggerStepThrough]
        public string GetComplexName(string zoneId)
        {
            // E.g. ID "P1" and zone "Z3" give "P1_zoneZ3"; if either is empty, the result is null.
            if (String.IsNullOrEmpty(ID) || String.IsNullOrEmpty(zoneId))
            {
                return null;
            }
            return ID + NEW_ID_PART + CommonUtils.ReplaceNorwegianLetters(zoneId);
        }

        [DebuggerStepThrough]
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (!String.IsNullOrEmpty(Description))
            {
                // A leading semicolon marks the description as a comment line in EPANET input.
                sb.AppendFormat(";{0}", Description).AppendLine();
            }

            var coeffs = Coefficients;
            if (coeffs != null && !String.IsNullOrEmpty(ID))
            {
                // 6 values on each line
                for (int idx = 0; idx < coeffs.Length; idx++)
                {
                    // Every sixth value starts a new line that begins with the ID padded or cut to
                    // 32 characters. Each value is formatted invariantly and padded or cut to 12,
                    // so 14 coefficients make lines of 6, 6 and 2.
                    if (idx % 6 == 0)
                    {
                        if (idx != 0)
                        {
                            sb.AppendLine();
                        }
                        sb.AppendFormat(" {0}\t", ID.PadRight(32).Substring(0, 32));
                    }
                    sb.AppendFormat("{0}\t",
                            coeffs[idx].ToString(NumberFormatInfo.InvariantInfo).PadRight(12).Substring(0, 12));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Repeats minArray to fill maxArray's length, cutting the last copy to the remainder. E.g.
        /// lengths 7 and 3 give factor 2 and remainder 1: full copies start at 0 and 3, and one
        /// value goes to position 6.
        /// </summary>
        private static double[] ExtendArray(double[] maxArray, double[] minArray)
        {
            double[] toRet = new double[maxArray.Length];

            int remainder;
            int factor = Math.DivRem(maxArray.Length, minArray.Length, out remainder);

            for (int idx = 0; idx <= factor; idx++)
            {
                Array.Copy(minArray, 0, toRet, idx * minArray.Length, (idx == factor) ? remainder : minArray.Length);
            }

            return toRet;
        }

        #endregion

    }
}
