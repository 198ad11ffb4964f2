/*
 * Hosts the time series viewer as a dockable window. FogDockableWindow gets either the project's
 * implementation registered under IFOGTimeSeriesViewer or a nested default. The default wraps a
 * new FormTimeSeriesViewer, takes its caption and forwards both applications to the form's
 * Initialize. The SuppressMessage attributes only silence the CA1062 argument check on the two
 * overrides.
 */
using System.Diagnostics.CodeAnalysis;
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
    /// Defines dockable time series viewer of FOG.NET Extension.
    /// </summary>
    public abstract class FogTimeSeriesViewer : FogDockableWindow
    {
        //{region IDockableWindow members}

        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
        protected override IFogDockableWindowImpl ProvideDefaultImplementation()
        {
            // Each call returns a new default implementation with its own form.
            return new DefaultImplementation();
        }


        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
        protected override IFogDockableWindowImpl GetProjectSpecificImplementation(ICalveNia project)
        {
            // The project parameter is used without a null check, which the CA1062 suppression
            // above covers; a null project throws.
            return project.DockableWindowImplementations.GetImplementation<IFOGTimeSeriesViewer>();
        }

        //{endregion}


        //{region constructor}

        protected FogTimeSeriesViewer()
        {
        }

        //{endregion constructor}


        #region Nested type: DefaultImplementation

        private sealed class DefaultImplementation : FogDockableWindowImpl
        {
            public DefaultImplementation()
            {
                ImplementingControl = new FormTimeSeriesViewer();
                // The caption is copied from the form at construction.
                Caption = ((FormTimeSeriesViewer) ImplementingControl).Caption;
            }


            public override object WindowUserData
            {
                // The form itself is the window's user data; the Initialize override below casts
                // ImplementingControl back to FormTimeSeriesViewer.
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
                ((FormTimeSeriesViewer) ImplementingControl).Initialize(fogApplication, application);
            }
        }

        #endregion
    }
}
