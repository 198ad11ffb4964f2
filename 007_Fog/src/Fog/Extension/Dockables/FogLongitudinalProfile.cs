/*
 * Hosts the longitudinal profile dialog as a dockable window. Like the other dockable windows, it
 * returns either the project's implementation registered under ILongitudinalProfileDataset or a
 * nested default that wraps a new LongitudalProfileDialog. The default differs from the others in
 * two ways: it keeps the window open across project changes, and it registers itself with the
 * extension's profile manager during Initialize, after the dialog has been initialized.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Dockables;



namespace Fog.Extension.Dockables
{
    /// <summary>
    /// Defines dockable longitudinal profile window of Fog.NET Extension.
    /// </summary>
    public abstract class FogLongitudinalProfile : FogDockableWindow
    {
        //{region  IDockableWindow members}

        protected override IFogDockableWindowImpl ProvideDefaultImplementation()
        {
            return new DefaultImplementation();
        }


        protected override IFogDockableWindowImpl GetProjectSpecificImplementation(ICalveNia project)
        {
            // The implementation is looked up by the ILongitudinalProfileDataset type in the
            // project's registry; a null project throws.
            return project.DockableWindowImplementations.GetImplementation<ILongitudinalProfileDataset>();
        }

        //{endregion}


        //{region constructor}

        protected FogLongitudinalProfile()
        {
        }

        //{endregion constructor}


        #region Nested type: DefaultImplementation

        private sealed class DefaultImplementation : FogDockableWindowImpl
        {
            public DefaultImplementation()
            {
                ImplementingControl = new LongitudalProfileDialog();
                Caption = ((LongitudalProfileDialog) ImplementingControl).Caption;
                // Among the default implementations, only this one turns
                // CloseWindowOnProjectChange off.
                CloseWindowOnProjectChange = false;
            }


            public override object WindowUserData
            {
                // The dialog itself is the window's user data.
                get { return ImplementingControl; }
            }


            /// <summary>
            /// Performs control specific initialization.
            /// </summary>
            /// <param name="fogApplication"></param>
            /// <param name="application"></param>
            public override void Initialize(IFogApplication fogApplication,
                                           IApplication application)
            {
                ((LongitudalProfileDialog) ImplementingControl).Initialize(fogApplication, application);
                // The dialog is initialized first, then the profile manager is told about this
                // implementation; the cast throws if the manager does not implement
                // IFogProfileManagerImpl.
                var extension = fogApplication.ExtensionEnvironment.GetExtension(application);
                ((IFogProfileManagerImpl)extension.ProfileManager).OnNewProfileWindowImplementation(this);
            }
        }

        #endregion
    }
}
