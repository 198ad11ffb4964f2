using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
	/// <summary>
	/// Объект модели в памяти
	/// </summary>
	/// <remarks>
	/// 
	/// Представляет собой определённый объект модели: наборы данных с указанными
	/// свойствами, отождествляющими их.
	/// 
	/// в связи с этим:
	/// 0) Все объекты порабоены в группы объектов.
	/// 1) Любой объект можно записать по идентификатору в базе данных
	/// 2) Любой объект можно записать в набор данных по идентификатору и имени группы
	/// 3) Обязательно ведётся идентификатор, даже если нет атрибута
	/// 4) Удаление объекта запрашивает сверку его по идентификатору.
	/// 5) Удаление объекта запрашивает сверку корректного совпадения класса и идентификатора
	/// 6) Всегда имя группы и OID возвращают один и тот же объект.
	/// 7) Искомый объект имеет требуемое имя и OID или, если флаг принят, имя 
	/// и дополнительное имя
	/// </remarks>
  public interface IFOGSpecificObject : IDistinguishable
  {
    /// <summary>
    /// Переопределяемый геометрический объект в модели. 
    /// Возвращает истину, если требуется внесение изменения в базу данных. Флаг изменения атрибутов базы данных.
    /// </summary>
    bool IsAdd { get; set; }

    /// <summary>
    /// True when the object has been changed and must be written back.
    /// </summary>
    bool IsUpdate { get; set; }

    /// <summary>
    /// Возвращает истину, если объект был помечен на удаление из модели
    /// </summary>
    bool IsDelete { get; set; }

    /// <summary>
    /// OID
    /// </summary>
    int OID { get; set; }

    /// <summary>
    /// Идентификация объекта. Строка присваивается вместо GUID.
    /// </summary>
    string GUID { get; set; }

    /// <summary>
    /// Используется физически для хранения объекта.
    /// </summary>
    string ID { get; set; }

    /// <summary>
    /// Поясняющее описание.
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// Объекты в зависимости от действий пользователя. Если объект зачитан в проект, то пользователь
    /// может менять параметры его перерисовки. ReadOnly означает, что пользователь соглашается только на чтение
    /// данных. Для данного типа отрисовка ленивая или её нет.
    /// </summary>
    bool ReadOnly { get; set; }

    /// <summary>
    /// Code that selects the drawing mode.
    /// </summary>
    short RenderingType { get;set;}

    /// <summary>
    /// Type of the object.
    /// </summary>
    IFOGSpecificObjectType TypeObject { get; }

    /// <summary>
    /// Table of parameters of the object.
    /// </summary>
    IFOGSpecificObjectTable Table { get; }

    /// <summary>
    /// Data tables of the object for graphs.
    /// </summary>
    IFOGSetOfTabData2D SetOfTabData2D { get; }
  }
}
