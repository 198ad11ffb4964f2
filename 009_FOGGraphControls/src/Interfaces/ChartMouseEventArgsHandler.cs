/*
 * Delegate signature for chart mouse handlers that receive the sender and a ChartMouseEventArgs.
 */
using FOG.GraphControls.Controls;

namespace FOG.GraphControls.Interfaces
{
    public delegate void ChartMouseAction(object sender, ChartMouseEventArgs e);
}
