/*
 * Extends the pipe address with CoordinateAlongPipe, so several results can sit on one pipe at
 * different positions. The multivalue pipe curve matches results on both the name and the
 * coordinate.
 */
using System.Globalization;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{

    /// <summary>
    /// Адрес для хранения данных относящихся к какой то позиции по трубе
    /// </summary>
    internal class FOGPipeResultMultiAddress : FOGPipeResultAddress, IFOGPipeResultMultiAddress
    {
        public FOGPipeResultMultiAddress()
        {
            CoordinateAlongPipe = 0.0;
        }

        public FOGPipeResultMultiAddress(string featureName, double coordinate)
            : base(featureName)
        {
            CoordinateAlongPipe = coordinate;
        }

        #region IPipeResultMultiAddress Members

        public double CoordinateAlongPipe
        {
            get;
            set;
        }

        #endregion


        #region sorting

        public override string ToFormatString()
        {
            // Formats as name(coordinate) using the current culture, so pipe p1 at 12.5 gives
            // p1(12.5), or p1(12,5) under a culture that uses a decimal comma.
            return FeatureName + "(" +  CoordinateAlongPipe.ToString(CultureInfo.CurrentCulture) + ")";
        }

        #endregion
    }
}
