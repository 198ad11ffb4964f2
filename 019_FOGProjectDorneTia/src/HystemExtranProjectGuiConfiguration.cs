using FOG.Interfaces;
using FOG.Project;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// Represents a base HystemExtran version-specific project GUI configuration.
  /// </summary>
  public abstract class HystemExtranProjectGuiConfiguration : BaseProjectGuiConfiguration
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="HystemExtranProjectGuiConfiguration"/> class.
    /// </summary>
    /// <param name="currentProject">The current project.</param>
    protected HystemExtranProjectGuiConfiguration(ICalveNia currentProject)
      : base(currentProject)
    {
    }

    /// <summary>
    /// Gets the updater of the profile elements (views, branches and manholes).
    /// </summary>
    public override ILongitudinalProfileElementsUpdater ProfileElementsUpdater
    {
      // Returns the field held by the base class, so this getter adds no behaviour of its own.
      get { return m_profileElementsUpdater; }
    }
  }
}
