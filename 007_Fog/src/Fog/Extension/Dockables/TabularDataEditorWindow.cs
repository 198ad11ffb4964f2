/*
 * Hosts the tabular data editor as a dockable window. The project may supply its own
 * implementation, registered under IFogTabularDataCollection. Otherwise the nested default wraps a
 * new FogOldTabularDataEditor and reaches its Caption and Initialize through the
 * FogSpecialDataDockableEditor type.
 */
using System.Diagnostics.CodeAnalysis;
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
    /// Abstract implementation of dockable view for tabular data.
    /// </summary>
    public abstract class TabularDataEditorWindow : FogDockableWindow
    {
        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
        protected override IFogDockableWindowImpl ProvideDefaultImplementation()
        {
            // Each call creates a new default implementation and a new editor control.
            return new DefaultImplementation();
        }


        [SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
        protected override IFogDockableWindowImpl GetProjectSpecificImplementation(ICalveNia project)
        {
            // The registry lookup is keyed by IFogTabularDataCollection; the CA1062 suppression
            // covers the unchecked project argument.
            return project.DockableWindowImplementations.GetImplementation<IFogTabularDataCollection>();
        }


        //{region constructor}

        protected TabularDataEditorWindow()
        {
        }

        //{endregion}


        #region Nested type: DefaultImplementation

        private sealed class DefaultImplementation : FogDockableWindowImpl
        {
            public DefaultImplementation()
            {
                ImplementingControl = new FogOldTabularDataEditor();
                // The outer cast makes the compiler bind Caption, and Initialize below, on
                // FogSpecialDataDockableEditor rather than on FogOldTabularDataEditor.
                Caption = ((FogSpecialDataDockableEditor) (FogOldTabularDataEditor) ImplementingControl).Caption;
            }


            public override object WindowUserData
            {
                // The editor control is returned as the window's user data.
                get { return ImplementingControl; }
            }


            /// <summary>
            /// Both application objects are forwarded; the casts throw if ImplementingControl no
            /// longer holds the editor created above.
            /// </summary>
            public override void Initialize(IFogApplication fogApplication,
                                           IApplication application)
            {
                ((FogSpecialDataDockableEditor) (FogOldTabularDataEditor) ImplementingControl).Initialize(fogApplication,
                                                                                                          application);
            }
        }

        #endregion
    }
}
