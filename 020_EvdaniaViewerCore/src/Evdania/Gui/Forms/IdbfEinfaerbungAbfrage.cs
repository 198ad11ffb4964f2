using Evdania.Extran.Database;
using Evdania.Gui.Controls;

namespace Evdania.Gui.Forms
{
    /// <summary>The colour classes saved in a result database (.idbf).</summary>
    public class IdbfEinfaerbungAbfrage : EinfaerbungAbfrage
    {
        public IdbfEinfaerbungAbfrage(DirectDatabase database)
            : base(database)
        {
        }
    }
}
