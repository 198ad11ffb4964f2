using FOG.Interfaces;
using ESRI.ArcGIS.Framework;

namespace FOG.Common.ArcGisSystem
{
    /// <summary>
    /// Расширение методов для типа IDockableWindow (ESRI.ArcGIS.Framework.IDockableWindow). Расширения используются, т.к.
    /// IDockableWindow не подходит для унаследования (в ArcMap DockableWindowClass изначально унаследуется от
    /// IDockableWindow, а также применяется в окнах, что приводит у невозможности использовать наш класс CommandButton.
    /// </summary>
    public static class DockableWindowExtension
    {
        /// <summary>
        /// Расширение метода IDockableWindow.UserData
        /// </summary>
        /// <typeparam name="T">Тип, который нужно получить</typeparam>
        /// <param name="dockableWindow">Данные типа EsriDockableWindow</param>
        /// <returns>Обернутые (если необходимо) данные, хранимые в UserData как тип T</returns>
        public static T GetUserData<T>(this IDockableWindow dockableWindow)
        {
            object userData = dockableWindow.UserData;
            IFogDockableWindowUserDataProxy proxy = userData as IFogDockableWindowUserDataProxy;

            // When UserData is wrapped in the proxy, the wrapped value is returned instead. If the
            // value is not a T, the cast throws InvalidCastException, and a null value with a
            // value-type T throws NullReferenceException.
            return proxy == null ? (T) userData : (T) proxy.UserData;
        }
    }
}
