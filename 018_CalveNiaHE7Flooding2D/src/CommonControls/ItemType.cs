/*
 * Enumerates three item kinds, numbered 0, 1 and, implicitly, 2.
 */
namespace CalveNia.HE7Flooding2D.CommonControls
{
  public enum ItemType
  {
    ModelItem = 0,
    ResultItem = 1,
    ModelDefinitionItem
  }
}
