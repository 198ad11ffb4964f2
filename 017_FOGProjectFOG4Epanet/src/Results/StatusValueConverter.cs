/*
 * Turns a numeric status code into a text label: 0–2 give CLOSED, 4 gives ACTIVE, and 3 and 5–7
 * give OPEN, while anything else is returned unchanged.
 */
using System;

namespace FOG.Project.FOG4Epanet.Results
{
    class StatusValueConverter : FOG.Interfaces.IValueRepresentationConverter
    {
        #region IValueRepresentationConverter Members

        public object ConvertValue(object originalValue)
        {
            // Starting from the input means a code outside 0–7 falls through the switch and comes
            // back as given, e.g. 9 stays 9.
            object val = originalValue;
            try
            {
                // A double such as 2.6 rounds to 3 and yields OPEN, and a null input converts to
                // 0, giving CLOSED.
                int statusvalue = Convert.ToInt32(originalValue);

                switch (statusvalue)
                {
                    case 0:
                        val = "CLOSED";
                        break;
                    case 1:
                        val = "CLOSED";
                        break;
                    case 2:
                        val = "CLOSED";
                        break;
                    case 3:
                        val = "OPEN";
                        break;
                    case 4:
                        val = "ACTIVE";
                        break;
                    case 5:
                        val = "OPEN";
                        break;
                    case 6:
                        val = "OPEN";
                        break;
                    case 7:
                        val = "OPEN";
                        break;
                }
            }
            catch (Exception)
            {
                // Input that cannot be converted, such as non-numeric text or an overflowing
                // value, is passed back unchanged instead of the exception escaping.
                val = originalValue;   
            }            

            return val;
        }

        #endregion
    }
}
