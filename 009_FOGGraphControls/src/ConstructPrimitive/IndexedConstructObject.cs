/*
 * Pairs a construct object with an integer index; both are set once in the constructor and are
 * read-only from outside.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
    using FOG.Interfaces;

    public class IndexedConstructObject<T> : IIndexedConstructObject<T> where T: IConstructObject
    {
        public IndexedConstructObject(int index, T constructObject)
        {
            Index = index;
            ConstructObject = constructObject;
        }

        public int Index { get; private set; }

        public T ConstructObject { get; private set; }
    }
}
