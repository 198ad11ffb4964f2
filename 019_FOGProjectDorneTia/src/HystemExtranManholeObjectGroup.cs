/*
 * Sets up the manhole object group: its names and identifiers through Init, the groups tied to it
 * by key fields, and geometric links to pipes (Nearest), basins and outlets. The associations are
 * made in the overridable InitiateAssociatedGroups. A pipe is tied through both FROM_MANHOLE_ID
 * and TO_MANHOLE_ID, basins and outlets through their own ids, and pumps through
 * CONTROL_MANHOLE_ID as content.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Объект-класс, описывающий группу "Гидроузлы".
    /// </summary>
    public abstract class HystemExtranManholeObjectGroup : FOGHystemExtranObjectGroup
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HystemExtranManholeObjectGroup"/>.
        /// </summary>
        /// <param name="project">Проект по которому создается группа.</param>
        /// <param name="groupFactory">Фабрика объектов-групп.</param>
        protected HystemExtranManholeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // MANHOLE_ID is the representative identifier, and the linking identifier is passed as
            // null.
            this.Init(project, groupFactory, this,
                      // имя группы
                      StructureConstants.Manholes.ELEMENT_NAME, 
                      // доп. название группы
                      Resources.MANHOLE_GROUP_NAME, 
                      // Заголовок редактора объекта
                      Resources.MANHOLE_EDITOR_TITLE,
                      // Ид-р объекта-представителя
                      StructureConstants.Manholes.MANHOLE_ID, 
                      // Ид-р для связки с объектом-представителем группы
                      null);

            this.CanSimpleCreate = false;

            // The group's own element name is added before the associated groups are set up.
            this.m_associatedGroupNames.Add(StructureConstants.Manholes.ELEMENT_NAME);
            // This virtual call runs from the constructor, so an override in a derived class runs
            // before that class's constructor body and must not depend on state set there.
            this.InitiateAssociatedGroups();

            // Создание "провязки" объектов по геометрии с родительской группой
            this.LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.Nearest);
            // Basins and outlets use the Simple link type, while pipes use Nearest.
            this.LinkGeometry(HeStructureConstants.Basins.ELEMENT_NAME, fogGeometricallyLinkType.Simple);
            this.LinkGeometry(HeStructureConstants.Outlets.ELEMENT_NAME, fogGeometricallyLinkType.Simple);

        }

        /// <summary>
        /// Устанавливает смежные группы.
        /// </summary>
        protected virtual void InitiateAssociatedGroups()
        {
            // добавление смежных групп

            // Трубы

            this.AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME,
                                    StructureConstants.Manholes.MANHOLE_ID,
                                    StructureConstants.Pipes.FROM_MANHOLE_ID,
                                    StructureConstants.Manholes.MANHOLE_ID,
                                    StructureConstants.Pipes.TO_MANHOLE_ID,
                                    fogGroupAssociationType.AssociatedForParent);

            // гидросборник
            this.AddAssociatedGroup(HeStructureConstants.Basins.ELEMENT_NAME,
                                    StructureConstants.Manholes.MANHOLE_ID,
                                    HeStructureConstants.Basins.BASIN_ID,
                                    fogGroupAssociationType.AssociatedForParent);

            // выпуск
            this.AddAssociatedGroup(HeStructureConstants.Outlets.ELEMENT_NAME,
                                    StructureConstants.Manholes.MANHOLE_ID,
                                    HeStructureConstants.Outlets.OUTLET_ID,
                                    fogGroupAssociationType.AssociatedForParent);

            // Насосная станция
            this.AddAssociatedGroup(StructureConstants.Pumps.ELEMENT_NAME,
                                    StructureConstants.Manholes.MANHOLE_ID,
                                    HeStructureConstants.Pumps.CONTROL_MANHOLE_ID,
                                    fogGroupAssociationType.Content);
        }
    }
}
