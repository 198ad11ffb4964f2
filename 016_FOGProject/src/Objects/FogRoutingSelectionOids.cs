/*
 * Holds the object ids of a routing selection: the first manhole id, where -1 means none, plus
 * arrays of selected manhole and pipe ids.
 */
using FOG.Interfaces;

namespace FOG.Project.Objects
{
    public sealed class FogRoutingSelectionOids : IFogRoutingSelectionOids
    {
        public FogRoutingSelectionOids()
        {
            FirstSelectedManholeOid = -1;
        }

        public int FirstSelectedManholeOid { get; set; }
        public int[] SelectedManholeOids { get; set; }
        public int[] SelectedPipeOids { get; set; }

        public void Clear()
        {
            FirstSelectedManholeOid = -1;
            SelectedManholeOids = null;
            SelectedPipeOids = null;
        }

        /// <summary>
        /// Empty when any part is unset: first id 5 with a null pipe array still counts as empty.
        /// </summary>
        public bool IsEmpty => (FirstSelectedManholeOid < 0 || SelectedManholeOids == null || SelectedPipeOids == null);
    }
}
