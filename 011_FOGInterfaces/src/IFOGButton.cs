using System.Windows.Forms;

namespace FOG.Interfaces
{
    /// <summary>
    /// Расширяет поведение команды, обеспечивая контекст использует обработчик
    /// состояния проекта(включена/выключена)
    /// </summary>
    public interface IFOGButton : IFogCommand, ICalveNiaChangeListener
    {
        /// <summary>
        /// Тип команды (Button/CheckBox)
        /// </summary>
        FogButtonTypes ButtonType { get; }

        /// <summary>
        /// Флаг, указывающий на сохранение состояния элемента САПР при закрытии
        /// панели инструментов (если элемент управления был включен, то при закрытии
		/// панели и последующем отображении системой будет сформирован запрос на
		/// включение выбранного элемента управления)
        /// </summary>
        bool CheckedStateBeforeToolbarClosed { get; }

        /// <summary>
        /// Имя группы команд, к которой приписана команда
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// Стыковка панели инструментов рабочей области в основное окно
        /// </summary>
        void DockToolbar();

        /// <summary>
        /// Скрывается панель инструментов рабочей области в основном окне
        /// </summary>
        /// <remarks>Предварительно должно быть вызвано
        /// <see cref="DockToolbar"/></remarks>
        void HideToolbar();
    }
}
