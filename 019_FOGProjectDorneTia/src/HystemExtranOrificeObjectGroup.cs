using FOG.Project.Objects;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Объект-класс, описывающий группу "Перегородки".
    /// </summary>
    public abstract class HystemExtranOrificeObjectGroup : FOGHystemExtranObjectGroup
    {
        
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HystemExtranOrificeObjectGroup"/>.
        /// </summary>
        /// <param name="project">Проект по которому создается группа.</param>
        /// <param name="groupFactory">Фабрика объектов-групп.</param>
        protected HystemExtranOrificeObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            this.Init(project, groupFactory, this,
                      // имя группы
                      HeStructureConstants.Orifices.ELEMENT_NAME,
                      // доп. название группы
                      Resources.ORIFICE_GROUP_NAME,
                      // Заголовок редактора объекта
                      Resources.ORIFICE_EDITOR_TITLE,
                      // Ид-р объекта-представителя
                      HeStructureConstants.Orifices.ORIFICE_ID,
                      // Ид-р для связки с объектом-представителем группы
                      HeStructureConstants.Orifices.ORIFICE_ID);

            // Orifices are children of pipes, with at most one per pipe.
            this.ParentGroupName = StructureConstants.Pipes.ELEMENT_NAME;
            this.CanSimpleCreate = true;
            this.MaxCountObjects = 1;

            // создаваемая группа
            this.m_associatedGroupNames.Add(HeStructureConstants.Orifices.ELEMENT_NAME);

            // смежные группы
            this.AddAssociatedGroup(StructureConstants.Pipes.ELEMENT_NAME,
                                    HeStructureConstants.Orifices.ORIFICE_ID,
                                    StructureConstants.Pipes.PIPE_ID,
                                    fogGroupAssociationType.ParentForAssociated);

            // Создание "провязки" объектов по геометрии с родительской группой
            this.LinkGeometry(StructureConstants.Pipes.ELEMENT_NAME, fogGeometricallyLinkType.Intersect);

        }

        /// <summary>
        /// Обработка события, после успешного удаления.
        /// </summary>
        /// <param name="objectNamesToDelete">The object names to delete.</param>
        protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
        {
            // After the orifice is removed, the section data type is set back to pipe.
            base.OnAfterDelete(objectNamesToDelete);
            // Необходимо установить тип участочных данных в Трубу
            this.SetStructureTypeToPipe(objectNamesToDelete);
        }



    }
}
