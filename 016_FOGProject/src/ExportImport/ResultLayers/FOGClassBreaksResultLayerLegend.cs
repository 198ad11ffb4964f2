/*
 * Builds the colors of a class-breaks legend whose size comes from ClassBreaksAmount (five by
 * default), not from the items already added. The base class indexer calls this ValidateLegend
 * override whenever the legend is marked invalid. The override either keeps manually given colors,
 * or fills ClassBreaksAmount items from a fixed color list, a start/end ramp or the standard ramp.
 * Passing a color array to AddManualColorRamp also resets ClassBreaksAmount to the array length.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace FOG.Project.ExportImport.ResultLayers
{
    /// <summary>
    /// Классификация (Классбрейки). Легенда для одного слоя результатов.
    /// </summary>
    internal class FOGClassBreaksResultLayerLegend : FogResultLayerLegend, IFOGClassBreaksResultLayerLegend
    {
        protected IFogResultLayerInfo m_parent;

        public FOGClassBreaksResultLayerLegend(IFogResultLayerInfo parentLayer)
        {
            m_parent = parentLayer;
            // Five classes until AddManualColorRamp(int[]) or a caller sets another count.
            ClassBreaksAmount = 5;
        }
        public int ClassBreaksAmount { get; set; }

        public override void AddManualColorRamp(int[] colors)
        {
            base.AddManualColorRamp(colors);
            // Keeps the class count equal to the number of fixed colors, so ValidateLegend builds
            // one item per color; three colors give three classes.
            ClassBreaksAmount = colors.Length;
        }

        public ITableHistogram Hystogram
        {
            set
            {
            }
        }
        
        protected override void ValidateLegend()
        {
            // Colors were supplied item by item (MarkLegendColorComplete in the base class), so
            // the items are kept as they are and only the flag is cleared.
            if (!BuildColorRampAutomatically)
            {
                m_legendInvalid = false;
                return;
            }

            //подбор цветов
            if (m_predefinedColors == null)
            {
                IColorRamp colorRampFill;
                // Ends count as given only when non-negative, because -1 is the base class's unset
                // value; otherwise the standard ramp of the same size is used.
                if (m_startColor >= 0 && m_endColor >= 0)
                {
                    colorRampFill = GraphicalUtils.GetColorRamp(ClassBreaksAmount, GraphicalUtils.CreateColor(m_startColor), GraphicalUtils.CreateColor(m_endColor));
                }
                else
                {
                    colorRampFill = GraphicalUtils.GetFogStandardColorRamp(ClassBreaksAmount);
                }

                // Items are rebuilt from scratch, with empty labels and null values, when the
                // renderer is automatic or there are fewer items than classes. Otherwise the first
                // ClassBreaksAmount items keep their labels and values and only get new colors.
                if(BuildRendererAutomatically || m_legendItems.Count < ClassBreaksAmount)
                {
                    m_legendItems.Clear();
                    for (int i = 0; i < ClassBreaksAmount; i++)
                    {
                        m_legendItems.Add(new FOGResultLegendItem(string.Empty, null, colorRampFill.get_Color(i).RGB));
                    }
                }
                else
                {
                    for (int i = 0; i < ClassBreaksAmount; i++)
                    {
                        m_legendItems[i].Color = colorRampFill.get_Color(i).RGB;
                    }
                }
            }
            else
            {
                if (BuildRendererAutomatically || m_legendItems.Count < ClassBreaksAmount)
                {
                    m_legendItems.Clear();

                    for (int i = 0; i < ClassBreaksAmount; i++)
                    {
                        // Classes beyond the color list reuse its last color: with colors {A, B}
                        // and ClassBreaksAmount 4 the items get A, B, B, B.
                        if (i < m_predefinedColors.Length)
                        {
                            m_legendItems.Add(new FOGResultLegendItem(string.Empty, null, m_predefinedColors[i]));
                        }
                        else
                        {
                            m_legendItems.Add(new FOGResultLegendItem(string.Empty, null, m_predefinedColors[m_predefinedColors.Length - 1]));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < ClassBreaksAmount; i++)
                    {
                        if (i < m_predefinedColors.Length)
                        {
                            m_legendItems[i].Color = m_predefinedColors[i];
                        }
                        else
                        {
                            m_legendItems[i].Color = m_predefinedColors[m_predefinedColors.Length - 1];
                        }
                    }
                }
            }
            m_legendInvalid = false;
        }
    }
}
