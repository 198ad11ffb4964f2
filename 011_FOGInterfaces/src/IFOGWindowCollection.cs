/*
 * Declares a disposable set of windows with a main and a current window and creation of new
 * windows. Windows can be shown as the current, main or last one. They can be hidden all together
 * or all except the main one.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFOGWindowCollection : IDisposable
    {
        bool IsEmpty { get; }

        IFOGWindow MainWindow { get; set; }

        IList<IFOGWindow> AvailableWindows { get; }
        IFOGWindow CreateNewWindow();

        IFOGWindow CurrentWindow { get; set; }

        bool IsAnyWindowVisible();

        void ShowCurrentWindow();
        void ShowMainWindow();
        void ShowLastWindow();

        void HideAllWindows();
        void HideAllWindowsButNotMain();

    }
}
