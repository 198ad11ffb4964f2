namespace FOG.Interfaces
{
	/// <summary>
	/// Форма для пакетного редактирования объектов модели
	/// </summary>
  public interface IFOGGroupEditingForm
  {
	  /// <summary>
	  /// Content factory that drives the batch edit.
	  /// </summary>
	  IFogGroupEditingContent GroupEditingFactory { get; }
  }
}
