/*
 * Tabular-data object that exposes its table as a single two-column curve. The constructor creates
 * an empty table and an FOGEpanetTypeTabularData type object. SetOfTabData2D builds a new set on
 * every read.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class FOGEpanetTabularData : FOGBaseSpecificObject
    {
        public FOGEpanetTabularData(ICalveNia project)
        {
            m_table = new FOGSpecificObjectTable();
            m_typeObject = new FOGEpanetTypeTabularData();
        }

        public override IFOGSetOfTabData2D SetOfTabData2D
        {
            get
            {
                IFOGSetOfTabData2D set = new FOGSetOfTabData2D();
                // With no table the set comes back empty; with a table it holds exactly one curve,
                // even when the table has no rows.
                if (m_table != null)
                {
                    // Each entry holds one row's values for columns 0 and 1, taken in row order
                    // and added to the curve unchanged.
                    IList<double[]> values = m_table.GetRowValuesForColumns(0, 1);
                    IFOGTabData2D firstCurve = new FOGTabData2D();
                    for (int i = 0; i < values.Count; i++)
                    {
                        firstCurve.Add(values[i]);
                    }

                    firstCurve.Caption = "First curve";
                    set.Add(firstCurve);
                }

                return set;
            }
        }
    }
}
