/*
 * Pairs a construct object of type T with a read-only integer index.
 */
namespace FOG.Interfaces
{
  public interface IIndexedConstructObject<T> where T: IConstructObject
  {
    int Index { get; }

    T ConstructObject { get; }
  }
}
