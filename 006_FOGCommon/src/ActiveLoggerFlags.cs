namespace FOG.Common
{
  /// <summary>
  /// Enumeration of possible targets for logging purposes. These values can be treated as an
  /// internal overload and can be assigned as a value in a <see cref="ProductLoggingSettings"/>'s
  /// <see cref="ProductLoggingSettings.Level"/>.
  /// </summary>
  public enum ActiveLoggerFlags : short
  {
    /// <summary>
    /// A usual message that may be used for all sorts of logging not relevant to
    /// specific aspects such as extension startups, project support manager actions
    /// or import wizard actions
    /// </summary>
    UsualLogging = 0,

    /// <summary>
    /// A message that is relevant to extension startups (including fatal errors due to
    /// invalid configurations)
    /// </summary>
    ExtensionStartup = 1,

    /// <summary>
    /// A message that is relevant to actions of the Project Support Manager which is accessible
    /// from a menu item in a product's ESRI Extension
    /// </summary>
    ProjectSupport = 2,

    /// <summary>
    /// A message that is relevant to actions of the Import Wizard which is accessible
    /// from a menu item in a product's ESRI Extension
    /// </summary>
    ImportWizard = 3,

    /// <summary>
    /// A message that is logged in order to track down custom ArcGIS component (commands, tools, extensions, ...) instantiations.
    /// </summary>
    CustomArcGisComponents = 4,

    /// <summary>
    /// A message that should be used to log localization issues during product development.
    /// </summary>
    LocalizationLogging = 5,

    /// <summary>
    /// A message about ESRI events, e.g. loading and saving of persisted components.
    /// </summary>
    ESRIEvents = 6,

    /// <summary>
    /// A message that reports a caught exception.
    /// </summary>
    Exception = 7,

    /// <summary>
    /// A message about file operations.
    /// </summary>
    FILE = 8,

    /// <summary>
    /// A message about the custom renderers.
    /// </summary>
    FOGRENDERING = 9,

    /// <summary>
    /// Alias of UsualLogging, as callers name it.
    /// </summary>
    Default = UsualLogging,

    /// <summary>
    /// Alias of ExtensionStartup, as callers name it.
    /// </summary>
    Extension = ExtensionStartup
  }


  /// <summary>
  /// Defines grip alignment to a valid rectangular grip that grows downwards and rightwards
  /// by default.
  /// </summary>
  public enum GripAlignMode
  {
    /// <summary>
    /// Defines that the given a mouse-based grip location should be the top-left
    /// corner of a resulting grip
    /// </summary>
    TopLeft,

    /// <summary>
    /// Defines that the given a mouse-based grip location should be the top-right
    /// corner of a resulting grip
    /// </summary>
    TopRight,

    /// <summary>
    /// Defines that the given a mouse-based grip location should be the bottom-left
    /// corner of a resulting grip
    /// </summary>
    BottomLeft,

    /// <summary>
    /// Defines that the given a mouse-based grip location should be the bottom-right
    /// corner of a resulting grip
    /// </summary>
    BottomRight
  }
}
