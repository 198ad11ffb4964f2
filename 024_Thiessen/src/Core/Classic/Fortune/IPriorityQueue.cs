using System.Collections.Generic;

namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Queue that hands out its items by priority, smallest first.
    /// </summary>
    public interface IPriorityQueue<T> : IList<T>
    {
        int Push(T obj);

        T Pop();

        T Peek();

        void Update(int index);
    }
}
