/*
 * Factory that creates a new item of type T without any arguments.
 */
namespace FOG.Interfaces
{
  public interface IObjectConstructorFactory<T>
  {
    T CreateNewItem();
  }
}
