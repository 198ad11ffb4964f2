/*
 * Drives the hidden map selection tool through the application context. It finds the tool command
 * by its GUID, gives it a receiver and a dot-joined key, and makes it the current tool; it can
 * also end the current tool on request. The application object and the tool GUID are each looked
 * up on first use and then cached. Context must be set before any API method is called.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using Fog.Application;

namespace FOG.Project.GUI.EsriStrategies
{
    public class MapSelectionToolProxy
    {
        #region Properties

        public ApplicationContext Context { get; set; }
        #endregion

        #region Initialization

        /// <summary>
        /// Cached after first creation, so the factory is used at most once per proxy.
        /// </summary>
        private IFogApplication m_fogApplication;
        private string m_selectionToolGuid;
        private IFogApplication FogApplication
        {
            get
            {
                if( m_fogApplication == null )
                {
                    m_fogApplication = new FogApplicationFactory().CreateApplication();
                }
                return m_fogApplication;
            }
        }
        private string SelectionToolGuid
        {
            get
            {
                // Read once from the extension environment; later changes to that setting are not
                // seen by this proxy.
                if( m_selectionToolGuid == null )
                {
                    m_selectionToolGuid = FogApplication.ExtensionEnvironment.SelectionToolGuid;
                }
                return m_selectionToolGuid;
            }
        }

        #endregion

        #region API

        public void ActivateSelectionTool( IFogMapSelectionToolReceiver receiver, params string[] keyComponents )
        {
            // At least one key component is required, since the tool's key is built from them.
            if( keyComponents == null || keyComponents.Length == 0 )
                throw new ArgumentOutOfRangeException( "keyComponents" );

            var command = Context.GetCommandItem( SelectionToolGuid );
            // If the command is missing or is not the hidden selection tool, the call returns
            // silently and the current tool stays as it was.
            if( command == null || command.Command == null || !( command.Command is IHiddenMapSelectionTool ) )
            {
                return;
            }
            var tool = (IHiddenMapSelectionTool)command.Command;
            tool.SelectionReceiver = receiver;
            // For example, components "A" and "B" give the key "A.B".
            // MapSelectionToolStrategy.OnMapSelected splits the key back on dots, so a component
            // that contains a dot comes back as two.
            tool.Key = string.Join( ".", keyComponents );
            Context.CurrentTool = command;
        }
        public void ForceDeactivateCurrentTool()
        {
            // Asks the current tool to deactivate and clears it only if the tool agrees; a refusal
            // throws CurrentToolCantBeDisabledException. The current command must implement ITool,
            // or the cast throws.
            if( Context.CurrentTool != null && ( (ITool)Context.CurrentTool.Command ).Deactivate() )
            {
                Context.CurrentTool = null;
            }
            else if( Context.CurrentTool != null )
            {
                throw new CurrentToolCantBeDisabledException();
            }
        }
        public void DeactivateTool()
        {
            // Clears the current tool without asking it, unlike ForceDeactivateCurrentTool.
            Context.CurrentTool = null;
        }

        public void DeactivateSelectionToolIfCurrent()
        {
            if( Context.CurrentTool == null )
            {
                return;
            }
            // Compares the command's class GUID with the selection tool's, so that only the
            // selection tool is cleared, and not any other tool that happens to be current.
            var guid = new Guid( SelectionToolGuid );
            // A current item with a null command is cleared as well. new Guid throws if the stored
            // GUID text cannot be parsed.
            if( Context.CurrentTool.Command == null || Context.CurrentTool.Command.GetType().GUID == guid )
            {
                Context.CurrentTool = null;
            }
        }

        #endregion

    }
}
