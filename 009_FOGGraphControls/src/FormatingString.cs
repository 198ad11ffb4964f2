using System;

namespace FOG.GraphControls
{
    /// <summary>
    /// Объект для корректного Format строк
    /// Содержит ряд методов для расчёта числа округления координат,
    /// округления значений кратно степеням 10
    /// </summary>
    class FormatingString
    {
        /// <summary>
        /// Функция возвращает степень ближайщего к value по модулю числа, при возведение в которую 10 результат больше модуля числа value
        /// </summary>
        /// <param name="value">(double) исходное число</param>
        /// <returns>(int) вернувшее кол-во десятичных позиций округления при превращении его в FormatStrind-String</returns>
        public static int Log10ForDrawing(double value)
        {
            int result = 0;
            double absValue = Math.Abs(value);
            if (absValue < 1.0E-11)
                result = -12;
            else if (absValue < 0.1)
            {
                while (absValue < 0.1)
                {
                    // The infinity check stops the loop on an infinite input, which would
                    // otherwise never drop below 1. NaN fails both loop conditions, so it returns
                    // at once.
                    if (Double.IsInfinity(absValue))
                        break;
                    absValue *= 10.0;
                    result--;
                }
            }
            else if (absValue < 1)
            {
                result = 0;
            }
            else
            {
                while (absValue > 1)
                {
                    if (Double.IsInfinity(absValue))
                        break;
                    absValue /= 10.0;
                    result++;
                }
            }
            return result;
        }
        /// <summary>
        /// Фунция возвращает ступень изменения координат
        /// </summary>
        /// <param name="value">исходное значение координаты</param>
        /// <returns>ступень изменения координат</returns>
        public static double Stagnat(double value)
        {
            double result = 0;
            double absValue = Math.Abs(value);
            if (absValue < 1.0E-11)
                result = 1.0E-11;
            else if (absValue < 0.1)
            {
                while (absValue < 0.1)
                {
                    if (Double.IsInfinity(absValue))
                        break;
                    absValue *= 10.0;
                }
                result = absValue;
            }
            else if (absValue < 1)
            {
                result = absValue;
            }
            else
            {
                while (absValue > 1)
                {
                    if (Double.IsInfinity(absValue))
                        break;
                    absValue /= 10.0;
                }
                result = absValue;
            }
            return result;
        }
        /// <summary>
        /// Округление кратно roundingBase
        /// </summary>
        /// <param name="value">Округляемое значение</param>
        /// <param name="roundingBase">На сколько округляем</param>
        /// <returns></returns>
        public static double RoundedValueByBase(double value, double roundingBase)
        {
            // The roundingBase must be non-zero. Zero yields NaN. Math.Round uses banker's
            // rounding, so 2.5 bases rounds to 2.
            return Math.Round(value / roundingBase) * roundingBase;
        }
        /// <summary>
        /// Фунция возвращает единицу округления: 10 в степени significantDigitsCount
        /// </summary>
        /// <param name="significantDigitsCount">степень десяти</param>
        /// <returns>единица округления</returns>
        public static double GetRoundUnit(int significantDigitsCount)
        {
            double result = 0;
            if (significantDigitsCount == 0)
            {
                result = 1;
            }
            else if (significantDigitsCount > 0)
            {
                result = Math.Pow(10.0, (double)significantDigitsCount);
            }
            else
            {
                // The reciprocal is used so that negative exponents give exact powers first. For
                // example, -3 gives 1/1000, which is 0.001.
                result = 1.0 / Math.Pow(10.0, (double)Math.Abs(significantDigitsCount));
            }
            return result;
        }

        /// <summary>
        /// Привести объект к строковому типу str
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(double value)
        {
            string result = "ERR";
            try
            {
                result = string.Format("{0:G}", value);
            }
            catch (Exception)
            {
                // ignored
            }
            return result;
        }
        /// <summary>
        /// Привести double к строковому формату str с заданным числом значащих цифр
        /// </summary>
        /// <param name="value"></param>
        /// <param name="significantDigite"></param>
        /// <returns></returns>
        public static string ToString(double value, int significantDigite)
        {
            string result = "ERR";
            try
            {
                // A negative digit count makes an invalid format string. The exception is
                // swallowed and the method returns "ERR".
                result = string.Format("{0:G" + significantDigite + "}", value);
            }
            catch (Exception)
            {
                // ignored
            }
            return result;
        }

    }
}
