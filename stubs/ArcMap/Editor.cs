// Plain stand-in for the ArcMap host: the "ESRI Object Editor" extension (IEditor, IExtension and its edit events).
// It runs the edit session and operations on the edit workspace (IWorkspaceEdit) and raises the events,
// also OnCreateFeature/OnChangeFeature/OnDeleteFeature when objects of the edit workspace are stored or deleted.
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    /// <summary>The editor: one edit session at a time on one workspace, with edit operations.</summary>
    [ProgId("esriEditor.Editor")]
    public partial class Editor : IEditor, IExtension, IEditEvents_Event, IEditEvents2_Event, ISnapEnvironment
    {
        private readonly MxApplication m_application;
        private bool m_inOperation;

        public Editor(MxApplication application)
        {
            m_application = application;
        }

        public string Name => "ESRI Object Editor";

        public void Startup(ref object initializationData)
        {
        }

        public void Shutdown()
        {
            if (EditState == esriEditState.esriStateEditing)
            {
                StopEditing(false);
            }
        }

        public IApplication Parent => m_application;

        public IMap Map => m_application.MxDocument.FocusMap;

        public IScreenDisplay Display => m_application.MxDocument.ScreenDisplay;

        public esriEditState EditState { get; private set; } = esriEditState.esriStateNotEditing;

        public IWorkspace EditWorkspace { get; private set; }

        /// <summary>Starts an edit session (with undo/redo) on the workspace and raises OnStartEditing.</summary>
        public void StartEditing(IWorkspace workspace)
        {
            if (EditState == esriEditState.esriStateEditing)
            {
                throw new InvalidOperationException("An edit session is already running.");
            }
            (workspace as IWorkspaceEdit)?.StartEditing(true);
            EditWorkspace = workspace;
            EditState = esriEditState.esriStateEditing;
            if (workspace is ArcObjectsStandIn.GdbWorkspace gdb)
            {
                gdb.ObjectCreated += RaiseCreateFeature;
                gdb.ObjectChanged += RaiseChangeFeature;
                gdb.ObjectDeleted += RaiseDeleteFeature;
            }
            OnStartEditing?.Invoke();
        }

        /// <summary>Ends the edit session, saving or discarding the edits.</summary>
        public void StopEditing(bool saveChanges)
        {
            if (EditState != esriEditState.esriStateEditing)
            {
                return;
            }
            BeforeStopEditing?.Invoke(saveChanges);
            if (EditWorkspace is ArcObjectsStandIn.GdbWorkspace gdb)
            {
                gdb.ObjectCreated -= RaiseCreateFeature;
                gdb.ObjectChanged -= RaiseChangeFeature;
                gdb.ObjectDeleted -= RaiseDeleteFeature;
            }
            (EditWorkspace as IWorkspaceEdit)?.StopEditing(saveChanges);
            if (saveChanges)
            {
                OnSaveEdits?.Invoke();
            }
            EditState = esriEditState.esriStateNotEditing;
            EditWorkspace = null;
            m_inOperation = false;
            OnStopEditing?.Invoke(saveChanges);
        }

        public void StartOperation()
        {
            (EditWorkspace as IWorkspaceEdit)?.StartEditOperation();
            m_inOperation = true;
            OnStartOperation?.Invoke();
        }

        /// <summary>
        /// menuText is ignored in this stub; in ArcMap it names the operation on the Undo and Redo
        /// commands.
        /// </summary>
        public void StopOperation(string menuText)
        {
            BeforeStopOperation?.Invoke();
            (EditWorkspace as IWorkspaceEdit)?.StopEditOperation();
            m_inOperation = false;
            OnStopOperation?.Invoke();
        }

        public void AbortOperation()
        {
            if (m_inOperation)
            {
                (EditWorkspace as IWorkspaceEdit)?.AbortEditOperation();
            }
            m_inOperation = false;
            OnAbort?.Invoke();
        }

        private void RaiseCreateFeature(IObject obj)
        {
            OnCreateFeature?.Invoke(obj);
        }

        private void RaiseChangeFeature(IObject obj)
        {
            OnChangeFeature?.Invoke(obj);
        }

        private void RaiseDeleteFeature(IObject obj)
        {
            OnDeleteFeature?.Invoke(obj);
        }

        /// <summary>The editor's own extensions (such as the snapping window): the stand-in editor has none.</summary>
        public IExtension FindExtension(UID extensionID)
        {
            return null;
        }

        /// <summary>Draws the snapping agent: the stand-in draws nothing.</summary>
        public void InvertAgent(IPoint loc, int hdc)
        {
        }

        #region IEditEvents_Event

        public event IEditEvents_OnSelectionChangedEventHandler OnSelectionChanged;

        public event IEditEvents_OnStartEditingEventHandler OnStartEditing;

        public event IEditEvents_OnStopEditingEventHandler OnStopEditing;

        public event IEditEvents_OnChangeFeatureEventHandler OnChangeFeature;

        public event IEditEvents_OnCreateFeatureEventHandler OnCreateFeature;

        public event IEditEvents_OnDeleteFeatureEventHandler OnDeleteFeature;

        public event IEditEvents_OnUndoEventHandler OnUndo;

        public event IEditEvents_OnRedoEventHandler OnRedo;

        #endregion

        #region IEditEvents2_Event

        public event IEditEvents2_OnStartOperationEventHandler OnStartOperation;

        public event IEditEvents2_BeforeStopOperationEventHandler BeforeStopOperation;

        public event IEditEvents2_OnStopOperationEventHandler OnStopOperation;

        public event IEditEvents2_BeforeStopEditingEventHandler BeforeStopEditing;

        public event IEditEvents2_OnAbortEventHandler OnAbort;

        public event IEditEvents2_OnSaveEditsEventHandler OnSaveEdits;

        #endregion
    }
}
