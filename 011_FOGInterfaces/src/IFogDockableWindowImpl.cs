using System.Windows.Forms;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    /// <summary>
    /// The content a dockable window shows: its caption and control.
    /// </summary>
    public interface IFogDockableWindowImpl
    {
        string Caption { get; }

        Control ImplementingControl { get; }

        bool CloseWindowOnProjectChange { get; }

        object WindowUserData { get; }

        void Initialize(IFogApplication fogApplication, IApplication application);
    }
}
