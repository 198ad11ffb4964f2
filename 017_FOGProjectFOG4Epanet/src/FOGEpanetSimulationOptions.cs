using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Эпанет симуляция опциялары
    /// </summary>
    internal sealed class FOGEpanetSimulationOptions
    {
        /// <summary>
        /// Жәаси әхлаҡ могдарини истифадә әтмәк.
        /// </summary>
        public bool QualityReactions { get; set; }
        /// <summary>
        /// Симуляция нәтиҹәлтарини бултимәк.
        /// </summary>
        public bool OpenStatusReport { get; set; }

        /// <summary>
        /// Умунъи истирата тәйин әтмәк
        /// </summary>
        public double DemandFactor { get; set; }

        /// <summary>
        /// Умунъи сурту тәйин әтмәк
        /// </summary>
        public double RoughnessFactor { get; set; }

        /// <summary>
        /// Статистикани ичииндә тутмалы (N - Сыпта); (A - Сыпонгир); (B - Түм элементлер); (-)
        /// </summary>
        public FOGEpanetStatisticType Statistics { get; set; }

        /// <summary>
        /// Симуляция нәтиҹәлтарин тәсвиррлимә дәрәҹәсин тәйин әтмәк (N, F)
        /// </summary>
        public FOGEpanetStatusReportLevel StatusReport { get; set; }

        /// <summary>
        /// Energy Report
        /// </summary>
        public bool CreateEnergyReport { get; set; }

        /// <summary>
        /// Reaction Report
        /// </summary>
        public bool CreateReactionReport { get; set; }

        /// <summary>
        /// Тип
        /// </summary>
        public FOGEpanetSimulationType SimulationType { get; set; }

        /// <summary>
        /// Салыштырма
        /// </summary>
        public bool SaveHydraulic { get; set; }

        /// <summary>
        /// Ток могдарлар
        /// </summary>
        public bool ShowCurrentTabularData { get; set; }

        /// <summary>
        /// Статистика
        /// </summary>
        public bool ShowStatisticsTabularData { get; set; }

        /// <summary>
        /// Швамо расчёт опциялары
        /// </summary>
        public FireflowSimulationOptions FireflowOptions { get; private set; }

        /// <summary>
        /// Эпанет симуляция опциялары контструкторы
        /// </summary>
        public FOGEpanetSimulationOptions()
        {
            // The fire-flow options object is created once here and has a private setter, so
            // callers always get a non-null instance and can only change its fields.
            FireflowOptions = new FireflowSimulationOptions();

            // Demand and roughness are multipliers applied to the whole network, so 1 means the
            // model values are used unchanged; a default of 0 would zero them out.
            DemandFactor = 1f;
            RoughnessFactor = 1f;
        }
    }
}
