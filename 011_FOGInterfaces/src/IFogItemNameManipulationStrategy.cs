/*
 * Produces valid names for parameter items, new ones in a dataset or renamed existing ones, under
 * a parent control, with a settable id length limit and name validator.
 */
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogItemNameManipulator.
  /// </summary>
  public interface IFogItemNameManipulationStrategy<T> where T : IFogParameter
  {
    void Validate();

    T GetNewItemWithValidName(Control parent, IFogUniqueIdRowProviderDataset<T> dataset);

    string GetNewNameForExistingItem(Control parent, T existingItem);

    int MaxIdLength { get; set; }

    IDatasetItemListNameValidator<T> NameValidator { get; set; }
  }
}
