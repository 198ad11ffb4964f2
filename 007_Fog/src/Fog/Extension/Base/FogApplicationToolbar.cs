using Fog.Extension.Impl;
using FOG.Interfaces;
using System.Xml.Serialization;
using Fog.Application;

namespace Fog.Extension.Base
{
    /// <summary>
    /// Наследуемость: для отдельного FOG Appliction (например Hystem, GB и т. п.).
    /// В базовом Extension должна быть создана унаследованная версия данного класса
    /// и помещены в XML все экземпляры нужных команд меню и тулбаров для конкретного FOG Application.
    /// </summary>
    public abstract class FogApplicationToolbar : FogToolbar
    {
        /// <summary>
        /// Joins the application name and the trimmed personalName with one space, so "  Tools "
        /// becomes "&lt;ApplicationName&gt; Tools". A null personalName throws.
        /// </summary>
        protected string MakeFullToolbarCaption(string personalName)
        {
            return AbstractApplicationDescription.ApplicationName + " " + personalName.Trim();
        }

        protected FogApplicationToolbar()
        {
        }
    }
}
