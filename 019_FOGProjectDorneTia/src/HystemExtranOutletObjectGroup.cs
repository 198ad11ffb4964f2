using FOG.Project.Objects;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Объект-класс, описывающий группу "Выпуски".
    /// </summary>
    public abstract class HystemExtranOutletObjectGroup : FOGHystemExtranObjectGroup
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HystemExtranOutletObjectGroup"/>.
        /// </summary>
        /// <param name="project">Проект по которому создается группа.</param>
        /// <param name="groupFactory">Фабрика объктов-групп.</param>
        protected HystemExtranOutletObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            this.Init(project, groupFactory, this,
                      // имя группы
                      HeStructureConstants.Outlets.ELEMENT_NAME, 
                      // доп. название группы
                      Resources.OUTLET_GROUP_NAME, 
                      // Заголовок редактора объекта
                      Resources.OUTLET_EDITOR_TITLE,
                      // Ид-р объекта-представителя
                      HeStructureConstants.Outlets.OUTLET_ID,
                      // Ид-р для связки с объектом-представителем группы
                      HeStructureConstants.Outlets.OUTLET_ID);

            // An outlet belongs to a manhole, with at most one per manhole, and is linked to it
            // geometrically.
            this.ParentGroupName = StructureConstants.Manholes.ELEMENT_NAME;
            this.CanSimpleCreate = true;
            this.MaxCountObjects = 1;

            // Только для группы с пользовательскими свойствами.
            this.m_associatedGroupNames.Add(HeStructureConstants.Outlets.ELEMENT_NAME);
            // Необходимо добавить смежные группы
            this.AddAssociatedGroup(StructureConstants.Manholes.ELEMENT_NAME, 
                                    HeStructureConstants.Outlets.OUTLET_ID,
                                    StructureConstants.Manholes.MANHOLE_ID,
                                    fogGroupAssociationType.ParentForAssociated);

            // Создание "провязки" объектов по геометрии с родительской группой
            this.LinkGeometry(StructureConstants.Manholes.ELEMENT_NAME, fogGeometricallyLinkType.Simple);

        }

        /// <summary>
        /// Обработка события, после успешного удаления.
        /// </summary>
        /// <param name="objectNamesToDelete">The object names to delete.</param>
        protected override void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
        {
            base.OnAfterDelete(objectNamesToDelete);
            if (objectNamesToDelete == null || objectNamesToDelete.Count == 0)
            {
                return;
            }
            try
            {
                // Any error while resetting the flag is swallowed, so the delete itself still
                // counts as successful.
                if (this.AreParentsOfGroup(objectNamesToDelete, StructureConstants.Manholes.ELEMENT_NAME))
                {
                    // When the deleted outlets belong to manholes, the OUTLET flag of those
                    // manholes is reset to 0.
                    FogObjectGroup.SetParentsPropertyToValue(objectNamesToDelete, HeStructureConstants.Manholes.OUTLET, (short)0);
                }
            }
            catch
            {
            }
        }
    }
}
