/*
 * Relays editor notifications to this class's own public events, but only while the extension is
 * enabled and the editor's edit workspace matches the current project's workspace. Every private
 * handler follows the same path: check for subscribers, check CanHandleEvent, invoke, and catch
 * any exception into the trace output. The gate reads the shared fields m_editor and
 * m_fogExtension on every call, so its result can change between notifications.
 */
namespace FOG.Common
{
  using System;
  using System.Diagnostics;
  using ESRI.ArcGIS.Editor;
  using ESRI.ArcGIS.Geodatabase;
  using FOG.Interfaces;

  public sealed partial class FogEditorEvents : IFogEditorEvents
  {
    /// <summary>
    /// Undo notifications are forwarded with no arguments; the handlers below follow the same
    /// pattern.
    /// </summary>
    private void FOGEditorEvents_OnUndo()
    {
      // The try covers both the gate and the subscribers, so an exception from either is written
      // to the trace and never reaches the editor that raised the notification.
      try
      {
        // The subscriber check comes first, so the project lookup inside CanHandleEvent runs only
        // when someone has subscribed.
        if (OnUndo != null && CanHandleEvent)
        {
          OnUndo();
        }
      }
      catch (Exception error)
      {
          // Errors are only traced, so a subscriber that throws is otherwise silent.
          Trace.WriteLine(error.ToString());
      }
    }

    /// <summary>
    /// Computed on every call with no caching, so switching the current project or edit workspace
    /// takes effect from the next notification.
    /// </summary>
    private bool CanHandleEvent
    {
      get
      {
        // Enabled is read before IsFogWorkspace runs its own null checks.
        return m_fogExtension.Enabled && IsFogWorkspace;
      }
    }

    /// <summary>
    /// Returns false while m_editor or m_fogExtension is null, or while there is no current
    /// project, so the events stay quiet in those states.
    /// </summary>
    private bool IsFogWorkspace
    {
      get
      {
        if( (null == m_editor) || (null == m_fogExtension) )
          return false;

        // The current project is taken from the repository at call time, not stored.
        ICalveNia project = m_fogExtension.ProjectRepository.CurrentProject;

        if( null == project )
          return false;

        // Compares the project's workspace with the editor's EditWorkspace through
        // GdbUtils.Equals, not by reference.
        return GdbUtils.Equals(project.Structure.Workspace, m_editor.EditWorkspace);
      }
    }

    /// <summary>
    /// The save flag is passed to subscribers unchanged.
    /// </summary>
    void FOGEditorEvents_OnStopEditing(bool save)
    {
      try
      {
        if (OnStopEditing != null && CanHandleEvent)
        {
          OnStopEditing(save);
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnStartEditing()
    {
      try
      {
        if (OnStartEditing != null && CanHandleEvent)
        {
          OnStartEditing();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    /// <summary>
    /// Passes the same save flag as the stop-editing notification that follows it.
    /// </summary>
    void FOGEditorEvents_BeforeStopEditing(bool save)
    {
      try
      {
        if (BeforeStopEditing != null && CanHandleEvent)
        {
          BeforeStopEditing(save);
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnSaveEdits()
    {
      try
      {
        if (OnSaveEdits != null && CanHandleEvent)
        {
          OnSaveEdits();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnSelectionChanged()
    {
      try
      {
        if (OnSelectionChanged != null && CanHandleEvent)
        {
          OnSelectionChanged();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnRedo()
    {
      try
      {
        if (OnRedo != null && CanHandleEvent)
        {
          OnRedo();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    /// <summary>
    /// The deleted object is passed to subscribers as received.
    /// </summary>
    void FOGEditorEvents_OnDeleteFeature(IObject obj)
    {
      try
      {
        if (OnDeleteFeature != null && CanHandleEvent)
        {
          OnDeleteFeature(obj);
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnCreateFeature(IObject obj)
    {
      try
      {
        if (OnCreateFeature != null && CanHandleEvent)
        {
          OnCreateFeature(obj);
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnChangeFeature(IObject obj)
    {
      try
      {
        if (OnChangeFeature != null && CanHandleEvent)
        {
          OnChangeFeature(obj);
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    /// <summary>
    /// Operation start, before-stop, stop and abort notifications each map to their own public
    /// event.
    /// </summary>
    void FOGEditorEvents_OnStartOperation()
    {
      try
      {
        if (OnStartOperation != null && CanHandleEvent)
        {
          OnStartOperation();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_BeforeStopOperation()
    {
      try
      {
        if (BeforeStopOperation != null && CanHandleEvent)
        {
          BeforeStopOperation();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    void FOGEditorEvents_OnStopOperation()
    {
      try
      {
        if (OnStopOperation != null && CanHandleEvent)
        {
          OnStopOperation();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    /// <summary>
    /// An abort notification raises OnAbortOperation, whose name differs from this handler's.
    /// </summary>
    void FOGEditorEvents_OnAbort()
    {
      try
      {
        if (OnAbortOperation != null && CanHandleEvent)
        {
          OnAbortOperation();
        }
      }
      catch (Exception error)
      {
        Trace.WriteLine(error.ToString());
      }
    }

    /// <summary>
    /// Each event stays null until something subscribes, and the matching handler checks for that
    /// before invoking it.
    /// </summary>
    public event IFOGEditorEvents_OnUndoEventHandler OnUndo;

    public event IFOGEditorEvents_OnRedoEventHandler OnRedo;

    public event IFOGEditorEvents_OnSelectionChangedEventHandler OnSelectionChanged;

    public event IFOGEditorEvents_OnStartEditingEventHandler OnStartEditing;

    public event IFOGEditorEvents_BeforeStopEditingEventHandler BeforeStopEditing;

    public event IFOGEditorEvents_OnStopEditingEventHandler OnStopEditing;

    public event IFOGEditorEvents_OnSaveEditsEventHandler OnSaveEdits;

    public event IFOGEditorEvents_OnChangeFeatureEventHandler OnChangeFeature;

    public event IFOGEditorEvents_OnCreateFeatureEventHandler OnCreateFeature;

    public event IFOGEditorEvents_OnDeleteFeatureEventHandler OnDeleteFeature;

    public event IFOGEditorEvents_OnStartOperationEventHandler OnStartOperation;

    public event IFOGEditorEvents_BeforeStopOperationEventHandler BeforeStopOperation;

    public event IFOGEditorEvents_OnStopOperationEventHandler OnStopOperation;

    public event IFOGEditorEvents_OnAbortOperationEventHandler OnAbortOperation;

    /// <summary>
    /// While this field is null, IsFogWorkspace returns false and every notification is suppressed.
    /// </summary>
    private IEditor m_editor = null;

    /// <summary>
    /// The readonly field can only be assigned when the object is constructed.
    /// </summary>
    private readonly IFogExtension m_fogExtension;
  }
}
