using System;
using FOG.Project.ApplicationManagement;
using System.Windows.Forms;

namespace FOG.Extension.Base
{
    public abstract class FogApplicationToolbar :FOG.Common.FogToolbar
    {
        /// <summary>
        /// Создаёт полное название панели, с учётом имени приложения.
        /// </summary>
        protected string MakeFullToolbarCaption(string personalName)
        {
            // Example: for personal name " Selection ", the caption is the application name, one
            // space, then "Selection".
            return AbstractApplicationDescription.ApplicationName + " " + personalName.Trim();
        }
    }
}
