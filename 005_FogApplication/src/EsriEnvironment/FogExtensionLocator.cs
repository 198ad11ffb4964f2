using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;

namespace Fog.Application.EsriEnvironment
{
    /// <summary>
    /// This object allows to locate any other extension
    /// </summary>
    public class FogExtensionLocator : IFogExtensionLocator
    {
        /// <summary>
        /// The internal storage of extension program ID
        /// </summary>
        private string m_extensionProgId;

        /// <summary>
        /// This constructor derives program id from current extension type
        /// </summary>
        /// <param name="currentExtension">Current extension from which program id will be derived</param>
        public FogExtensionLocator(IFogExtension currentExtension)
        {
            // The extension's runtime type must carry a ProgId attribute. That ProgId is the key
            // later used to find the extension in the host.
            AttributeCollection attributes = TypeDescriptor.GetAttributes(currentExtension);

            var programIdAttribute = (ProgIdAttribute)attributes[typeof(ProgIdAttribute)];
            m_extensionProgId = programIdAttribute.Value;
        }

        /// <summary>
        /// This constructor derives program id from directly given program id string
        /// </summary>
        /// <param name="progId"></param>
        public FogExtensionLocator(string progId)
        {
            m_extensionProgId = progId;
        }

        /// <summary>
        /// This method gets an extension from the given application
        /// </summary>
        /// <param name="application">Given application</param>
        /// <returns>Actually found extension</returns>
        public IFogExtension GetExtension(IApplication application)
        {
            // The ProgId string is put in a UID, which ArcObjects resolves by program ID as well
            // as by GUID string.
            UID extensionUid = new UIDClass();
            // ReSharper disable PossiblyMistakenUseOfParamsMethod
            extensionUid.Value = m_extensionProgId;
            // ReSharper restore PossiblyMistakenUseOfParamsMethod

            return application.FindExtensionByCLSID(extensionUid) as IFogExtension;
        }
    }
}
