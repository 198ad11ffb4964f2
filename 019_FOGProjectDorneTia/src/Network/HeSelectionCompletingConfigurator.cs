namespace FOG.Project.DorneTia.Network
{
	using FOG.Project.Network;
	using FOG.Project.Network.Selection;
	
    using FOG.Project.GUI;
    using FOG.Project.DorneTia.Properties;

  /// <summary>
  ///   Needed for selection completing configuration.
  /// </summary>
  public abstract class HeSelectionCompletingConfigurator
    : FogSelectionCompletingConfigurator
  {

    #region Constants

    private const string AREAS_ASSIGNED_TO_PIPES = "AreasAssignedToPipes";

    #endregion
    #region Methods

    /// <summary>
    ///   Initializes the widgets.
    /// </summary>
    protected override void InitializeCheckingSet()
    {
      base.InitializeCheckingSet();

      //добавляем в список опции завершения выбранного фрагмента сети
      //добавление водосборных площадей которые присоещиняются к линиям
      m_completionOptions.Add(
        new CheckableItem(
          AREAS_ASSIGNED_TO_PIPES,
          Resources.AREAS_ASSIGNED_TO_PIPES
          )
        );


    }

    protected override void CollectCompleteSelectionGuiSettings(
      FogSelectionCompleter selectionCompleter
      )
    {
      //вызываем базовый код
      base.CollectCompleteSelectionGuiSettings(selectionCompleter);

      //продолжаем по алгоритму согласно выбранному варианту в чекбоксе
      CheckableItem areasAssignedToPipesOption
        = m_completionOptions.TryGetValue(AREAS_ASSIGNED_TO_PIPES);

      //для каждой отмеченной типажа выполняем некоторые действия
      if (areasAssignedToPipesOption != null
        && areasAssignedToPipesOption.Checked)
        ((HeSelectionCompleter)selectionCompleter).AddAreasAssignedToPipes
          = true;
    }

    #endregion
  }
}
