/*
 * Adds to the naming strategy factory creators of an isolated naming factory, a local duplicates
 * collector, a single-id uniqueness verifier and a unique id collector.
 */
namespace FOG.Interfaces
{
  /// <summary>
  /// politics of names generation
  /// </summary>
  public interface IFogNamingPolitics : IFogNamingStrategyFactory
  {
    IFogNamingStrategyFactory CreateIsolatedNamingFactory();

    IFogLocalDuplicatesCollector CreateLocalDuplicatesCollector();
	  
    IFogSingleIdUniquenessVerifier CreateSingleIdUniquenessVerifier();

    IFogUniqueIdCollector CreateUniqueIdCollector();
  }
}
