using System.Xml.Serialization;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace Fog.Application
{
    /// <summary>
    /// This base contains the common information about applications build on FOG-based applications
    /// </summary>
    public abstract class AbstractApplicationDescription : IFogApplicationDescription
    {
        #region Constants

        /// <summary>
        /// This is application common owner name
        /// </summary>
        public const string GALROVEL_APPLICATION_CONTRACT_NAME = "Galrovel App";

        /// <summary>
        /// This is application EVDANIA's owner name
        /// </summary>
        public const string EVDANIA_APPLICATION_CONTRACT_NAME = "Evdania App";

        /// <summary>
        /// This is the schema version's version for v10 ArcGIS addon
        /// </summary>
        public const string ARCGIS_VERSION_10 = "10";

        /// <summary>
        /// This is the schema version's version for v9.3 ArcGIS addon
        /// </summary>
        public const string ARCGIS_VERSION_9_3 = "9.3";

        #endregion

        #region Properties

        /// <summary>
        /// This description contains whole common product description
        /// </summary>
        public abstract string ApplicationDescription { get; }

        /// <summary>
        /// The explicit implementation forwards to the static property, so the name can also be
        /// read without an instance.
        /// </summary>
        string IFogApplicationDescription.ApplicationName
        {
            get { return ApplicationName; }
        }

        /// <summary>
        /// Every application built on this base returns the same resource value here.
        /// </summary>
        public static string ApplicationName
        {
            get { return Resources.FOG_INVARIANT_NAME; }
        }

        /// <summary>
        /// This is the product full name which covers <see cref="ApplicationName"/>
        /// and <see cref="Resources.EXTENSION_NAME_SUFFIX"/>
        /// </summary>
        public string ProductName
        {
            // Joins the name and the resource suffix with one space between them.
            get { return ApplicationName + " " + Resources.EXTENSION_NAME_SUFFIX; }
        }

        /// <summary>
        /// XmlIgnore keeps these install paths out of any XML serialization of the description.
        /// </summary>
        [XmlIgnore]
        public string CommonProgramDataSubpath { get; protected set; }

        /// <summary>
        /// Set by derived descriptions; null until then.
        /// </summary>
        [XmlIgnore]
        public string RegistryKeyPath { get; protected set; }

        #endregion
    }
}
