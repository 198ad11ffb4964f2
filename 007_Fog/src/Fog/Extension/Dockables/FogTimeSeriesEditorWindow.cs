/*
 * Hosts the time series editor as a dockable window, choosing between the project's implementation
 * registered under IFOGTimeSeries and a nested default. The default wraps a new
 * FOGTimeSeriesEditor, copies its caption and, on Initialize, calls only its OnCreate with the
 * ESRI application.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.GraphControls;
using FOG.GraphControls.Controls;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Dockables;


namespace Fog.Extension.Dockables
{
    /// <summary>
    /// Abstract implementation of dockable view for time series data.
    /// </summary>
    public abstract class FogTimeSeriesEditorWindow : FogDockableWindow
    {
        protected override IFogDockableWindowImpl ProvideDefaultImplementation()
        {
            // Each call returns a new default implementation with its own editor.
            return new DefaultImplementation();
        }


        protected override IFogDockableWindowImpl GetProjectSpecificImplementation(ICalveNia project)
        {
            // The registry lookup is keyed by IFOGTimeSeries; a null project throws.
            return project.DockableWindowImplementations.GetImplementation<IFOGTimeSeries>();
        }


        //{region constructor}

        protected FogTimeSeriesEditorWindow()
        {
        }

        //{endregion}


        #region Nested type: DefaultImplementation

        private sealed class DefaultImplementation : FogDockableWindowImpl
        {
            public DefaultImplementation()
            {
                ImplementingControl = new FOGTimeSeriesEditor();
                // The caption is read once from the new control.
                Caption = ((FOGTimeSeriesEditor) ImplementingControl).Caption;
            }


            public override object WindowUserData
            {
                get { return ImplementingControl; }
            }


            /// <summary>
            /// fogApplication is not passed on; the editor receives only the ESRI application.
            /// </summary>
            public override void Initialize(IFogApplication fogApplication,
                                           IApplication application)
            {
                ((FOGTimeSeriesEditor) ImplementingControl).OnCreate(application);
            }
        }

        #endregion
    }
}
