/*
 * A ToolsManager that listens to the chart's own mouse events instead of those of its draw
 * surface. The constructor rejects any chart that does not implement ISingleViewPortChartEvents,
 * which lets the subscribe and unsubscribe overrides cast m_mainDrawingControl without a check.
 * Each chart handler forwards its arguments unchanged to the matching OnParentControl handler in
 * the base. So the same dispatch applies: default tools are tried first, then the current tool.
 * ChartMouseEventArgs is passed where the base expects MouseEventArgs.
 */
using System;
using System.Windows.Forms;
using FOG.GraphControls.Interfaces;

namespace FOG.GraphControls.Controls.Utilities.Tools
{
    public abstract class SingleViewPortToolsManager : ToolsManager
    {
        protected SingleViewPortToolsManager(FogChart mainDrawingControl) 
            : base(mainDrawingControl)
        {
            // The base constructor runs before this check and has already read DrawSurface, so a
            // null chart fails there before this check is reached.
            if(!(mainDrawingControl is ISingleViewPortChartEvents))
                throw new ArgumentException("Expected ISingleViewPortChartEvents implementing control", "mainDrawingControl");
        }

        /// <summary>
        /// Replaces the base subscription to the draw surface. The base calls it once, on the first
        /// AssociateToolAndButton.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            ISingleViewPortChartEvents multipleViewPortControl = (ISingleViewPortChartEvents)m_mainDrawingControl;

            multipleViewPortControl.ChartMouseClick += OnChartMouseClick;
            multipleViewPortControl.ChartMouseDoubleClick += OnChartMouseDoubleClick;
            multipleViewPortControl.ChartMouseDown += OnChartMouseDown;
            multipleViewPortControl.ChartMouseMove += OnChartMouseMove;
            multipleViewPortControl.ChartMouseUp += OnChartMouseUp;
            multipleViewPortControl.ChartMouseWheel += OnChartMouseWheel;
        }

        /// <summary>
        /// Must detach exactly the handlers added in SubscribeToEvents. The base Dispose calls this
        /// only while its draw surface reference is not null.
        /// </summary>
        protected override void UnsubscribeFromEvents()
        {
            ISingleViewPortChartEvents multipleViewPortControl = (ISingleViewPortChartEvents)m_mainDrawingControl;

            multipleViewPortControl.ChartMouseClick -= OnChartMouseClick;
            multipleViewPortControl.ChartMouseDoubleClick -= OnChartMouseDoubleClick;
            multipleViewPortControl.ChartMouseDown -= OnChartMouseDown;
            multipleViewPortControl.ChartMouseMove -= OnChartMouseMove;
            multipleViewPortControl.ChartMouseUp -= OnChartMouseUp;
            multipleViewPortControl.ChartMouseWheel -= OnChartMouseWheel;
        }

        private void OnChartMouseUp(object sender, ChartMouseEventArgs e)
        {
            // The base still checks Capture on the draw surface, so a chart mouse-up reaches a
            // tool only while the draw surface holds mouse capture.
            OnParentControlMouseUp(sender, e);
        }

        private void OnChartMouseMove(object sender, ChartMouseEventArgs e)
        {
            OnParentControlMouseMove(sender, e);
        }

        private void OnChartMouseDown(object sender, ChartMouseEventArgs e)
        {
            OnParentControlMouseDown(sender, e);
        }

        private void OnChartMouseDoubleClick(object sender, ChartMouseEventArgs e)
        {
            OnParentControlMouseDoubleClick(sender, e);            
        }

        private void OnChartMouseClick(object sender, ChartMouseEventArgs e)
        {
            OnParentControlMouseClick(sender, e);
        }

        private void OnChartMouseWheel(object sender, ChartMouseEventArgs e)
        {
            OnParentControlMouseWheel(sender, e);
        }
    }
}
