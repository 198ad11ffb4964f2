/*
 * A standard result-names dataset in which each row becomes a FogResultName. Rows come from the
 * result manager element of the structure, and saving needs no extra steps before or after.
 */
using FOG.Interfaces;

namespace FOG.Project.Results {
  public sealed class FogStandardResultNamesDataset : FogResultNamesDataset<IFogResultName> {
    public FogStandardResultNamesDataset(IFogStructure structure)
      : base(structure) {
    }
    protected override IFogResultName CreateNewItem(IFogRow newItemFogRow) {
      return new FogResultName(newItemFogRow);
    }
    protected override void OnSaving() {
    }
    protected override void OnSaved() {
    }
    protected override string ElementName {
      get {
        return StructureConstants.ResultManager.ELEMENT_NAME;
      }
    }
  }
}
