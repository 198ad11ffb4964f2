/*
 * Undoable operation that adds a fixed set of graphic elements to the default map and removes them
 * again on undo. Do and Redo share one path, and every step refreshes only the graphics draw phase
 * of the view.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;

namespace FOG.Project.Catchment
{

    public sealed class FogElementAddingOperation : IOperation
    {
        readonly IElement[] m_elements;
        readonly ApplicationContext m_appContext;
        /// <summary>
        /// The element array is kept as given, so Undo deletes exactly these instances.
        /// </summary>
        public FogElementAddingOperation(IApplication application, IElement[] elements)
        {
            this.m_appContext = new ApplicationContext(application);
            this.m_elements = elements;
        }

        #region IOperation Members

        public bool CanRedo
        {
            get { return true; }
        }

        public bool CanUndo
        {
            get { return true; }
        }

        public void Do()
        {
            Redo();
        }

        public string MenuString
        {
            get { return FOG.Common.Properties.Resources.MENU_STRING; }
        }

        public void Redo()
        {
            this.m_appContext.DefaultMapContext.AddElements(this.m_elements, 0);
            this.m_appContext.DefaultMapContext.Refresh(null, esriViewDrawPhase.esriViewGraphics);
        }

        /// <summary>
        /// Deletes the elements one at a time, then refreshes once.
        /// </summary>
        public void Undo()
        {
            foreach (var element in m_elements)
            {
                this.m_appContext.DefaultMapContext.DeleteElement(element);
            }
            this.m_appContext.DefaultMapContext.Refresh(null, esriViewDrawPhase.esriViewGraphics);
        }
        #endregion
    }
}
