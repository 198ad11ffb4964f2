namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGNetworkSelection.
  /// </summary>
  public interface IFogNetworkSelection
  {
    /// <summary>
    /// Fills in the selection to complete it.
    /// </summary>
    void CompleteSelection();

    /// <summary>
    /// Selects what lies above and below the pipe.
    /// </summary>
    void SelectAboveBelow(int pipeOID);

    void ShowSelectionManager();

    /// <summary>
    /// Selects pipes and manholes at the network ends.
    /// </summary>
    void SelectEndPipesAndManholes();

    /// <summary>
    /// Shows the dialog to find a network structure by its id.
    /// </summary>
    void ShowFindDialog();
  }
}
