/*
 * Takes one database manager and a list of others, and returns true for any arguments without
 * reading them.
 */
using System.Collections.Generic;
using Evdania.HE_Viewer.Controls;
using System.Data.Common;
using C1.Win.C1List;
using System.Windows.Forms;

namespace Evdania.Viewer.Core
{
    public static class Modelvergleich
    {
        public static bool Vergleich(IDatenbankManager dbManagerA, List<IDatenbankManager> andereDatenbanken)
        {

           return true;
        }
    }
}
