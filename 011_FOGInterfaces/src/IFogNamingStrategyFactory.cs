/*
 * Creates sequence or single-item naming strategies for an element.
 */
namespace FOG.Interfaces
{
  public interface IFogNamingStrategyFactory
  {
    IFogNamingStrategy CreateSequenceNamingStrategy(IFogElement element);

    IFogNamingStrategy CreateSingleItemNamingStrategy(IFogElement element);
  }
}
