using FOG.Project.Objects;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Объект-класс, описывающий группу "Гидросборники".
    /// </summary>
    public abstract class HystemExtranBasinObjectGroup : FOGHystemExtranObjectGroup
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HystemExtranBasinObjectGroup"/>.
        /// </summary>
        /// <param name="project">Проект по которому создается группа.</param>
        /// <param name="groupFactory">Фабрика объектов-групп.</param>
        protected HystemExtranBasinObjectGroup(ICalveNia project, IFogObjectGroupFactory groupFactory)
        {
            // Basins are keyed by BASIN_ID, which also links each basin to its representative
            // object.
            this.Init(project, groupFactory, this,
                      // имя группы
                      HeStructureConstants.Basins.ELEMENT_NAME, 
                      // доп. название группы
                      Resources.BASIN_GROUP_NAME, 
                      // Заголовок редактора объекта
                      Resources.BASIN_EDITOR_TITLE,
                      // Ид-р объекта-представителя
                      HeStructureConstants.Basins.BASIN_ID,
                      // Ид-р для связки с объектом-представителем группы
                      HeStructureConstants.Basins.BASIN_ID);

            this.ParentGroupName = StructureConstants.Manholes.ELEMENT_NAME;
            this.CanSimpleCreate = true;
            // Together with the manhole parent this allows at most one basin object.
            this.MaxCountObjects = 1;

            // Только для группы с пользовательскими свойствами.
            this.m_associatedGroupNames.Add(HeStructureConstants.Basins.ELEMENT_NAME);
            // смежные группы
            this.AddAssociatedGroup(StructureConstants.Manholes.ELEMENT_NAME,
                                    HeStructureConstants.Basins.BASIN_ID,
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
                // Any error while resetting the manhole property is swallowed, so the completed
                // delete is not reported as failed.
                if (this.AreParentsOfGroup(objectNamesToDelete, StructureConstants.Manholes.ELEMENT_NAME))
                {
                    // When the deleted basins belong to manholes, the STORAGE property of those
                    // manholes is reset to 0 so they no longer point to a basin.
                    FogObjectGroup.SetParentsPropertyToValue(objectNamesToDelete, HeStructureConstants.Manholes.STORAGE, (short)0);
                }
            }
            catch
            {

            }
        }
    }
}
