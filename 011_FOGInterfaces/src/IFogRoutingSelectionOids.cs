/*
 * Manhole and pipe OIDs for routing, with the first manhole kept separately. Clear and IsEmpty
 * reset the selection and test it.
 */
namespace FOG.Interfaces
{
    public interface IFogRoutingSelectionOids
    {
        int FirstSelectedManholeOid { get; set; }
        int[] SelectedManholeOids { get; set; }
        int[] SelectedPipeOids { get; set; }

        void Clear();
        bool IsEmpty { get; }
    }
}
