namespace FOG.Project.Results.ResultLayers
{
    using FOG.Interfaces;

    /// <summary>
    ///     Represents color scheme of the FOG result layer
    /// </summary>
    public abstract class FogResultLayerColorScheme : IFogResultLayerColorScheme
    {
        /// <summary>
        ///     Loads color scheme to FOG result layer
        /// </summary>
        /// <param name="layerLegend">FOG result layer to load color scheme to</param>
        public abstract void PopulateLegend(IFOGResultLayerLegend layerLegend);
    }

    /// <summary>
    ///     Color scheme which loads from given colors for each value
    /// </summary>
    public class FogResultLayerExactColorScheme : FogResultLayerColorScheme
    {
        /// <summary>
        ///     Labels for each value
        /// </summary>
        public string[] Labels { get; set; }

        /// <summary>
        ///     Values of the legend
        /// </summary>
        public object[] Values { get; set; }

        /// <summary>
        ///     Creates value based unique legend
        /// </summary>
        /// <param name="values">Values of the legend</param>
        /// <param name="colors">Colors for values</param>
        /// <returns>Value based unique legend</returns>
        public static FogResultLayerExactColorScheme CreateUniqueValueLegend(string[] values, int[] colors)
        {
            // Values stays null here, so PopulateLegend reuses the labels as the item values.
            return new FogResultLayerExactColorScheme {Colors = colors, Labels = values};
        }

        /// <summary>
        ///     Creates value  based range legend
        /// </summary>
        /// <param name="labels">Value labels</param>
        /// <param name="values">Values of the legend</param>
        /// <param name="colors">Colors for values</param>
        /// <returns>Range value legend</returns>
        public static FogResultLayerExactColorScheme CreateIntervalValueLegend(string[] labels, object[] values,
            int[] colors)
        {
            return new FogResultLayerExactColorScheme {Colors = colors, Labels = labels, Values = values};
        }

        /// <summary>
        ///     Creates simple ramp legend
        /// </summary>
        /// <param name="colors">Ramp colors</param>
        /// <returns>Simple ramp legend</returns>
        public static FogResultLayerExactColorScheme CreateColorRamp(params int[] colors)
        {
            // With no labels or values, PopulateLegend loads the colours as a plain ramp.
            return new FogResultLayerExactColorScheme {Colors = colors};
        }

        /// <summary>
        ///     Colors for all values
        /// </summary>
        public int[] Colors { get; set; }

        /// <summary>
        ///     Loads color scheme to FOG result layer
        /// </summary>
        /// <param name="layerLegend">FOG result layer to load color scheme to</param>
        public override void PopulateLegend(IFOGResultLayerLegend layerLegend)
        {
            // Without explicit values, labels become the values, so each label string is matched
            // as a unique value.
            if ((Values == null) && (Labels != null))
            {
                Values = new object[Labels.Length];
                for (int index = 0; index < Labels.Length; index++)
                {
                    Values[index] = Labels[index];
                }
            }

            // Colours are passed one per item, so Labels, Values and Colors are expected to have
            // matching lengths.
            if ((Labels != null) && (Values != null) && (Colors != null))
            {
                layerLegend.AddManualLegendItems(Labels, Values, Colors);
            }
            else if ((Labels == null) && (Values == null) && (Colors != null))
            {
                layerLegend.AddManualColorRamp(Colors);
            }
        }
    }

    /// <summary>
    ///     Color scheme which loads from quantile of colors and  adds one color for each value
    /// </summary>
    public class FogResultLayerColorIntervalScheme : FogResultLayerColorScheme
    {
        /// <summary>
        ///     Labels for each value
        /// </summary>
        public string[] Labels { get; set; }

        /// <summary>
        ///     Values of the legend
        /// </summary>
        public object[] Values { get; set; }

        /// <summary>
        ///     Creates value based unique legend scheme
        /// </summary>
        /// <param name="lables">Value labels for legend</param>
        /// <param name="values">Values of the legend</param>
        /// <param name="startColor">Start color of the quantile</param>
        /// <param name="endColor">End color of the quantile</param>
        /// <returns>Value based unique legend scheme</returns>
        public static FogResultLayerColorIntervalScheme CreateUniqueValueLegend(string[] lables, object[] values,
            int startColor, int endColor)
        {
            return new FogResultLayerColorIntervalScheme
            {StartColor = startColor, EndColor = endColor, Labels = lables, Values = values};
        }

        /// <summary>
        ///     Creates value range legend scheme
        /// </summary>
        /// <param name="lables">Value labels for legend</param>
        /// <param name="values">Values of the legend</param>
        /// <param name="startColor">Start color of the quantile</param>
        /// <param name="endColor">End color of the quantile</param>
        /// <returns>Range value legend scheme</returns>
        public static FogResultLayerColorIntervalScheme CreateIntervalValueLegend(string[] lables, object[] values,
            int startColor, int endColor)
        {
            return new FogResultLayerColorIntervalScheme
            {StartColor = startColor, EndColor = endColor, Labels = lables, Values = values};
        }

        /// <summary>
        ///     Creates simple ramp legend scheme
        /// </summary>
        /// <param name="startColor">Start color of the quantile</param>
        /// <param name="endColor">End color of the quantile</param>
        /// <returns>Range value legend</returns>
        public static FogResultLayerColorIntervalScheme CreateColorRamp(int startColor, int endColor)
        {
            return new FogResultLayerColorIntervalScheme {StartColor = startColor, EndColor = endColor};
        }


        /// <summary>
        ///     Start color of the quantile
        /// </summary>
        public int StartColor { get; set; }

        /// <summary>
        ///     End color of the quantile
        /// </summary>
        public int EndColor { get; set; }

        /// <summary>
        ///     Loads color scheme to FOG result layer
        /// </summary>
        /// <param name="layerLegend">FOG result layer to load color scheme to</param>
        public override void PopulateLegend(IFOGResultLayerLegend layerLegend)
        {
            // Both arrays are needed to add items, whose colours are spread between StartColor and
            // EndColor.
            if ((Labels != null) && (Values != null))
            {
                layerLegend.AddManualLegendItems(Labels, Values, StartColor, EndColor);
            }
            else if ((Labels == null) && (Values == null))
            {
                layerLegend.AddManualColorRamp(StartColor, EndColor);
            }
        }
    }

    /// <summary>
    ///     Color scheme which loads from quantile of colors and  adds one color for each value
    /// </summary>
    public class FogResultLayerLegendItemIntervalScheme : FogResultLayerColorScheme
    {
        /// <summary>
        ///     Labels for each value
        /// </summary>
        public IFogResultLegendItem[] LegendItems { get; set; }

        /// <summary>
        ///     Creates value based unique legend scheme
        /// </summary>
        /// <param name="legendItems">Legend items to create unique value renderer scheme</param>
        /// <param name="startColor">Start color of the quantile</param>
        /// <param name="endColor">End color of the quantile</param>
        /// <returns>Value based unique legend scheme</returns>
        public static FogResultLayerLegendItemIntervalScheme CreateUniqueValueLegend(
            IFogResultLegendItem[] legendItems, int startColor, int endColor)
        {
            // Items are cloned so later changes to the caller's items do not alter the scheme.
            // Passing null throws here.
            IFogResultLegendItem[] legendItemsClone = new IFogResultLegendItem[legendItems.Length];
            for (int index = 0; index < legendItems.Length; index++)
            {
                legendItemsClone[index] = legendItems[index].Clone();
            }

            return new FogResultLayerLegendItemIntervalScheme
            {StartColor = startColor, EndColor = endColor, LegendItems = legendItemsClone};
        }

        /// <summary>
        ///     Creates value range legend scheme
        /// </summary>
        /// <param name="legendItems">Legend items to create value range renderer scheme</param>
        /// <param name="startColor">Start color of the quantile</param>
        /// <param name="endColor">End color of the quantile</param>
        /// <returns>Range value legend scheme</returns>
        public static FogResultLayerLegendItemIntervalScheme CreateIntervalValueLegend(
            IFogResultLegendItem[] legendItems, int startColor, int endColor)
        {
            // Items are cloned for the same reason, so the scheme owns its copies.
            IFogResultLegendItem[] legendItemsClone = new IFogResultLegendItem[legendItems.Length];
            for (int index = 0; index < legendItems.Length; index++)
            {
                legendItemsClone[index] = legendItems[index].Clone();
            }

            return new FogResultLayerLegendItemIntervalScheme
            {StartColor = startColor, EndColor = endColor, LegendItems = legendItemsClone};
        }

        /// <summary>
        ///     Start color of the quantile
        /// </summary>
        public int StartColor { get; set; }

        /// <summary>
        ///     End color of the quantile
        /// </summary>
        public int EndColor { get; set; }

        /// <summary>
        ///     Loads color scheme to FOG result layer
        /// </summary>
        /// <param name="layerLegend">FOG result layer to load color scheme to</param>
        public override void PopulateLegend(IFOGResultLayerLegend layerLegend)
        {
            // A null item array falls back to a colour ramp between the two colours. An empty
            // array still goes through the item path.
            if (LegendItems != null)
            {
                layerLegend.AddManualLegendItems(LegendItems, StartColor, EndColor);
            }
            else if (LegendItems == null)
            {
                layerLegend.AddManualColorRamp(StartColor, EndColor);
            }
        }
    }
}
