/*
 * A chart that shows a single object. Assigning ObjectToVisualize stores the object and, if
 * AutoZoomToNewData is on, loads it into the work area, fits the view to its full extent and
 * redraws. Derived charts fill in the two virtual hooks, ReloadVisualRepresentation and
 * ZoomWorkAreaToFullExtent, which do nothing here. RefreshContent loads the object again and
 * redraws without changing the zoom, and it swallows any exception.
 */
using System.ComponentModel;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// Класс, который предназначен для предоставления инфаструктуры для связи данных и графа.
    /// Визуализирует один единственный объект
    /// </summary>
    public class FogSingleVisualizableObjectChart : FogChart
    {
        #region Fields

        private IFogVisualizableSpecialObject m_objectToVisualize;

        #endregion Fields

        public FogSingleVisualizableObjectChart()
        {
            // Set on by default, so each new non-null object is zoomed to fit as soon as it is
            // assigned.
            AutoZoomToNewData = true;
        }

        #region Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoZoomToNewData { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFogVisualizableSpecialObject ObjectToVisualize
        {
            get { return m_objectToVisualize; }
            set
            {
                m_objectToVisualize = value;
                // Assigning null only stores it, with no reload or redraw.
                if (m_objectToVisualize != null && AutoZoomToNewData)
                    ZoomAll();
            }
        }

        #endregion Properties

        #region Methods

        protected virtual void ReloadVisualRepresentation(IFogVisualizableSpecialObject objectToVisualize)
        { }

        public void ZoomAll()
        {
            // Order matters: the object goes into the work area first, so that the full extent is
            // computed from it, and drawing comes last.
            ReloadVisualRepresentation();
            ZoomWorkAreaToFullExtent();
            DrawContent();
        }

        /// <summary>
        /// Метод помещает все данные в область видимости
        /// </summary>
        protected virtual void ZoomWorkAreaToFullExtent()
        { }

        public void RefreshContent()
        {
            try
            {
                ReloadVisualRepresentation();
                DrawContent();
            }
            catch { }
        }

        protected void ReloadVisualRepresentation()
        {
            // Passes the currently stored object to the virtual overload that derived charts
            // override.
            ReloadVisualRepresentation(ObjectToVisualize);
        }

        #endregion Methods
    }
}
