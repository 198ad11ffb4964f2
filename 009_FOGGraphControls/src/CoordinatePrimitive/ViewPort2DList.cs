/*
 * Keeps named 2D view ports in insertion order, together with a general view port that spans them
 * all. A dictionary maps names to view ports, and a parallel name list means index i in the view
 * port list and in the name list refer to the same entry. Setters for time-axis mode, time
 * converter and device rectangle push the value to every view port and to the general one.
 * RecalculateGeneralViewPort merges the physical extents and device rectangles into the general
 * port, then gives every view port the shared X range.
 */
namespace FOG.GraphControls.CoordinatePrimitive
{
	using System.Collections.Generic;
	using System.Drawing;

	using FOG.Interfaces;
	
	public sealed class ViewPort2DList : IViewPort2DList
	{
		private readonly List<IViewPort2D> m_viewPorts = new List<IViewPort2D>();
		private readonly List<string> m_names = new List<string>();
		private readonly Dictionary<string, IViewPort2D> m_viewPortsByName = new Dictionary<string, IViewPort2D>();
		private IViewPort2D m_generalViewPort = null;

		public ViewPort2DList()
		{}

		public IList<IViewPort2D> ViewPorts
		{
			get
			{
				return m_viewPorts;
			}
		}

		/// <summary>
		/// A duplicate name throws from the dictionary Add after the view port has already been
		/// appended to the list. The general port is created on the first add but gets its extents
		/// only from RecalculateGeneralViewPort, which runs here only when recalculateViewPort is
		/// true.
		/// </summary>
		public void AddViewPort(IViewPort2D viewPort, string name, bool recalculateViewPort)
		{
			ViewPorts.Add(viewPort);
			m_viewPortsByName.Add(name, viewPort);
			m_names.Add(name);

			if (m_generalViewPort == null)
				m_generalViewPort = new ViewPort2D();
			if (recalculateViewPort)
				RecalculateGeneralViewPort();
		}

		public bool ContainsName(string name)
		{
			return m_viewPortsByName.ContainsKey(name);
		}

		/// <summary>
		/// An unknown name falls back to the first view port; the result is null only when the list
		/// is empty.
		/// </summary>
		public IViewPort2D this[string name]
		{
			get
			{	
				if (ContainsName(name))
					return m_viewPortsByName[name];
				else if (m_viewPorts.Count > 0)
					return m_viewPorts[0];
				else
					return null;
			}
		}
		public void Clear()
		{
			m_names.Clear();
			m_generalViewPort = null;
			m_viewPorts.Clear();
			m_viewPortsByName.Clear();
		}

		public int Count
		{
			get
			{
				return m_viewPorts.Count;
			}
		}

		public string GetName(int index)
		{
			return m_names[index];
		}
	
		public IViewPort2D this[int index]
		{
			get
			{
				return m_viewPorts[index];
			}
		}

		public IViewPort2D GeneralViewPort
		{
			get
			{
				return m_generalViewPort;
			}
		}
		
		public bool IsTimeAxisX
		{
			set
			{
				for (int i = 0; i < m_viewPorts.Count; ++i) 
				{
                    IViewPort2D current = ViewPorts[i];
                    current.IsTimeAxisX = value;
				}
				if (m_generalViewPort!=null) 
				{
					m_generalViewPort.IsTimeAxisX = value;
				}
			}
			
		}
        public IFogTimeInfoConverter TimeInfoConverter
        {
            set
            {
                for (int i = 0; i < m_viewPorts.Count; ++i)
                {
                    IViewPort2D current = ViewPorts[i];
                    current.TimeInfoConverter = value;
                }
                if (m_generalViewPort != null)
                {
                    m_generalViewPort.TimeInfoConverter = value;
                }
            }
        }
		public Rectangle DevicePort
		{
			set
			{
				for (int i = 0; i < m_viewPorts.Count; ++i) 
				{
					IViewPort2D current = ViewPorts[i];
					current.DevicePort = value;
				}
				if (m_generalViewPort!=null)
				{
					m_generalViewPort.DevicePort = value;
				} 
			}
		}

		/// <summary>
		/// The getter builds a new collection on every call, so adding entries to it does not
		/// change this list. The setter ignores names that are not present.
		/// </summary>
		public IDomain2dCollection PhysicalPorts
		{
			get
			{
				IDomain2dCollection ports = new Domain2dCollection();
				for (int i = 0; i < Count; i++)				
				{
					IViewPort2D current = this[i];
					ports.Add(GetName(i), current.PhysicalPort);
				}
				return ports;
			}
			set
			{
				foreach (KeyValuePair<string, IDomain2D> pair in value)
				{
					if (ContainsName(pair.Key))
					{
						this[pair.Key].PhysicalPort = pair.Value;
					}
				}
			}
		}
		
		/// <summary>
		/// Expresses the main port's current extent as fractions of its maximum extent and applies
		/// the same fractions to each named maximum extent. For example, a main maximum X of 0..100
		/// with a current X of 20..60 gives 0.2 and 0.6, so a view port whose maximum X is
		/// 1000..2000 gets 1200..1600. A zero size on the passed main maximum extent is overwritten
		/// with 100 before dividing.
		/// </summary>
		public void SetPhysicalPortsByMain(IDomain2D mainCurrentExtent, IDomain2D mainMaxExtent, IDomain2dCollection maxExtents)
		{
			if (mainMaxExtent.SizeX == 0)
			{
				mainMaxExtent.SizeX = 100;
			}
			if (mainMaxExtent.SizeY == 0)
			{
				mainMaxExtent.SizeY = 100;
			}
			
			double deltaBottom = (mainCurrentExtent.MinX - mainMaxExtent.MinX)/mainMaxExtent.SizeX;
			double deltaTop = (mainCurrentExtent.MaxX - mainMaxExtent.MinX)/mainMaxExtent.SizeX;
			
			double deltaLeft = (mainCurrentExtent.MinY - mainMaxExtent.MinY)/mainMaxExtent.SizeY;
			double deltaRight = (mainCurrentExtent.MaxY - mainMaxExtent.MinY)/mainMaxExtent.SizeY;
			
			foreach (KeyValuePair<string, IDomain2D> pair in maxExtents)
			{
				if (ContainsName(pair.Key))
				{
					IDomain2D maxExtent = pair.Value;
					double minX = maxExtent.MinX + (maxExtent.SizeX*deltaBottom);
					double minY = maxExtent.MinY + (maxExtent.SizeY*deltaLeft);
					double maxX = maxExtent.MinX + (maxExtent.SizeX*deltaTop);
					double maxY = maxExtent.MinY + (maxExtent.SizeY*deltaRight);
					IDomain2D resultPort =new Domain2D(minX,  minY, maxX - minX, maxY - minY); 
					this[pair.Key].PhysicalPort = resultPort;
				}
			}
		}
		
		/// <summary>
		/// Unions every physical port into one domain. Across the device rectangles, physRight
		/// collects the least Left, physLeft the greatest Right, physBottom the least Top and
		/// physTop the greatest Bottom.
		/// </summary>
		public void RecalculateGeneralViewPort()
		{
			IDomain2D resultPort = null;
			int physLeft = int.MinValue;
			int physRight = int.MaxValue;
			int physTop = int.MinValue;
			int physBottom = int.MaxValue;
			
			for (int i = 0; i < m_viewPorts.Count; ++i)
			{
				IViewPort2D current = ViewPorts[i];
				if (resultPort == null)
				{
					resultPort = new Domain2D(current.PhysicalPort);
				}
				else
				{
					resultPort.UnionWith(current.PhysicalPort);
				}
				
				if (current.DevicePort.Top < physBottom)
				{
					physBottom = current.DevicePort.Top;
				}
				if (current.DevicePort.Bottom > physTop)
				{
					physTop = current.DevicePort.Bottom;
				}
				if (current.DevicePort.Left < physRight)
				{
					physRight = current.DevicePort.Left;
				}
				if (current.DevicePort.Right > physLeft)
				{
					physLeft = current.DevicePort.Right;
				}
			}
			
			if (m_generalViewPort == null)
			{
				m_generalViewPort = new ViewPort2D();
			}
			// With no view ports, the sentinels and the null result leave the general port's
			// extents untouched.
			if (physLeft != int.MinValue && physTop != int.MinValue && physRight != int.MaxValue && physBottom != int.MaxValue && resultPort != null)
			{
				Rectangle newDevicePort = new Rectangle(physRight, physBottom, physLeft - physRight, physTop - physBottom);
				m_generalViewPort.DevicePort = newDevicePort;
				m_generalViewPort.PhysicalPort = resultPort;

				// Each view port then takes the union's X range while keeping its own Y range, so
				// all ports share one X range.
				for (int i = 0; i < m_viewPorts.Count; ++i)
				{
					IViewPort2D current = ViewPorts[i];
					current.PhysicalPort = new Domain2D(m_generalViewPort.PhysicalPort.MinX, current.PhysicalPort.MinY , m_generalViewPort.PhysicalPort.SizeX, current.PhysicalPort.SizeY);
				}
			}
		}	
		
	}
}
