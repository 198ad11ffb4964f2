/*
 * Abstract base for map selections that draw their own geometry. It holds the application context,
 * the tool to notify, the current selection polygon and the symbol used to draw it. Subclasses
 * fill in the mouse handlers. The base turns an Esc key press into BreakSelect, which discards the
 * drawn selection, refreshes the screen and reports the cancel to the tool. Constructor errors are
 * only traced, so the fields may stay null after a failed construction.
 */
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System;
using System.Diagnostics;

namespace FOG.Common.ArcGisSystem.MapSelection
{
    public abstract class FogMapSelection : IFogMapSelection
    {
        protected ApplicationContext m_appContext;
        protected IFOGMapSelectionTool m_tool;
        protected IPolygon m_selection;
        protected ISymbol m_symbol;

        protected FogMapSelection(IApplication application, IFOGMapSelectionTool selectionTool, ISymbol symbol)
        {
            try
            {
                m_appContext = new ApplicationContext(application);
                m_tool = selectionTool;

                if (symbol != null)
                {
                    m_symbol = symbol;
                }
                else
                {
                    // With no symbol supplied, the selection is drawn with a hollow fill and a
                    // solid line of width 1.0, so only its outline covers the map.
                    m_symbol = GraphicalUtils.CreateSimpleFillSymbol(esriSimpleFillStyle.esriSFSNull, 0,
                        GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1.0, 0));
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        protected FogMapSelection(IApplication application, IFOGMapSelectionTool selectionTool)
            : this(application, selectionTool, null)
        { }

        public virtual void BreakSelect()
        {
            try
            {
                // With nothing selected, Esc does nothing and the tool gets no OnBreakSelect call.
                if (m_selection == null) { return; }
                CommonUtils.ReleaseComObject(m_selection);
                m_selection = null;

                // Refreshing the screen wipes the outline that OnMouseMove drew, since the polygon
                // has just been released.
                m_appContext.DefaultMapContext.UpdateScreen();

                m_tool.OnBreakSelect();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public virtual void OnMouseDown(int button, int shift, int x, int y)
        { }

        public virtual void OnMouseMove(int button, int shift, int x, int y)
        { }

        public virtual void OnMouseUp(int button, int shift, int x, int y)
        { }

        public virtual void OnDblClick()
        { }

        public virtual void OnKeyDown(int keyCode, int shift)
        {
            // Key code 27 is Escape.
            if (keyCode == 27)
            {
                BreakSelect();
            }
        }

        /// <summary>
        /// The outline is redrawn only from mouse moves, so a repaint of the display does not
        /// restore it.
        /// </summary>
        public virtual void Refresh(int hdc)
        { }
    }
}
