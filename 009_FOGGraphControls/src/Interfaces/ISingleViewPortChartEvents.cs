using System.ComponentModel;

namespace FOG.GraphControls.Interfaces
{
    /// <summary>
    /// Mouse events of a chart that has a single view port. Each event is Browsable, so it appears
    /// in the designer's event list. The event data is passed as ChartMouseEventArgs.
    /// </summary>
    public interface ISingleViewPortChartEvents
        {
            /// <summary>
            /// Срабатывает на щелчок (click) мышью по графику.
            /// </summary>
            [Browsable(true)]
            event ChartMouseAction ChartMouseClick;

            /// <summary>
            /// Срабатывает на движение (мыши) по графику.
            /// </summary>
            [Browsable(true)]
            event ChartMouseAction ChartMouseMove;

            /// <summary>
            /// Срабатывает на нажатие кнопки мыши.
            /// </summary>
            [Browsable(true)]
            event ChartMouseAction ChartMouseDown;

            /// <summary>
            /// Срабатывает на отпускание кнопки мыши.
            /// </summary>
            [Browsable(true)]
            event ChartMouseAction ChartMouseUp;

            /// <summary>
            /// Срабатывает на двойной щелчок (double click) мышью по графику.
            /// </summary>
            [Browsable(true)]
            event ChartMouseAction ChartMouseDoubleClick;

            /// <summary>
            /// Срабатывает на колесико мыши (Wheel) по графику
            /// </summary>
            [Browsable(true)]
            event ChartMouseAction ChartMouseWheel;
        }
}
