using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
	/// <summary>
	/// Таблица объекта N на m
	/// </summary>
  public interface IFOGSpecificObjectTable
  {
    /// <summary>
    /// Означает, что ни одного объекта в таблице хранить не надо. Из этого определения
    /// следует, что потребность хранить объекты - объект видимый, т.е. он используется непосредственно пользователем.
    /// Не следует решать эту задачу в дальнейшем, так как это настолько частное решение, что имеет смысл только
    /// по отношению к чертежу труб колодцев.
    /// </summary>
    bool IsUpdate { get; set; }
    /// <summary>
    /// True when the table has no rows.
    /// </summary>
    bool IsEmpty { get; }

    /// <summary>
    /// Copy of the table, so edits can be made apart from the source.
    /// </summary>
    IFOGSpecificObjectTable Clone();
    /// <summary>
    /// Кол-во столбцов в параметрическом описателе
    /// </summary>
    int ColumnCount { get; set; }
    /// <summary>
    /// Number of rows; each row is a double array of ColumnCount values.
    /// </summary>
    int RowCount { get; }
    double[] Get(int index);
    /// <summary>
    /// Pairs of values from the two given columns, one pair per row.
    /// </summary>
    IList<double[]> GetRowValuesForColumns(int index1, int index2);
    IList<double[]> GetRowValuesForFirstColumns();
    /// <summary>
    /// Replaces the row at the index.
    /// </summary>
    void Set(int index, double[] value);
    void Add(double[] values);
    /// <summary>
    /// Appends all rows of another table.
    /// </summary>
    void Add(IFOGSpecificObjectTable table);
    void Insert(int index, double[] values);
    /// <summary>
    /// Swaps the row with its neighbour above or below.
    /// </summary>
    void MoveUp(int index);
    void MoveDown(int index);
    /// <summary>
    /// Возвращает истину, если такой элемент был найден
    /// </summary>
    /// <returns></returns>
    bool Delete(int index);
    /// <summary>
    /// Removes all rows.
    /// </summary>
    void Clear();

    /// <summary>
    /// Проверка корректности таблицы
    /// </summary>
    /// <returns>Истина, если таблица корректна</returns>
    bool Validate();
  }
}
