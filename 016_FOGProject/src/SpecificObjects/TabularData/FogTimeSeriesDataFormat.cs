using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.TabularData
{
    /// <summary>
    /// Реализация формата представления данных в виде гидрографа (временных рядов).
    /// </summary>
    public abstract class FogTimeSeriesDataFormat : FogTableBasedSpecialItemFormat, IFogTimeSeriesTableLayout
    {

        #region IHydrographsFormat members

        public IFogTimeInfoConverter TimeConverter { get;protected set;}

        #endregion

        /// <summary>
        /// Все значения могут редактироваться вне зависимости друг от друга.
        /// </summary>
        public override bool ContainsInterconnectedValues { get { return false; } }

        #region .ctor
        protected FogTimeSeriesDataFormat()
        {
			
        }
        #endregion
    }
}
