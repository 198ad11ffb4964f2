/*
 * Base address type whose ToFormatString returns an empty string. The manhole, pipe and time
 * addresses override it with their own text.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{

    /// <summary>
    /// Базовый класс адреса результата
    /// </summary>
    class FogResultAddress : IFOGBaseResultAddress
    {
        #region IResultAddress Members

        public virtual string ToFormatString()
        {
            return string.Empty;
        }

        #endregion
    }
}
