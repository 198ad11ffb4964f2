namespace FOG.Project.Network.Statistics
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using FOG.Common;
    using FOG.Interfaces;

    /// <summary>
    /// Построитель статистики по сети.
    /// </summary>
    public abstract class FogNetworkStatisticsConstructor
    {
        /// <summary>
        /// Список названий необходимых слоёв
        /// </summary>
        protected List<string> m_necessaryLayersName;

        /// <summary>
        /// Структура, по которой строить статитиску.
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Gets & sets Context.
        /// </summary>
        public ApplicationContext Context { get; set; }

        /// <summary>
        /// Выбранные для сбора статистики УГО.
        /// </summary>
        private IList<INetworkStatisticsItem> StatisticsItems { get; set; }

        /// <summary>
        /// Значение типа логическое, определяющее есть ли какое-либо выделение объектов у
        /// слоев схемы
        /// </summary>
        protected bool IsSelectionStatistics { get; private set; }

        /// <summary>
        /// Получить список элементов статистики для построения.
        /// </summary>
        /// <returns>
        /// Возвращает список элементов статистики для построения.
        /// </returns>
        protected abstract IList<INetworkStatisticsItem> GetNetworkStatisticsItems();

        /// <summary>
        /// Инициализировать построитель.
        /// </summary>
        public void Initialize()
        {
            // Call this before ShowOptionsDialog or CollectStatistics; until then StatisticsItems
            // is null.
            this.StatisticsItems = this.GetNetworkStatisticsItems();
        }

        /// <summary>
        /// Отобразить диалоговое окно выбора статистических показателей для построения.
        /// </summary>
        /// <returns>
        /// Возвращает результат взаимодействия пользователя с диалоговым окном.
        /// </returns>
        public DialogResult ShowOptionsDialog()
        {
            using (var networkStatisticsOptions = new FOGNetworkStatisticsOptions(this.StatisticsItems))
            {
                // The dialog edits the same item objects, and their Result later decides what
                // CollectStatistics includes.
                return networkStatisticsOptions.ShowDialog(this.Context.ApplicationWnd);
            }
        }

        /// <summary>
        /// Gets fog structure member element names.
        /// </summary>
        protected virtual IList<string> StatisticsMemeberElementNames
        {
            // The base class lists no elements, so unless this is overridden the statistics always
            // cover the whole network.
            get { return new List<string>(); }
        }

        /// <summary>
        /// Проверить выделение объектов слоев, влияющих на статистику.
        /// </summary>
        /// <returns>
        /// Возвращает значение, определяющее, есть ли выделение объектов у участвующих слоев.
        /// </returns>
        private bool HasSelectionAmongStatisticMemberLayers()
        {
            IList<string> statisticsLayerNames = this.StatisticsMemeberElementNames;
            return
                statisticsLayerNames.Select((item) => this.Structure[item])
                                    .Where(fogElement => fogElement != null)
                                    .Any(fogElement => fogElement.IsExistSelection);
        }

        /// <summary>
        /// Собрать данные для построения статистики.
        /// </summary>
        /// <returns>
        /// Возвращает статистические показатели сети.
        /// </returns>
        public IDictionary<string, IDictionary<string, object>> CollectStatistics()
        {
            // The mode is chosen again on every call, so one run is all-selection or all-network,
            // never a mix.
            this.IsSelectionStatistics = this.HasSelectionAmongStatisticMemberLayers();

            var statisticsData = new Dictionary<string, IDictionary<string, object>>();

            // собираем статистику по каждому объекту
            foreach (var statisticsItem in this.StatisticsItems)
            {
                // Only items the user confirmed with OK are collected.
                if ((int)statisticsItem.Result != (int)DialogResult.OK)
                {
                    continue;
                }

                if (this.IsSelectionStatistics)
                {
                    // Dictionary.Add throws if two confirmed items have the same ResultName.
                    statisticsData.Add(
                        statisticsItem.ResultName, 
                        statisticsItem.CollectStatisticsDataForSelection(this.Structure));
                }
                else
                {
                    statisticsData.Add(statisticsItem.ResultName, statisticsItem.CollectStatisticsData(this.Structure));
                }
            }

            return statisticsData;
        }
    }
}
