namespace FOG.Project.Network
{
    /// <summary>
    /// Класс расчёта уклонов объектов сети
    /// </summary>
    public class FogNetworkSlopeCalculator
    {
        /// <summary>
        /// Значение неопределённого уклона.
        /// </summary>
        protected const int UNDEFINED_SLOPE = -99;

        /// <summary>
        /// Расчитать и отформатировать уклон в заданных единицах измерения.
        /// </summary>
        /// <param name="fromLevel">
        /// Начальная отметка.
        /// </param>
        /// <param name="toLevel">
        /// Конечная отметка.
        /// </param>
        /// <param name="length">
        /// Длина.
        /// </param>
        /// <returns>
        /// Возвращает расчитанный и готовый для форматирования к выводу уклон.
        /// </returns>
        public virtual double CalculateSlopeInFormattedUnits(double fromLevel, double toLevel, double length)
        {
            // The sign is dropped and the value rounded to whole promille, e.g. 0.0123 gives 12.3
            // and is shown as 12. An undefined slope comes out as 99.
            return System.Math.Abs(
                System.Math.Round(this.CalculateSlopePreciseInPromille(fromLevel, toLevel, length), 0));
        }

        /// <summary>
        /// Расчитать уклон в промилле, очищенный от случайных погрешностей в вычислениях.
        /// </summary>
        /// <param name="fromLevel">
        /// Начальная отметка.
        /// </param>
        /// <param name="toLevel">
        /// Конечная отметка.
        /// </param>
        /// <param name="length">
        /// Длина.
        /// </param>
        /// <returns>
        /// Возвращает расчитанный уклон в промилле.
        /// </returns>
        private double CalculateSlopePreciseInPromille(double fromLevel, double toLevel, double length)
        {
            double slope = this.CalculateSlopePrecise(fromLevel, toLevel, length);
            // The exact comparison works because the sentinel passes through unchanged as -99;
            // without this check it would be scaled to -99000.
            if (slope == UNDEFINED_SLOPE)
            {
                return UNDEFINED_SLOPE;
            }

            return 1000d * slope;
        }

        /// <summary>
        /// Расчитать уклон в процентах, очищенный от случайных погрешностей в вычислениях.
        /// </summary>
        /// <param name="fromLevel">
        /// Начальная отметка.
        /// </param>
        /// <param name="toLevel">
        /// Конечная отметка.
        /// </param>
        /// <param name="length">
        /// Длина.
        /// </param>
        /// <returns>
        /// Возвращает расчитанный уклон в процентах.
        /// </returns>
        protected double CalculateSlopePreciseInPercent(double fromLevel, double toLevel, double length)
        {
            double slope = this.CalculateSlopePrecise(fromLevel, toLevel, length);
            if (slope == UNDEFINED_SLOPE)
            {
                return UNDEFINED_SLOPE;
            }

            return 100d * slope;
        }

        /// <summary>
        /// Расчитать уклон, очищенный от случайных погрешностей в вычислениях.
        /// </summary>
        /// <param name="fromLevel">
        /// Начальная отметка.
        /// </param>
        /// <param name="toLevel">
        /// Конечная отметка.
        /// </param>
        /// <param name="length">
        /// Длина.
        /// </param>
        /// <returns>
        /// Возвращает расчитанный уклон.
        /// </returns>
        public double CalculateSlopePrecise(double fromLevel, double toLevel, double length)
        {
            double deltaLevel = fromLevel - toLevel;
            // With zero or negative length, the 10000 placeholder is larger than the 9.999 limit,
            // so the result becomes the undefined sentinel.
            double slope = 10000; // если длина равна нулю, то высчитываем слишком длинный уклон, 
                                  // чтобы потом в него не попасть.

            if (length > 0)
            {
                slope = deltaLevel / length;
            }

            // This is written as a negated comparison so that NaN levels fall through as NaN.
            // Slopes above 9.999, such as a 10 m drop over 1 m, become -99, while steep negative
            // slopes are kept.
            if (!(slope > 9.999d))
            {
                return slope;
            }

            return UNDEFINED_SLOPE;
        }
    }
}
