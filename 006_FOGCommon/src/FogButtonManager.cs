/*
 * Tracks ArcGIS buttons and tools by ProgID, together with the hosted .NET controls that mirror
 * them, and pushes checked and enabled state out to those controls. Buttons and tools are
 * registered through AddButtonForEnabledStateControl and AddTool; RegisterNETControl then attaches
 * a control to every entry with the same ProgID. Named ButtonGroup lists give radio-style
 * checking. SynchronizeButtonsEnableState copies each command's Enabled flag onto its controls and
 * applies the login state to plain controls. NotifyThatCurrentProjectChanged fans out to every
 * subscribed listener. Each ButtonInfo uses the shared ApplicationContext to look up command items
 * and the current tool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Common
{
  public sealed partial class FogButtonManager : IFogButtonManager
  {
    private readonly ApplicationContext m_appContext;
    private readonly IFogConfigurationManager m_configurationManager;
    private readonly List<ButtonGroup> m_groups = new List<ButtonGroup>();
    private readonly List<ButtonInfo> m_tools = new List<ButtonInfo>();
    /// <summary>
    /// Several ButtonInfo entries can share one ProgID, so each key holds a list. Tools and buttons
    /// are kept in separate maps.
    /// </summary>
    private readonly Dictionary<string, List<ButtonInfo>> m_toolsByProgId = new Dictionary<string, List<ButtonInfo>>();
    private readonly List<ButtonInfo> m_buttons = new List<ButtonInfo>();
    private readonly Dictionary<string, List<ButtonInfo>> m_buttonsByProgId = new Dictionary<string, List<ButtonInfo>>();
    private readonly List<IFogControlled> m_controls = new List<IFogControlled>();
    /// <summary>
    /// Start of the current update interval. DateTime.MaxValue marks it as stopped in the middle of
    /// a synchronization pass.
    /// </summary>
    private DateTime m_startTimerTime = DateTime.Now;
    private TimeSpan m_updateInterval = TimeSpan.FromSeconds(0.5);
    private readonly List<ICalveNiaChangeListener> m_projectChangeListeners = new List<ICalveNiaChangeListener>();

    public FogButtonManager(IFogConfigurationManager configuration)
    {
      m_configurationManager = configuration;
      m_appContext = new ApplicationContext(m_configurationManager.Application);
    }

    public TimeSpan TimerUpdateInterval
    {
      get
      {
        return m_updateInterval;
      }
      set
      {
        // Zero or negative intervals are ignored and the previous value is kept.
        if (value > TimeSpan.Zero)
        {
          m_updateInterval = value;
        }
      }
    }

    public void RegisterNETControl(string progID, IFOGHostControl ctrl)
    {
      if (progID == null) { return; } //нет контрола

      //предварительный запрос для регистрации
      List<ButtonInfo> listOfButtons;
      // When the ProgID is in neither map, the application is asked for its command item first.
      // The lookup below is repeated so that any entry registered during that call is found.
      if (!m_buttonsByProgId.TryGetValue(progID, out listOfButtons) &&
          !m_toolsByProgId.TryGetValue(progID, out listOfButtons))
      {
        m_appContext.GetCommandItem(progID, false, false);
      }

      // A ProgID found among buttons is not also searched for among tools.
      if (m_buttonsByProgId.TryGetValue(progID, out listOfButtons) ||
          m_toolsByProgId.TryGetValue(progID, out listOfButtons))
      {
        for (int j = 0; j < listOfButtons.Count; j++)
        {
          listOfButtons[j].RegisterNETControl(ctrl);
        }
      }
    }

    public void UnregisterNETControl(string progID, IFOGHostControl ctrl)
    {
      if (progID == null) { return; }

      List<ButtonInfo> listOfButtons;
      if (m_buttonsByProgId.TryGetValue(progID, out listOfButtons) ||
          m_toolsByProgId.TryGetValue(progID, out listOfButtons))
      {
        for (int j = 0; j < listOfButtons.Count; j++)
        {
          listOfButtons[j].UnregisterNETControl(ctrl);
        }
      }
    }

		public void AddButtonForEnabledStateControl(IFOGButton button)
    {
      // A button already registered (by Equals) is ignored, so it is never subscribed to project
      // changes twice.
      if (m_buttons.Any(t => t.Button.Equals(button)))
      {
        return;
      }

      ButtonInfo fogBtnInfo = new ButtonInfo(m_appContext, button);
      m_buttons.Add(fogBtnInfo);
      SubscribeToProjectChanges(button);

      List<ButtonInfo> listOfButtons;
      if (!m_buttonsByProgId.TryGetValue(fogBtnInfo.ProgId, out listOfButtons))
      {
        m_buttonsByProgId[fogBtnInfo.ProgId] = listOfButtons = new List<ButtonInfo>();
      }

      listOfButtons.Add(fogBtnInfo);
    }

    public void AddButton(string groupName, string buttonProgId)
    {
      // Groups are created on first use, by name.
      ButtonGroup fogBtnGroup = this[groupName];
      if (fogBtnGroup == null)
      {
        fogBtnGroup = new ButtonGroup(m_appContext, groupName);
        m_groups.Add(fogBtnGroup);
      }

      fogBtnGroup.Add(buttonProgId);
    }

    public void AddControl(IFogControlled control)
    {
      m_controls.Add(control);
      SubscribeToProjectChanges(control);
    }

    /// <summary>
    /// Tool controls are only subscribed to project changes; they take no part in enable-state
    /// synchronization.
    /// </summary>
    public void AddToolControl(IFogToolControl control)
    {
      SubscribeToProjectChanges(control);
    }

    public void AddTool(IFOGTool tool)
    {
      if (m_tools.Any(t => t.Tool.Equals(tool)))
      {
        return;
      }

      ButtonInfo fogBtnInfo = new ButtonInfo(m_appContext, tool);
      m_tools.Add(fogBtnInfo);
      SubscribeToProjectChanges(tool);

      List<ButtonInfo> listOfTools;
      if (!m_toolsByProgId.TryGetValue(fogBtnInfo.ProgId, out listOfTools))
      {
        m_toolsByProgId[fogBtnInfo.ProgId] = listOfTools = new List<ButtonInfo>();
      }

      listOfTools.Add(fogBtnInfo);
    }

    public void SubscribeToProjectChanges(ICalveNiaChangeListener listener)
    {
      m_projectChangeListeners.Add(listener);
    }

		public void SetRadioButtonChecked(string groupName, string progId)
    {
      ButtonGroup fogBtnGroup = this[groupName];
      if (fogBtnGroup == null)
      {
        // A missing group is created holding just this ProgID, so the loop then checks that single
        // button.
        AddButton(groupName, progId);
        fogBtnGroup = this[groupName];
      }

      for (int j = 0; j < fogBtnGroup.Count; j++)
      {
        ButtonInfo buttonInfo = fogBtnGroup[j];
        // Radio behaviour: the member with the matching ProgID is checked and every other member
        // of the group is unchecked.
        buttonInfo.ChangeButtonCheckedState(buttonInfo.ProgId == progId);
      }
    }

    public void SetButtonCheckedState(string progId, bool checkedState)
    {
      if (progId == null) { return; }

      List<ButtonInfo> listOfButtons;
      // Only buttons are searched here; tools are handled by CheckToolButton.
      if (!m_buttonsByProgId.TryGetValue(progId, out listOfButtons))
      {
        return;
      }
      for (int j = 0; j < listOfButtons.Count; j++)
      {
        listOfButtons[j].SetButtonCheckedState(checkedState);
      }
    }

    public void CheckToolButton(string progId)
    {
      if (progId == null) { return; }

      List<ButtonInfo> listOfTools;
      if (!m_toolsByProgId.TryGetValue(progId, out listOfTools))
      {
        return;
      }

      for (int j = 0; j < listOfTools.Count; j++)
      {
        listOfTools[j].CheckToolButton();
      }
    }

    public void UncheckToolButtons()
    {
      // Clears the checked look of every tool's controls. The application's current tool is left
      // as it is.
      for (int j = 0; j < m_tools.Count; j++)
      {
        m_tools[j].UncheckToolButton();
      }
    }

    public void SetToolButtonEnableState(string progId, bool enabled)
    {
      try
      {
        lock (m_buttonsByProgId)
        {
          List<ButtonInfo> infos;
          // Unknown ProgIDs are ignored. A null progId throws inside the try and is swallowed.
          if (!m_toolsByProgId.TryGetValue(progId, out infos))
          {
            return;
          }

          for (int j = 0; j < infos.Count; j++)
          {
            infos[j].SetEnableState(enabled);
          }
        }
      }
      catch (Exception)
      {
      }
    }

    public void SetButtonEnableState(string progId, bool enabled)
    {
      List<ButtonInfo> infos;
      if (progId == null) { return; }

      try
      {
        lock (m_buttonsByProgId)
        {
          if (m_buttonsByProgId.TryGetValue(progId, out infos))
          {
            for (int j = 0; j < infos.Count; j++)
            {
              infos[j].SetEnableState(enabled);
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }

    public void SynchronizeButtonsEnableState()
    {
      // If the interval has run out, the timer is marked stopped here and restarted at the end,
      // which moves the start time to now. For example, with 0.5 s and a pass 0.7 s after the last
      // restart, the start time is reset; at 0.3 s it is kept. The loops below run either way.
      if (m_startTimerTime != DateTime.MaxValue && DateTime.Now - m_startTimerTime >= m_updateInterval)
      {
        m_startTimerTime = DateTime.MaxValue; // stop timer 
      }
      int j;
      for (j = 0; j < m_tools.Count; j++)
      {
        // Each entry is wrapped on its own so one failing control does not stop the rest.
        try
        {
          m_tools[j].SynchronizeEnableState();
        }
        catch (Exception)
        {
        }
      }

      // Plain controls are enabled only while the extension is enabled and a current user is set.
      bool autorizationFlag = m_configurationManager.Extension.Enabled && m_configurationManager.CurrentUser != null;
      for (int i = 0; i < m_controls.Count; i++)
      {
        try
        {
          m_controls[i].ChangeEnableState(autorizationFlag);
        }
        catch (Exception)
        {

        }
      }

      for (j = 0; j < m_buttons.Count; j++)
      {
        try
        {
          m_buttons[j].SynchronizeEnableState();
        }
        catch (Exception)
        {

        }
      }

      if (m_startTimerTime == DateTime.MaxValue)
      {
        m_startTimerTime = DateTime.Now; // (re) start timer
      }
    }

    public void NotifyThatCurrentProjectChanged()
    {
      foreach (var projectListener in m_projectChangeListeners)
      {
        try
        {
          // A failing listener is traced, and the remaining listeners are still notified.
          projectListener.CurrentProjectChanged();
        }
        catch (Exception notifyException)
        {
          Trace.WriteLine(notifyException);
        }
      }
    }

    /// <summary>
    /// Returns null when no group has that name.
    /// </summary>
    private ButtonGroup this[string groupName]
    {
      get
      {
        return m_groups.Find(fogBtnGroup => fogBtnGroup.GroupName == groupName);
      }
    }

    [DebuggerDisplay("Count = {Count}", Name = "{GroupName}")]
    private sealed class ButtonGroup
    {
      private readonly ApplicationContext m_appContext;
      private readonly List<ButtonInfo> m_buttons = new List<ButtonInfo>();

      public ButtonGroup(ApplicationContext appContext, string groupName)
      {
        m_appContext = appContext;
        GroupName = groupName;
      }


      public string GroupName { get; private set; }

      public int Count
      {
        get
        {
          return m_buttons.Count;
        }
      }

      public ButtonInfo this[string progId]
      {
        get
        {
          return m_buttons.Find(buttonInfo => buttonInfo.ProgId == progId);
        }
      }

      public ButtonInfo this[int index]
      {
        get
        {
          // An index out of range gives null rather than an exception.
          if (0 > index || index >= m_buttons.Count)
          {
            return null;
          }
          return m_buttons[index];
        }
      }

      public void Add(string progId)
      {
        ButtonInfo fogBtnInfo = this[progId];
        if (fogBtnInfo == null)
        {
          // A ProgID added this way gets a ButtonInfo carrying neither a Button nor a Tool.
          fogBtnInfo = new ButtonInfo(m_appContext, progId);
        }
        m_buttons.Add(fogBtnInfo);
      }
    }

    [DebuggerDisplay("Count = {m_netControls != null ? m_netControls.Count : 0}", Name = "{ProgId}")]
    private sealed class ButtonInfo
    {
      private List<IFOGHostControl> m_netControls; // .NET controls should have ProgID assigned to work 
      private readonly ApplicationContext m_appContext;

      public ButtonInfo(ApplicationContext appContext, string progId)
      {
        m_appContext = appContext;
        ProgId = progId;
      }

      public ButtonInfo(ApplicationContext appContext, IFOGButton fogButton)
        : this(appContext, fogButton.ButtonProgID)
      {
        Button = fogButton;
      }

      public ButtonInfo(ApplicationContext appContext, IFOGTool fogTool)
        : this(appContext, fogTool.ButtonProgID)
      {
        Tool = fogTool;
      }

      public string ProgId { get; private set; }
      public IFOGTool Tool { get; private set; }

      public IFOGButton Button { get; private set; }

		  public void ChangeButtonCheckedState(bool checkedState)
		  {
			  try
			  {
				  // Works through the application's command item rather than Button, so group
				  // members created from a ProgID alone can still be checked. A command that is
				  // not an IFOGButton fails the cast, and the whole call is skipped silently.
				  var item = m_appContext.GetCommandItem(ProgId, false, true);
				  if (item == null)
				  {
					  return;
				  }
				  IFOGButton button = (IFOGButton)item.Command;
				  button.CheckedState = checkedState;
				  if (m_netControls != null)
				  {
					  foreach (IFOGHostControl netControl in m_netControls)
					  {
						  netControl.Checked = checkedState;
					  }
				  }
			  }
			  catch (Exception)
			  {
			  }
		  }

      /// <summary>
      /// Only the hosted controls change; the command's own CheckedState is not touched.
      /// </summary>
      public void SetButtonCheckedState(bool checkedState)
      {
        try
        {
          if (m_netControls != null)
          {
            foreach (IFOGHostControl netControl in m_netControls)
            {
              netControl.Checked = checkedState;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      public void CheckToolButton()
      {
        try
        {
          var item = m_appContext.GetCommandItem(Tool.ButtonProgID, true, false);
          // The current tool is replaced unless it is already an IFOGTool with this ProgID, so
          // re-checking the active tool does not reset it.
          if (m_appContext.CurrentTool == null)
          {
            m_appContext.CurrentTool = item;
          }
          else if (m_appContext.CurrentTool.Command is IFOGTool)
          {
            if (((IFOGTool)m_appContext.CurrentTool.Command).ButtonProgID != Tool.ButtonProgID)
            {
              m_appContext.CurrentTool = item;
            }
          }
          else
          {
            m_appContext.CurrentTool = item;
          }

          if (m_netControls != null)
          {
            foreach (IFOGHostControl netControl in m_netControls)
            {
              netControl.Checked = true;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      public void UncheckToolButton()
      {
        try
        {
          if (m_netControls != null)
          {
            foreach (IFOGHostControl netControl in m_netControls)
            {
              netControl.Checked = false;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      public void SynchronizeEnableState()
      {
        try
        {
          // Skipped when no controls are attached, which saves a command lookup.
          if (m_netControls != null && m_netControls.Count > 0)
          {
            var item = m_appContext.GetCommandItem(ProgId, true, false);
            if (item == null)
            {
              return;
            }
            bool enabled = item.Command.Enabled;

            foreach (IFOGHostControl netControl in m_netControls)
            {
              // A disabled command also unchecks its controls. Enabling does not re-check them.
              if (!enabled)
              {
                netControl.Checked = false;
              }
              netControl.Enabled = enabled;
            }
          }
        }
        catch (Exception)
        {
        }
      }

      public void SetEnableState(bool enabled)
      {
        try
        {
          if (m_netControls != null)
          {
            foreach (IFOGHostControl netControl in m_netControls)
            {
              netControl.Enabled = enabled;
            }
          }

          // Disabling a checked tool also unchecks it and clears the application's current tool.
          if (Tool != null && !enabled && Tool.CheckedState)
          {
            Tool.CheckedState = false;
            m_appContext.CurrentTool = null;
          }
        }
        catch (Exception)
        {
        }
      }
      public void RegisterNETControl(IFOGHostControl ctrl)
      {
        if (ctrl == null)
        {
          return;
        }

        if (m_netControls == null)
        {
          m_netControls = new List<IFOGHostControl>();
        }

        // A repeated registration is ignored. A newly added control is stamped with this entry's
        // ProgID, which UnregisterNETControl sets back to null.
        if (!m_netControls.Contains(ctrl))
        {
          ctrl.ProgID = ProgId;
          m_netControls.Add(ctrl);
        }
      }

      public void UnregisterNETControl(IFOGHostControl ctrl)
      {
        if (ctrl == null || m_netControls == null)
        {
          return;
        }

        ctrl.ProgID = null;
        m_netControls.Remove(ctrl);
      }
    }
  }
}
