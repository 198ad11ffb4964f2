// Plain stand-in for the ArcMap host: a dockable window (IDockableWindow, IWindowPosition) around a plug-in's IDockableWindowDef;
// the host window shows its ChildHWND control in the side pane while it is shown.
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>The plug-in's window definition, its control and whether it is shown.</summary>
    public class DockableWindow : IDockableWindow, IWindowPosition
    {
        private bool m_visible;
        private string m_caption;

        public DockableWindow(IDockableWindowDef definition)
        {
            Definition = definition;
            ID = new UIDClass { Value = definition.GetType().GUID.ToString("B") };
        }

        /// <summary>The plug-in's definition.</summary>
        public IDockableWindowDef Definition { get; }

        /// <summary>The control behind the definition's ChildHWND (read once; null when it gives none).</summary>
        public Control Control { get; private set; }

        /// <summary>Raised when the window is shown or hidden.</summary>
        public event EventHandler Changed;

        /// <summary>Reads ChildHWND and finds the control with that handle.</summary>
        internal void CreateControl()
        {
            int handle = Definition.ChildHWND;
            Control = handle == 0 ? null : Control.FromHandle(new IntPtr(handle));
        }

        public UID ID { get; }

        public string Name => Definition.Name;

        public string Caption
        {
            get { return m_caption ?? Definition.Caption; }
            set { m_caption = value; }
        }

        public object UserData => Definition.UserData;

        public void Show(bool Show)
        {
            m_visible = Show;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public bool IsVisible()
        {
            return m_visible;
        }

        /// <summary>Where a floating window stands; the side pane does not use it.</summary>
        public void Move(int Left, int Top, int Width, int Height)
        {
            this.Left = Left;
            this.Top = Top;
            this.Width = Width;
            this.Height = Height;
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>Hides for esriDockHide, else shows (the side pane is the only place it docks).</summary>
        public void Dock(esriDockFlags dockFlags)
        {
            Show(dockFlags != esriDockFlags.esriDockHide);
        }
    }
}
