using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Interface for using in @IFOGProgress
  /// </summary>
  public interface IFOGProgressUI
  {
    #region - Properties -

    /// <summary>
    /// Total steps; ScaleFactor maps steps to bar positions.
    /// </summary>
    long CountSteps { get;set;}

    long ScaleFactor { get;set;}

    /// <summary>
    /// Текст сообщения, например, имя операции, над которым происходит то, что в настоящий
    /// момент происходит на экране
    /// </summary>
    string CurrentProgressText { get;set;}

    /// <summary>
    /// Сообщение, извещающее о состоянии программы для пользователя. Например,
    /// поиск стока
    /// </summary>
    string Message { get;set;}

		/// <summary>
		/// Заголовок окна
		/// </summary>
		string Caption { get; set;}
    #endregion

    /// <summary>
    /// Shows the progress UI.
    /// </summary>
    void Start();

    /// <summary>
    /// Moves the bar by the value Stepped gave.
    /// </summary>
    void StepInternally(long progressStepResult);
  }
}
