/*
 * Exposes a COM-visible ArcGIS extension that, on registration, adds its CLSID key to both the Mx
 * and Gx extension categories so either host can load it. The constructor creates a context event
 * factory and a project updater factory, and callers reach them through two read-only properties.
 * Startup keeps the host application the framework passes in, and Shutdown releases and clears it,
 * so that reference is only held between those two calls.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

using Fog.LegacySupport;

using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Extension
{
    
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F3B0AF79-94A3-46CA-A738-905BA0815382")]
    [ProgId("Fog.LegacySupport.Extension.FogLegacyExtension")]
    public class FogLegacyExtension : IExtension, IFogLegacyExtension
    {
        IApplication m_application;

        public FogLegacyExtension()
        {
            // Name is set to the same string as the ProgId.
            Name = "Fog.LegacySupport.Extension.FogLegacyExtension";
            EventFactory = new FogContextEventFactory();
            ProjectUpdaterFactory = new ProjectUpdaterFactory();
        }
        public void Startup(ref object initializationData)
        {
            // The cast expects an IApplication; any other object throws InvalidCastException here.
            m_application = (IApplication)initializationData;

        }
        public void Shutdown()
        {
            // A COM host reference is released here (a managed host has nothing to release), and
            // the field is cleared afterwards so the released object is not used again.
            if (Marshal.IsComObject(m_application))
                Marshal.ReleaseComObject(m_application);
            m_application = null;

        }
        public string Name { get; private set;  }

        #region Extension registration
        [ComRegisterFunction()]
        [ComVisible(false)]
        public static void RegisterFunction(Type t)
        {
            // The doubled braces emit literal braces around the GUID, so the key reads
            // HKEY_CLASSES_ROOT\CLSID\{F3B0AF79-94A3-46CA-A738-905BA0815382}.
            string keyString = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", t.GUID);
            MxExtension.Register(keyString);
            GxExtensions.Register(keyString);
        }
        [ComUnregisterFunction()]
        [ComVisible(false)]
        public static void UnregisterFunction(Type t)
        {
            // This builds the same key as RegisterFunction, so unregistration removes exactly the
            // category entries added there.
            string keyString = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", t.GUID);
            MxExtension.Unregister(keyString);
            GxExtensions.Unregister(keyString);
        }
        #endregion

        /// <summary>
        /// Both factories are assigned only in the constructor, so each instance returns the same
        /// factory objects for its whole lifetime.
        /// </summary>
        public IFogLegacyContextEventFactory EventFactory {get; private set;}
        public IFogLegacyProjectUpdaterFactory ProjectUpdaterFactory { get; private set; }
    }
}
