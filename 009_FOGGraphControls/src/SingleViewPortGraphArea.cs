using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using stdole;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.ArcMapUI;

using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls;
using FOG.GraphControls.CoordinatePrimitive;
using System.Collections;

namespace FOG.GraphControls
{
    /// <summary>
    /// Integrate a viewport and a primitive into the graph area.
    /// </summary>
    /// 
    internal class SingleViewPortGraphArea:GraphArea, ISingleViewPortGraphArea
    {
        #region Member Variables
        protected IViewPort2D m_viewPort;
        #endregion

        #region ISingleViewPortGraphArea Members

        public IViewPort2D ViewPort
        {
            get
            {
                return m_viewPort;
            }
            set
            {
                // Setting the viewport marks the area for a resize before pushing the same
                // viewport to children, so the whole subtree shares one viewport instance.
                m_viewPort = value;
                IsNeedResize = true;
                TransferViewPortToChildren();
            }
        }

        /// <summary>
        /// simply pass the viewport down to children
        /// </summary>
        public virtual void TransferViewPortToChildren()
        {
            // Only direct children that take a single viewport get it; each such child forwards it
            // on through its own setter, so the assignment recurses down the tree.
            foreach (IGraphArea child in ChildAreas)
            {
                if (child is ISingleViewPortGraphArea)
                {
                    ((ISingleViewPortGraphArea)child).ViewPort = this.ViewPort;
                }
            }
        }

        #endregion

        #region internal


        internal override bool CanDrawArea()
        {
            // An area without a viewport has no mapping from data to device, so drawing is refused
            // until one is assigned.
            return base.CanDrawArea() && m_viewPort != null;
        }
        #endregion

        #region Zoom in, Zoom out, Pan

        public void Zoom(double alpha)
        {
            UpdatePhysicalPorts(
                delegate(IViewPort2D viewPort, string portName)
                {
                    // The extent is copied before zooming, so the viewport's current port is not
                    // changed until the constrained result is assigned back.
                    IDomain2D newPortExtent = new Domain2D(viewPort.PhysicalPort);
                    newPortExtent.Zoom(alpha);
                    return newPortExtent;
                });
        }

        public void ZoomIn(Rectangle deviceRectangle)
        {
            UpdatePhysicalPorts(
                delegate(IViewPort2D viewPort, string portName)
                {
                    IDomain2D newPortExtent = new Domain2D(viewPort.PhysicalPort);
                    // The device rectangle is converted through the current viewport, so it must
                    // be taken from the same viewport before its port changes.
                    newPortExtent.ZoomIn(viewPort.ConvertToPhysical(deviceRectangle));
                    return newPortExtent;
                });
        }

        public void ZoomOut(Rectangle deviceRectangle)
        {
            UpdatePhysicalPorts(
                delegate(IViewPort2D viewPort, string portName)
                {
                    IDomain2D newPortExtent = new Domain2D(viewPort.PhysicalPort);
                    newPortExtent.ZoomOut(viewPort.ConvertToPhysical(deviceRectangle));
                    return newPortExtent;
                });
        }

        /// <summary>
        /// Move the view without changing the size of the view.
        /// vector is given in units on the axis
        /// </summary>
        /// <param name="vector">vector in units in X and Y axes</param>
        public void Translate(Size vector)
        {
            UpdatePhysicalPorts(
                  delegate(IViewPort2D viewPort, string portName)
                  {
                      IDomain2D newPortExtent = new Domain2D(viewPort.PhysicalPort);
                      // Device pixel offsets become physical intervals per axis, since the X and Y
                      // scales can differ.
                      newPortExtent.Translate(viewPort.ConvertToPhysicalIntervalX(vector.Width), viewPort.ConvertToPhysicalIntervalY(vector.Height));
                      return newPortExtent;
                  });
        }

        /// <summary>
        /// Update all the physical viewports with the specified updateAction
        /// </summary>
        /// <param name="updateAction">Function to calculate new extent for each physical port</param>
        private void UpdatePhysicalPorts(UpdateDomainAction updateAction)
        {
            IDomain2dCollection currentPhysicalDomains = new Domain2dCollection();
            try
            {
                // Only the viewport under the empty name is updated; that empty name is also the
                // key listeners find the new extent under.
                IDomain2D newPhysicalPort = updateAction(m_viewPort, "");
                // Subclasses can clamp or reshape the extent here before it becomes the viewport's
                // port.
                m_viewPort.PhysicalPort = GetPhysicalPortWithConstrains(newPhysicalPort);
                ((IDictionary<string, IDomain2D>)currentPhysicalDomains).Add("", m_viewPort.PhysicalPort);
            }
            catch
            {
            }
            // Listeners are notified even when the update threw and was swallowed; in that case
            // the collection they get is empty and the viewport keeps its old port.
            RaisePhysicalExtentChanged(currentPhysicalDomains);
        }

        /// <summary>
        /// This method is called while zoom and pan the viewport.
        /// Base class just return the domain without any intervention. 
        /// If a sub-class want to change the behavior, should override this method.
        /// </summary>
        /// <param name="domain">The physical port after zooming</param>
        /// <returns>The physical port after call this method</returns> 
        protected virtual IDomain2D GetPhysicalPortWithConstrains(IDomain2D domain)
        {
            // Returning the argument unchanged means zoom and pan are unconstrained unless a
            // subclass overrides this.
            return domain;
        }

        #endregion

        #region Actions Processing
        public event OnPhysicalExtentChanged PhysicalExtentChanged;

        private void RaisePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            if(PhysicalExtentChanged!=null)
                PhysicalExtentChanged(currentPhysicalDomains);
        }
        #endregion
    }
}
