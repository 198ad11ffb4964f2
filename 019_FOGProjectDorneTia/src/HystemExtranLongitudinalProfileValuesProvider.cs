using FOG.Interfaces;
using FOG.Project;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// Represents base class for HystemExtran longitudinal profile values provider.
  /// </summary>
  public abstract class HystemExtranLongitudinalProfileValuesProvider : LongitudinalProfileValuesProvider
  {
    /// <summary>
    /// Initializes a new instance of <see cref="HystemExtranLongitudinalProfileValuesProvider" /> class.
    /// </summary>
    /// <param name="fogStructure">The FOG structure.</param>
    protected HystemExtranLongitudinalProfileValuesProvider(IFogStructure fogStructure)
      : base(fogStructure)
    {
    }
  }
}
