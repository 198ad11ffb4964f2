/*
 * A manhole to create that also carries a settable index into a collection.
 */
namespace FOG.Interfaces
{
  public interface IManholeToCreateReference : IManholeToCreate
  {

    int CollectionIndex { get; set; }
  }
}
