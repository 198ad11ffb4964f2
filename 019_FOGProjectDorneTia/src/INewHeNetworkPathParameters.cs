namespace FOG.Project.DorneTia
{
  /// <summary>
  /// Parameters of a new HystemExtran network path.
  /// </summary>
  public interface INewHeNetworkPathParameters : INewNetworkPathParameters
  {
  }
}
