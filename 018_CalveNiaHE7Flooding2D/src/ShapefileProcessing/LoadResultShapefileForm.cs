/*
 * Collects which workspace result to load and the water depth legend to draw it with. The
 * constructor fills the break boxes from default values formatted in the current culture.
 * ParseNumber and ParseBreaks read the text back in the same culture, so the defaults always
 * parse. Validate checks the text, and LegendMapping turns the same text into a
 * ClassBreakColorMapping whose colours are spread evenly from the first break to the last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.ShapefileProcessing
{
    /// <summary>
    /// Asks which 2D result of the workspace to load, the class breaks of its water depth legend
    /// and whether the triangles are outlined.
    /// </summary>
    public class LoadResultShapefileForm : StandardApplicationDialog
    {
        /// <summary>Upper break the legend shows as an open class ("&gt; previous").</summary>
        private const double OPEN_END = 10000.0;

        private readonly Fog2DItemSelectionContol m_results;
        private readonly TextBox m_minimumBreak;
        private readonly TextBox m_breaks;
        private readonly CheckBox m_outline;

        public LoadResultShapefileForm()
            : this(null)
        {
        }

        /// <summary>
        /// Preselects the given result (when not empty).
        /// </summary>
        public LoadResultShapefileForm(string resultName)
        {
            DialogHelpCode = FogHelpCodes.ShowSimulationResults;
            var layout = new DialogLayout(this, Resources.GROUP_LAYER_2D_RESULTS);
            m_results = layout.AddRow(Resources.SIMULATION_RESULT_DIRECTORY, new Fog2DItemSelectionContol
            {
                Type = ItemType.ResultItem,
                DropDownStyle = ComboBoxStyle.DropDownList
            });
            // A null name from the parameterless constructor is passed to Initialize unchanged.
            m_results.Initialize(resultName);
            m_minimumBreak = layout.AddRow("Lowest water depth shown [m]", new TextBox { Text = FormatNumber(0.01) });
            // With the defaults the box reads 0.05; 0.1; 0.3; 0.5; 1; 10000 in a culture whose
            // decimal separator is a point.
            m_breaks = layout.AddRow("Upper class breaks [m]", new TextBox
            {
                Text = string.Join("; ", new[] { 0.05, 0.1, 0.3, 0.5, 1.0, OPEN_END }.Select(FormatNumber).ToArray())
            });
            m_outline = layout.AddRow("Outline the triangles", new CheckBox { Checked = false });
            layout.AddButtons(Validate);
        }

        /// <summary>Name of the chosen result (without the folder extension).</summary>
        public string ResultDirectory => m_results.SelectedId;

        public bool OutlineEnabled => m_outline.Checked;

        /// <summary>
        /// The class breaks with colours from light to dark blue.
        /// </summary>
        public ClassBreakColorMapping LegendMapping
        {
            get
            {
                double minimum;
                // The success flag is ignored here; a failed parse leaves the out value at 0.
                ParseNumber(m_minimumBreak.Text, out minimum);
                List<double> breaks = ParseBreaks();
                var mapping = new ClassBreakColorMapping { MinimumBreak = minimum };
                for (int i = 0; i < breaks.Count; i++)
                {
                    // Share runs from 0 for the first break to 1 for the last, and a single break
                    // takes 1 so there is no division by zero. With six breaks the second gets
                    // 0.2, giving the colour Blend(190,0,0.2)=152, Blend(232,38,0.2)=193 and
                    // Blend(255,115,0.2)=227.
                    double share = breaks.Count == 1 ? 1.0 : (double)i / (breaks.Count - 1);
                    mapping.Relation.Add(new ClassBreakColorRelation
                    {
                        ClassBreak = breaks[i],
                        Color = GraphicalUtils.CreateColor(Blend(190, 0, share), Blend(232, 38, share), Blend(255, 115, share))
                    });
                }
                return mapping;
            }
        }

        private static int Blend(int from, int to, double share)
        {
            // Math.Round rounds half to even by default; for example 193.2 becomes 193.
            return (int)Math.Round(from + (to - from) * share);
        }

        private string Validate()
        {
            if (string.IsNullOrEmpty(ResultDirectory))
            {
                return Resources.RESULT_NAME_MUST_BE_SPECIFIED;
            }
            double minimum;
            List<double> breaks = ParseBreaks();
            // The first break must exceed the minimum, and each break must exceed the one before
            // it. With a minimum of 0.01, '0.05; 0.1; 0.1' fails at the repeated 0.1 and '0.01;
            // 0.1' fails at the first break. Empty text yields an empty list and fails as well.
            if (!ParseNumber(m_minimumBreak.Text, out minimum) || breaks == null || breaks.Count == 0
                || breaks[0] <= minimum || breaks.Zip(breaks.Skip(1), (a, b) => b > a).Any(rising => !rising))
            {
                return "The class breaks must be numbers rising above the lowest water depth.";
            }
            return null;
        }

        /// <summary>The breaks as written, null when one is no number.</summary>
        private List<double> ParseBreaks()
        {
            var breaks = new List<double>();
            // Empty parts, such as the gap in '0.1;;0.3', are skipped. A part of only spaces is
            // kept, trims to empty, fails to parse and makes the whole result null.
            foreach (string part in m_breaks.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double value;
                if (!ParseNumber(part, out value))
                {
                    return null;
                }
                breaks.Add(value);
            }
            return breaks;
        }

        private static bool ParseNumber(string text, out double value)
        {
            // NumberStyles.Float allows surrounding spaces, a sign, a decimal point and an
            // exponent, but no thousands separators; so '1,000.5' fails in a culture that uses
            // commas for thousands.
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        private static string FormatNumber(double value)
        {
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
}
