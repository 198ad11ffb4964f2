/*
 * Holds a check valve's identifier, state and point list, and translates the state between the
 * enum, the text used in INP files and an integer stored in a database. Every unrecognised input
 * falls back to Closed.
 */
using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class CheckValve
    {
        public string ID;
        /// <summary>
        /// A new valve starts Open until one of the setters below assigns another state.
        /// </summary>
        public CheckValveTypes Type = CheckValveTypes.Open;
        public IList<KeyValuePair<double, double>> Points;

        /// <summary>
        /// Text and enum map one to one for Open, Closed and CV. Matching is case-sensitive, so
        /// "open" or any other string is stored as Closed.
        /// </summary>
        public string TypeFromInpFile
        {
            get
            {
                if (Type == CheckValveTypes.Closed)
                {
                    return "Closed";
                }
                if (Type == CheckValveTypes.Open)
                {
                    return "Open";
                }
                if (Type == CheckValveTypes.CV)
                {
                    return "CV";
                }
                return "Closed";
            }
            set
            {
                if (value == "Open")
                {
                    Type = CheckValveTypes.Open;
                }
                else if (value == "Closed")
                {
                    Type = CheckValveTypes.Closed;
                }
                else if (value == "CV")
                {
                    Type = CheckValveTypes.CV;
                }
                else
                {
                    Type = CheckValveTypes.Closed;
                }
            }
        }

        /// <summary>
        /// Stored codes are Open = 1, Closed = 2 and CV = 3. The setter turns any other number,
        /// such as 0 or 4, into Closed.
        /// </summary>
        public int TypeAsDatabaseValue
        {
            get
            {
                if (Type == CheckValveTypes.Closed)
                {
                    return 2;
                }
                if (Type == CheckValveTypes.Open)
                {
                    return 1;
                }
                if (Type == CheckValveTypes.CV)
                {
                    return 3;
                }
                return 2;
            }
            set
            {
                if (value == 1)
                {
                    Type = CheckValveTypes.Open;
                }
                else if (value == 3)
                {
                    Type = CheckValveTypes.CV;
                }
                else
                {
                    Type = CheckValveTypes.Closed;
                }
            }
        }
    }
}
