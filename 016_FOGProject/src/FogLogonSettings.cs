/*
 * Provides the user settings page around one UserSettingsData instance, which is created with the
 * object. Initialize refreshes it, CreateControl shows it through a FOGGeneralSettingsControl, and
 * Apply saves it through StoreSettings. Initialize passes InitializeSettings a callback that
 * records whether a project is open and the current user name. Every data setter calls
 * CheckIfUpdated with the old and new value before assigning. The mode, workspace and path
 * properties carry attributes that give their task, property name and default.
 */
using System;
using System.Windows.Forms;
using Fog.Application.Settings;
using FOG.Interfaces;
using FOG.Project.Settings.Manager;

namespace FOG.Project
{
  internal sealed class FogLogonSettings : FogSettings
  {
    private readonly UserSettingsData m_userSettings;

    public FogLogonSettings(IFogExtension extension)
      : base(extension)
    {
      // The settings manager uses this name as the key for this page's entry when it writes and
      // reads the settings file.
      Name = "User";
      m_userSettings = new UserSettingsData();
    }

    public override string DisplayName => FOG.Common.Properties.Resources.SETTINGS_USER;

    public override void Initialize()
    {
      // The user is read outside the callback; a null UserName is stored as an empty string.
      IFogUser user = m_projectRepository.ConfigurationManager.CurrentUser;
      InitializeSettings(m_userSettings, data =>
      {
        m_userSettings.IsAnyProjectOpened = m_projectRepository.CurrentProject != null;
        m_userSettings.Name = user.UserName ?? string.Empty;
      });
    }

    public override void Apply()
    {
      StoreSettings(m_userSettings);
    }

    protected override Control CreateControl()
    {
      return new FOGGeneralSettingsControl(m_userSettings);
    }

    internal sealed class UserSettingsData : FogSettingsSetData
    {
      private string m_name;

      /// <summary>
      /// Unlike the other properties, this one skips CheckIfUpdated, so assigning it does not go
      /// through the update check.
      /// </summary>
      public bool IsAnyProjectOpened { get; set; }

      public string Name
      {
        get => m_name;
        set
        {
          CheckIfUpdated(m_name, value);
          m_name = value;
        }
      }

      private string m_myPcPath;
      private string m_externalPath;
      private string m_serverPath;
      private bool m_isWorkspace;
      private bool m_isSingleUserMode;
      private bool m_isMultiUserMode;

      [UserSettingDescriptionProperty(TaskID = "Logon dialog", PropertyName = "Use workspace", DefaultValue = false)]
      public bool IsWorkspace
      {
        get => m_isWorkspace;
        set
        {
          CheckIfUpdated(m_isWorkspace, value);
          m_isWorkspace = value;
        }
      }

      [UserSettingDescriptionProperty(TaskID = "Logon dialog", PropertyName = "Single User", DefaultValue = false)]
      public bool IsSingleUserMode
      {
        get => m_isSingleUserMode;
        set
        {
          CheckIfUpdated(m_isSingleUserMode, value);
          m_isSingleUserMode = value;
        }
      }

      [UserSettingDescriptionProperty(TaskID = "Logon dialog", PropertyName = "Multi User", DefaultValue = false)]
      public bool IsMultiUserMode
      {
        get => m_isMultiUserMode;
        set
        {
          CheckIfUpdated(m_isMultiUserMode, value);
          m_isMultiUserMode = value;
        }
      }

      /// <summary>
      /// The three path properties set ResourceBasedDefault, unlike the boolean properties, whose
      /// defaults are plain false.
      /// </summary>
      [UserSettingDescriptionProperty(TaskID = "Logon dialog", PropertyName = "MyPC path", DefaultValue = "NO_VALUE", ResourceBasedDefault = true)]
      public string MyPcPath
      {
        get => m_myPcPath;
        set
        {
          CheckIfUpdated(m_myPcPath, value);
          m_myPcPath = value;
        }
      }

      [UserSettingDescriptionProperty(TaskID = "Logon dialog", PropertyName = "External path", DefaultValue = "NO_VALUE", ResourceBasedDefault = true)]
      public string ExternalPath
      {
        get => m_externalPath;
        set
        {
          CheckIfUpdated(m_externalPath, value);
          m_externalPath = value;
        }
      }

      [UserSettingDescriptionProperty(TaskID = "Logon dialog", PropertyName = "Server path", DefaultValue = "NO_VALUE", ResourceBasedDefault = true)]
      public string ServerPath
      {
        get => m_serverPath;
        set
        {
          CheckIfUpdated(m_serverPath, value);
          m_serverPath = value;
        }
      }
    }
  }
}
