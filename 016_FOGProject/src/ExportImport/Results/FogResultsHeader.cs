/*
 * Serializable description of a result file: the regular time steps in seconds, and the names of
 * the extra columns stored after them, where Max and Min mark the extreme-value columns. Both
 * lists start empty, and XmlElement writes their items as repeated elements without a wrapper.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace FOG.Project.ExportImport.Results
{
    [Serializable]
    [XmlRoot("RESULT_HEADER", IsNullable = false)]
    public abstract class FogResultsHeader
    {
        public const string MAX_ADDITIONAL_TIME_COLUMN = "Max";
        public const string MIN_ADDITIONAL_TIME_COLUMN = "Min";

        public FogResultsHeader()
        {
            TimesAsSeconds = new List<long>();
            AdditionalTimes = new List<string>();
        }

        [XmlElement("ADDITIONAL_TIMES", typeof(string))]
        public List<String> AdditionalTimes { get; set; }

        [XmlElement("TIMES_SECONDS", typeof(long))]
        public List<long> TimesAsSeconds { get; set; }
    }
}
