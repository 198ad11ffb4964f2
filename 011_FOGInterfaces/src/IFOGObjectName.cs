namespace FOG.Interfaces
{
  /// <summary>
  /// Сгенерированный объект IFOGObject отвечает за хранение имён объектов, упакованных в группы. Эти группы базам данных.
  /// Обычно, объект, хранящийся в базе - объект проега. Однако, у многих объектов варианты конвертации выдают вместо имён
  /// атрибутов Id и X,Y. Этот объект вместо проекта выступает в роли контейнера, который указывает на конкретный идентификатор
  /// группы в базе данных.
  /// </summary>
  public interface IFOGObjectName
  {
    /// <summary>
    /// Ассоциированное поле OID объекта в группе
    /// </summary>
    int OID { get; set; }

    /// <summary>
    /// Ассоциированное поле ID объекта в группе
    /// </summary>
    string ID { get; set; }

    /// <summary>
    /// Родительская группа
    /// </summary>
    IFogObjectGroup ParentGroup { get; }

    /// <summary>
    /// Loads the object this name points to.
    /// </summary>
    IFogObject GetObject();
  }
}
