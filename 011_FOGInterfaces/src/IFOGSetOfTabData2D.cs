using System.Collections.Generic;
using FOG.Interfaces.Settings;

namespace FOG.Interfaces
{
  /// <summary>
  /// Таблица n на 2. Ax и Ay. A - название столбца, x и y - идентификаторы принадлежности строки.
  /// Представляет собой сет таблиц вида n*2, чтобы отображать их в графике или записывать в таблицу.
  /// 
  /// В основном сет используется для удобного учёта кривых на графике и работы с ними, как со сквозной таблицей.
  /// </summary>
  public interface IFOGSetOfTabData2D
  {
    /// <summary>
    /// Размер сета, определяющий количество таблиц данных.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// ID = <idLocalFirst*lineSetting.CurlvesCount + idLocalSecond*lineSetting.XYCurvesCount + idLocalCurve>.
    /// </summary>
    /// <returns></returns>
    IDictionary<int, string> GetListName();

    /// <summary>
    /// Выбор Таблицы по индексу. 
    /// ID = <idLocalFirst*lineSetting.CurvesCount + idLocalSecond*lineSetting.GraphCount + idLocalCurve>
    /// </summary>
    /// <returns></returns>
    IFOGTabData2D Get(int index);

    /// <summary>
    /// Заменить Таблицу в сете
    /// </summary>
    /// <returns></returns>
    bool Set(int index, IFOGTabData2D item);

    /// <summary>
    /// Добавить таблицу в конец
    /// </summary>
    /// <returns>индекс добавленой кривой</returns>
    int Add(IFOGTabData2D item);

    /// <summary>
    /// Удалить таблицу в сете
    /// </summary>
    /// <returns></returns>
    bool Delete(int index);

    /// <summary>
    /// Очистить сет от таблиц
    /// </summary>
    void Clear();

    /// <summary>
    /// Line settings that the index formula of Get uses.
    /// </summary>
    IFOGLineSetting LineSetting { get; set; }
  }
}
