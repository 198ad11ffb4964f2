using System;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Simulation;

namespace FOG.Project.FOG4Epanet {
    /// <summary>
    /// FOG Ощница время
    /// </summary>
    internal sealed class FOGEpanetTimingData : ISimulationTimingData {
        /// <summary>
        /// Чем кончить адиме-адим расчёг
        /// </summary>
        public long Duration;

        /// <summary>
        /// Адиме-адим расчёгни зуулму
        /// </summary>
        public long ReportStep;

        /// <summary>
        /// Адиме-адим расчёгни башламчы зуулму
        /// </summary>
        public long ReportStart;

        /// <summary>
        /// Контруктор
        /// </summary>
        public FOGEpanetTimingData() {
            // Every counter starts at 0, which makes StepCount 0 until the times are set.
            Init();
        }

        /// <summary>
        /// Башланьыш
        /// </summary>
        public void Init() {
            Duration = 0;
            ReportStep = 0;
            ReportStart = 0;
        }

        #region ISimulationTimingData Members

        /// <summary>
        /// Башланьыш зуулмаси
        /// </summary>
        public long StartTime {
            get {
                return ReportStart;
            }
            set {
                ReportStart = value;
            }
        }

        /// <summary>
        /// Чы зуулма
        /// </summary>
        public long EndTime {
            get {
                return Duration;
            }
            set {
                Duration = value;
            }
        }

        /// <summary>
        /// Чы сан зуулма
        /// </summary>
        public int StepCount {
            get {
                // All values are in seconds. If ReportStep is 0 or less, a 3600 s step is used.
                // Example: Duration 86400, start 0, step 0 gives 24 steps.
                return (int)((Duration - ReportStart) / (ReportStep > 0 ? ReportStep : 3600));
            }
        }

        /// <summary>
        /// Кырадан зуулма
        /// </summary>
        public long ImpliedStep {
            get {
                return ReportStep; 
            }
            set {
                ReportStep = value;
            }
        }


        /// <summary>
        /// Келиричи вакъытни ал
        /// </summary>
        /// <param name="time">Вакъыт</param>
        /// <returns>Вакъыт</returns>
        public long GetNextTime(long time) {
            // Clamped only when the input is already past the end, so a time just before EndTime
            // can step beyond it.
            if (time >= EndTime)
                return EndTime;
            else
                return time + ImpliedStep;
        }

        /// <summary>
        /// Кетериджи вакъытни ал
        /// </summary>
        /// <param name="time">Вакъыт</param>
        /// <returns>Вакъыт</returns>
        public long GetPreviousTime(long time) {
            // The lower bound is clamped the same way, so a single step can go below StartTime.
            if (time <= StartTime)
                return StartTime;
            else
                return time - ImpliedStep;
        }

        /// <summary>
        /// Даанычны вакъытни ал
        /// </summary>
        /// <param name="index">Индекси</param>
        /// <returns>Вакъыт</returns>
        public long GetTime(int index) {
            // StepCount is included, which gives StepCount+1 valid indices. An out-of-range index
            // returns StartTime−1 as a marker value.
            if (index >= 0 && index <= StepCount)
                return StartTime + ((ImpliedStep > 0 ? ImpliedStep : 3600) * index);
            else
                return StartTime - 1;
        }


        /// <summary>
        /// Иң якын индексни ал
        /// </summary>
        /// <param name="time">Вакъыт</param>
        /// <returns>Индекс</returns>
        public int GetNearestIndex(long time) {
            // As in StepCount, a 3600 s step is used when ImpliedStep is 0 or less.
            double stepPosition = (double)(time - StartTime) / (double)(ImpliedStep > 0 ? ImpliedStep : 3600);
            if (stepPosition < 0)
                stepPosition = 0;
            else if (stepPosition > StepCount)
                stepPosition = StepCount;
            else
                stepPosition = Math.Round(stepPosition);
            // Casting NaN to int gives an unspecified value.
            return (int)stepPosition;
        }

        /// <summary>
        /// Сатыр чыгар
        /// </summary>
        /// <param name="time">Вакъыт</param>
        /// <returns>Сатыр</returns>
        public string ToString(long time) {
            return DefaultConverter.GetTimeAsStringFromSeconds((double)time);
        }

        public IFogTimeInfoConverter DefaultConverter {
            get {
                return FOGBaseIntervalTimeSeries.DefaultConverter;
            }
        }
        #endregion
    }
}
