/*
 * Binds the process to an installed ArcGIS runtime, initializes a license, and releases it at
 * exit. ArcObjectsInitializer is a facade that forwards to a private implementation created in its
 * constructor. ArcObjectsInitializerImpl10 binds the runtime, trying Desktop before Engine. It
 * then creates the AoInitialize COM object and binds a license. Any failure reaches callers as
 * ArcObjectsInitializationExcepion, which App catches to show the error and stop.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS;
using ESRI.ArcGIS.esriSystem;
using ProjectUpdater.Properties;

namespace ProjectUpdater
{
    [Serializable]
    class ArcObjectsInitializationExcepion : Exception
    {
        public ArcObjectsInitializationExcepion(string messsage)
            : base(messsage)
        {

        }

        public ArcObjectsInitializationExcepion(string messsage, Exception innerEx)
            : base(messsage, innerEx)
        {

        }
    }

    class ArcObjectsInitializer
    {
        private abstract class ArcObjectsInitializerImpl
        {
            /// <summary>
            /// Created only after a runtime bind succeeds; FreeAllLicenses releases it.
            /// </summary>
            protected IAoInitialize m_initializer;

            public abstract void InitializeAvailableArcGisLicense();

            public virtual void FreeAllLicenses()
            {
                // Releases the COM reference and nulls the field, so a repeated call does nothing.
                if (m_initializer != null)
                    Marshal.ReleaseComObject(m_initializer);
                m_initializer = null;
            }
        }


        private class ArcObjectsInitializerImpl10 : ArcObjectsInitializerImpl
        {
            private esriLicenseProductCode m_initializedProduct;

            public override void InitializeAvailableArcGisLicense()
            {
                BindToProduct();
            }

            private void BindToProduct()
            {
                try
                {
                    // The runtime must be bound before AoInitialize can be created or a license
                    // bound, hence this order.
                    Bind();
                    BindToProductArcGis10();
                }
                catch (Exception ex)
                {
                    // Every failure, including the one Bind throws itself, reaches callers as this
                    // single exception type, with the caught exception's message.
                    throw new ArcObjectsInitializationExcepion(ex.Message, ex.InnerException);
                }
            }

            private void BindToProductArcGis10()
            {
                RuntimeManager.BindLicense(ProductCode.EngineOrDesktop);
            }

            private void Bind()
            {
                // Engine is tried only when the Desktop bind fails. If both fail, the resource
                // message is thrown and no COM object is created.
                if (!RuntimeManager.Bind(ProductCode.Desktop) &&
                    !RuntimeManager.Bind(ProductCode.Engine))
                    throw new ArcObjectsInitializationExcepion(Resources.CAN_T_BIND_TO_ARC_GIS);

                m_initializer = new AoInitializeClass();
            }

            public override void FreeAllLicenses()
            {
                // Shutdown must run while the COM object is still referenced, so it comes before
                // the base method releases it.
                if (m_initializer != null && m_initializedProduct != 0)
                    m_initializer.Shutdown();
                base.FreeAllLicenses();
            }
        }

        private readonly ArcObjectsInitializerImpl m_implementation;

        public ArcObjectsInitializer()
        {
            // Only constructs the implementation; no binding happens until
            // InitializeAvailableArcGisLicense is called.
            m_implementation = new ArcObjectsInitializerImpl10();
        }

        public void InitializeAvailableArcGisLicense()
        {
            m_implementation.InitializeAvailableArcGisLicense();
        }

        public void FreeAllLicenses()
        {
            m_implementation.FreeAllLicenses();
        }
    }
}
