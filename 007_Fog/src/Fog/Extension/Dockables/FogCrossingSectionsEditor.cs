/*
 * Hosts the cross section editor as a dockable window. FogDockableWindow asks this class for one
 * of two implementations. The first is a project-specific one, looked up in the project's registry
 * by the ICrossSectionEditorFormSetting type. The second is the nested default, which wraps a new
 * FogCrossingSectionEditor control and forwards initialization to it.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.Project;
using FOG.Project.Dockables;


namespace Fog.Extension.Dockables
{
    /// <summary>
    /// Defines dockable section editor of Fog.NET Extension.
    /// </summary>
    public abstract class FogCrossingSectionsEditor : FogDockableWindow
    {
        //{region  IDockableWindow members}

        protected override IFogDockableWindowImpl ProvideDefaultImplementation()
        {
            // Every call builds a fresh implementation and a fresh control.
            return new DefaultImplementation();
        }


        protected override IFogDockableWindowImpl GetProjectSpecificImplementation(ICalveNia project)
        {
            // The project is dereferenced without a check, so a null project throws.
            return project.DockableWindowImplementations.GetImplementation<ICrossSectionEditorFormSetting>();
        }

        //{endregion}


        //{region constructor}

        protected FogCrossingSectionsEditor()
        {
        }

        //{endregion constructor}


        #region Nested type: DefaultImplementation

        private sealed class DefaultImplementation : FogDockableWindowImpl
        {
            public DefaultImplementation()
            {
                ImplementingControl = new FogCrossingSectionEditor();
                // The window caption is taken from the control once, at construction.
                Caption = ((FogCrossingSectionEditor) ImplementingControl).Caption;
            }


            public override object WindowUserData
            {
                // The control itself is exposed as the window's user data.
                get { return ImplementingControl; }
            }


            /// <summary>
            /// Casts back to the concrete control; this works only while ImplementingControl still
            /// holds the instance set in the constructor.
            /// </summary>
            public override void Initialize(IFogApplication fogApplication,
                                           IApplication application)
            {
                ((FogCrossingSectionEditor) ImplementingControl).Initialize(fogApplication, application);
            }
        }

        #endregion
    }
}
