/*
 * Declares a window that can be shown, closed, disposed or handed out as an ArcGIS dockable
 * window. WindowClosing uses CancelEventHandler, so handlers receive a Cancel flag.
 */
using System.ComponentModel;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public interface IFOGWindow
    {
        bool IsVisible();
        void ShowWindow();
        void CloseWindow();
        
        object WindowData { get; }

        string WindowCaption { get; set; }

        IDockableWindow AsDockable();

        void DisposeWindow();

        event CancelEventHandler WindowClosing;
    }
}
