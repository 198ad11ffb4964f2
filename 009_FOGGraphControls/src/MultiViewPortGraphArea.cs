using System.Collections.Generic;
using System.Drawing;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// Graph area with a list of named viewports (one per unit) shared with its children; zoom and
    /// pan move every viewport of the list.
    /// </summary>
    public class MultiViewPortGraphArea : GraphArea, IMultiViewPortGraphArea
    {
        private IViewPort2DList m_viewPorts = new ViewPort2DList();

        #region IMultiViewPortGraphArea Members

        public IViewPort2DList ViewPorts
        {
            get { return m_viewPorts; }
            set
            {
                m_viewPorts = value;
                IsNeedResize = true;
                TransferViewPortsToChildren();
            }
        }

        public void AddViewPort(IViewPort2D viewPort, string name, bool recalculateViewPort)
        {
            m_viewPorts.AddViewPort(viewPort, name, recalculateViewPort);
            IsNeedResize = true;
            TransferViewPortsToChildren();
        }

        #endregion

        /// <summary>
        /// Children with viewport lists get the same list, and pass it on to theirs.
        /// </summary>
        public virtual void TransferViewPortsToChildren()
        {
            foreach (IGraphArea child in ChildAreas)
            {
                var multiViewPortChild = child as IMultiViewPortGraphArea;
                if (multiViewPortChild != null)
                    multiViewPortChild.ViewPorts = ViewPorts;
            }
        }

        /// <summary>
        /// Derived areas rebuild the list from their data (Missing: their own data) and then call
        /// this, which lays the area out again and hands the list to the children.
        /// </summary>
        internal virtual void UpdateViewPortList(object dataset)
        {
            IsNeedResize = true;
            TransferViewPortsToChildren();
        }

        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && m_viewPorts != null;
        }

        #region Zoom in, Zoom out, Pan

        public void Zoom(double alpha)
        {
            UpdatePhysicalPorts(
                delegate(IViewPort2D viewPort, string portName)
                {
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
        /// Moves every view by the same device vector, each in its own units.
        /// </summary>
        public void Translate(Size vector)
        {
            UpdatePhysicalPorts(
                delegate(IViewPort2D viewPort, string portName)
                {
                    IDomain2D newPortExtent = new Domain2D(viewPort.PhysicalPort);
                    newPortExtent.Translate(viewPort.ConvertToPhysicalIntervalX(vector.Width), viewPort.ConvertToPhysicalIntervalY(vector.Height));
                    return newPortExtent;
                });
        }

        /// <summary>
        /// Sets each viewport of the list to its extent in the collection (matched by name), within
        /// the area's constraints.
        /// </summary>
        protected void NormalizePhysicalViewPorts(IViewPort2DList viewPorts, IDomain2dCollection extents)
        {
            IDomain2dCollection currentPhysicalDomains = new Domain2dCollection();
            for (int i = 0; i < viewPorts.Count; i++)
            {
                IViewPort2D viewPort = viewPorts[i];
                string name = viewPorts.GetName(i);
                IDomain2D extent;
                if (viewPort == null || !extents.TryGetValue(name, out extent) || extent == null)
                    continue;
                // A viewport not laid out yet gets the default device port, so the constraints
                // have a size to work with.
                if (viewPort.DevicePort.IsEmpty)
                    NormalizeDeviceViewPort(viewPort, ViewPort2D.DefaultDevicePort);
                // An area without a size yet (a layout element before its first draw) takes the extent as it is; its
                // first resize applies the constraints.
                viewPort.PhysicalPort = Width == 0 && Height == 0 ? new Domain2D(extent) : GetPhysicalPortWithConstrains(new Domain2D(extent), name);
                currentPhysicalDomains.Add(name, viewPort.PhysicalPort);
            }
            viewPorts.RecalculateGeneralViewPort();
            RaisePhysicalExtentChanged(currentPhysicalDomains);
        }

        /// <summary>
        /// Applies the constraints again to the current physical ports, after the device port
        /// changed.
        /// </summary>
        protected void ValidatePhysicalPorts()
        {
            if (ViewPorts == null)
                return;
            try
            {
                for (int i = 0; i < ViewPorts.Count; i++)
                {
                    IViewPort2D viewPort = ViewPorts[i];
                    if (viewPort != null)
                        viewPort.PhysicalPort = GetPhysicalPortWithConstrains(viewPort.PhysicalPort, ViewPorts.GetName(i));
                }
                ViewPorts.RecalculateGeneralViewPort();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Updates all the physical viewports with the specified action and tells the listeners the
        /// new extents, by viewport name.
        /// </summary>
        private void UpdatePhysicalPorts(UpdateDomainAction updateAction)
        {
            IDomain2dCollection currentPhysicalDomains = new Domain2dCollection();
            try
            {
                for (int i = 0; i < ViewPorts.Count; i++)
                {
                    IViewPort2D viewPort = ViewPorts[i];
                    string name = ViewPorts.GetName(i);
                    IDomain2D newPhysicalPort = updateAction(viewPort, name);
                    viewPort.PhysicalPort = GetPhysicalPortWithConstrains(newPhysicalPort, name);
                    currentPhysicalDomains.Add(name, viewPort.PhysicalPort);
                }
                ViewPorts.RecalculateGeneralViewPort();
            }
            catch
            {
            }
            RaisePhysicalExtentChanged(currentPhysicalDomains);
        }

        /// <summary>
        /// Called for every viewport while zooming and panning; the base leaves the domain as it is.
        /// </summary>
        protected virtual IDomain2D GetPhysicalPortWithConstrains(IDomain2D domain, string portName)
        {
            return domain;
        }

        #endregion

        #region Actions Processing

        public event OnPhysicalExtentChanged PhysicalExtentChanged;

        private void RaisePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            if (PhysicalExtentChanged != null)
                PhysicalExtentChanged(currentPhysicalDomains);
        }

        #endregion
    }
}
