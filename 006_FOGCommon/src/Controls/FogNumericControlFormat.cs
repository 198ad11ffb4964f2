/*
 * Abstract base for the number formats of FogNumericControl. It fixes the numeric type once in the
 * constructor and leaves parsing, formatting, the Min and Max bounds and both text validity checks
 * to subclasses.
 */
namespace FOG.Common.Controls
{
    /// <summary>
    /// Базовый класс обертки над типами числового контрола.
    /// </summary>
    public abstract class FogNumericControlFormat : IFogNumericControlFormat
    {
        protected FogNumericControlFormat(FogNumericControl.NumericType dataType)
        {
            DataType = dataType;
        }

        #region IFogNumericControlFormat Members

        /// <summary>
        /// Only the constructor sets it.
        /// </summary>
        public FogNumericControl.NumericType DataType { get; private set; }
        public abstract object TryParse(string text);
        public abstract string ToString(object value);
        public abstract object Max { get; set; }
        public abstract object Min { get; set; }
        public abstract bool IsPossiblyValid(string text);
        public abstract bool IsStrictlyValid(string text);

        #endregion
    }
}
