/*
 * Gives the base result manager a standard result-names dataset, built from the project structure,
 * for plain IFogResultName results.
 */
using FOG.Interfaces;

namespace FOG.Project.Results {
  public abstract class FogSimpleResultManager : FogResultManager<IFogResultName> {
    protected FogSimpleResultManager(ICalveNia project)
      : base(project) {
    }
    protected override void InitializeResultNamesDataset() {
      ResultNamesDataset = new FogStandardResultNamesDataset(m_project.Structure);
    }
  }  
}
