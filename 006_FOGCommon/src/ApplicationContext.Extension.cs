using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using FOG.Interfaces;

namespace FOG.Common
{
    public partial class ApplicationContext
    {
        /// <summary>
        /// Gets application command item by command guid, with no UID subtype.
        /// </summary>
        /// <param name="guid">guid of command</param>
        /// <param name="noRecurse">whether to look in subbars (bars children)</param>
        /// <param name="noCreate">whether to avoid creation of command when it isn't found in the application</param>
        /// <returns>null on fail</returns>
        public ICommandItem GetCommandItem(string guid, bool noRecurse, bool noCreate)
        {
            return GetCommandItem(guid, noRecurse, noCreate, -1);
        }

        /// <summary>
        /// Gets the first extension of the application that is a FOG extension; null when the
        /// application has none.
        /// </summary>
        public IFogExtension GetFogExtension()
        {
            var extensionManager = Application as IExtensionManager;
            if (extensionManager == null)
            {
                return null;
            }

            for (int i = 0; i < extensionManager.ExtensionCount; i++)
            {
                var fogExtension = extensionManager.get_Extension(i) as IFogExtension;
                if (fogExtension != null)
                {
                    return fogExtension;
                }
            }
            return null;
        }
    }
}
