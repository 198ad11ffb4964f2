/*
 * Addresses a result by the pipe feature's name.
 */
namespace FOG.Interfaces
{
  public interface IFOGPipeResultAddress : IFOGBaseResultAddress
  {
    string FeatureName { get; set; }
  }
}
