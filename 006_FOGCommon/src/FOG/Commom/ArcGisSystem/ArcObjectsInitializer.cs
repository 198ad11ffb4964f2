using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;
#pragma warning disable 219

namespace FOG.Commom.ArcGisSystem
{
    /// <summary>
    /// Common class for all ArcObjects framework-oriented applications
    /// Initializes ArcObjects by ESRI.ArcGIS.esriSystem.AoInitializeClass class and binds to the available ArcGIS license
    /// </summary>
    public class ArcObjectsInitializer
    {
        #region Fields

        /// <summary>
        /// ArcObjects license initializer
        /// </summary>
        private IAoInitialize m_initializer;

        #endregion

        #region public ctor

        public ArcObjectsInitializer()
        {
            m_initializer = new AoInitializeClass();
        }

        #endregion

        #region Public method

        public void InitializeAvailableArcGisLicense()
        {
            BindToProduct();
        }

        #endregion

        #region private method

        private void BindToProduct()
        {
            // Only the Engine product is bound. The AoInitialize object made in the constructor is
            // not used to check out a license here.
            RuntimeManager.BindLicense(ProductCode.Engine);
        }

        public void FreeAllLicenses()
        {
            // Releases the COM initializer and clears the field. A second call would pass null to
            // ReleaseComObject.
            Marshal.ReleaseComObject(m_initializer);
            m_initializer = null;
        }

        #endregion
    }
}
