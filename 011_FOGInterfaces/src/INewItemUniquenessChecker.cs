/*
 * Checks whether an item is unique and tracks items through Add and Remove.
 */
namespace FOG.Interfaces
{
	public interface INewItemUniquenessChecker<T>
	{
		bool IsUnique(T item);
		void Add(T item);
		void Remove(T item);
	}
}
