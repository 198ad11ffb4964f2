/*
 * Holds the user-editable symbology for pipes: one colour per sewer type, arrow options, line
 * sizes and a list of width intervals. Each setter sets IsModified only when the new value differs
 * from the stored one. SetUnmodified clears that flag again. Clone builds a new instance on the
 * same breaks factory and then calls Assign, which copies every backing field and the modified
 * flag. PipeWidthInterval is an immutable value type with value equality, so the WidthIntervals
 * setter can tell an equal list from a changed one.
 */
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Display;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Project.Settings;
using Fog.Application.Settings;
using System.Collections.ObjectModel;
using System.Drawing;
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Settings.Symbology
{
    /// <summary>
    /// Every property except WidthBreaksFactory and IsModified has a public setter that raises
    /// IsModified. IsModified is cleared only by SetUnmodified or overwritten by Assign.
    /// </summary>
    sealed class PipeSymbology : IModifiableSetting, IFogClone
    {
        /// <summary>
        /// Kept so that Clone can pass the same factory to the new instance's constructor. Assign
        /// does not copy it.
        /// </summary>
        public FOGHystemExtranPipeWidthBreaksFactory WidthBreaksFactory { get; private set; }

        public PipeSymbology(FOGHystemExtranPipeWidthBreaksFactory widthBreakFactory)
        {
            this.WidthBreaksFactory = widthBreakFactory;

            // The intervals start as the factory's defaults. All other settings come from their
            // field initializers.
            m_intervals = widthBreakFactory.DefaultIntervals;
        }

        #region Colors

        private Color m_combinedSewerColor = Color.FromArgb(230, 0, 169);
        [UserSettingDescriptionProperty]
        public Color CombinedSewerColor
        {
            get { return m_combinedSewerColor; }
            set
            {
                // Assigning the value that is already stored leaves IsModified unchanged. The same
                // pattern is used in every setter below.
                if (m_combinedSewerColor != value)
                {
                    m_combinedSewerColor = value;
                    this.IsModified = true;
                }
            }
        }

        private Color m_sanitarySewerColor = Color.FromArgb(168, 0, 0);
        /// <summary>
        /// StormSewerColor is backed by m_stormSewerColor, which is declared below it and defaults
        /// to (0, 92, 230).
        /// </summary>
        [UserSettingDescriptionProperty]
        public Color StormSewerColor
        {
            get { return m_stormSewerColor; }
            set
            {
                if (m_stormSewerColor != value)
                {
                    m_stormSewerColor = value;
                    this.IsModified = true;
                }
            }
        }

        private Color m_stormSewerColor = Color.FromArgb(0, 92, 230);
        /// <summary>
        /// SeparateSewerColor is backed by m_sanitarySewerColor, which defaults to (168, 0, 0).
        /// </summary>
        [UserSettingDescriptionProperty]
        public Color SeparateSewerColor
        {
            get { return m_sanitarySewerColor; }
            set
            {
                if (m_sanitarySewerColor != value)
                {
                    m_sanitarySewerColor = value;
                    this.IsModified = true;
                }
            }
        }

        private Color m_otherPipeColor = Color.FromArgb(0, 0, 0);
        [UserSettingDescriptionProperty]
        public Color OtherPipeColor
        {
            get { return m_otherPipeColor; }
            set
            {
                if (m_otherPipeColor != value)
                {
                    m_otherPipeColor = value;
                    this.IsModified = true;
                }
            }
        }

        #endregion


        #region Arrows

        /// <summary>
        /// Arrows are shown by default. ArrowAtCenter and ArrowInDirectionOfSlope default to false.
        /// </summary>
        private bool m_showArrows = true;
        [UserSettingDescriptionProperty]
        public bool ShowArrows
        {
            get { return m_showArrows; }
            set 
            {
                if (m_showArrows != value)
                {
                    m_showArrows = value;
                    this.IsModified = true;
                }
            }
        }

        private bool m_placeArrowAtCenter;
        [UserSettingDescriptionProperty]
        public bool ArrowAtCenter
        {
            get { return m_placeArrowAtCenter; }
            set 
            {
                if (m_placeArrowAtCenter != value)
                {
                    m_placeArrowAtCenter = value;
                    this.IsModified = true;
                }
            }
        }

        #endregion


        #region Sizes

        private double m_pipeWidth = 1;
        [UserSettingDescriptionProperty]
        public double PipeWidth
        {
            get { return m_pipeWidth; }
            set
            {
                // The doubles are compared exactly, so any difference, even a tiny one, counts as
                // a change.
                if (m_pipeWidth != value)
                {
                    m_pipeWidth = value;
                    this.IsModified = true;
                }
            }
        }

        private double m_structureWidth = 1;
        [UserSettingDescriptionProperty]
        public double StructureWidth
        {
            get { return m_structureWidth; }
            set
            {
                if (m_structureWidth != value)
                {
                    m_structureWidth = value;
                    this.IsModified = true;
                }
            }
        }

        private double m_arrowSize = 9;
        [UserSettingDescriptionProperty]
        public double ArrowSize
        {
            get { return m_arrowSize; }
            set 
            {
                if (m_arrowSize != value)
                {
                    m_arrowSize = value;
                    this.IsModified = true;
                }
            }
        }

        #endregion


        #region Varying widths

        private bool m_useEqualWidthIntervals = true;
        [UserSettingDescriptionProperty]
        public bool UseEqualWidths
        {
            get { return m_useEqualWidthIntervals; }
            set
            {
                if (m_useEqualWidthIntervals != value)
                {
                    m_useEqualWidthIntervals = value;
                    this.IsModified = true;
                }
            }
        }

        #endregion


        #region Slope Direction

        private bool m_arrowInDirectionOfSlope;
        [UserSettingDescriptionProperty]
        public bool ArrowInDirectionOfSlope
        {
            get { return m_arrowInDirectionOfSlope; }
            set 
            {
                if (m_arrowInDirectionOfSlope != value)
                {
                    m_arrowInDirectionOfSlope = value;
                    this.IsModified = true;
                }
            }
        }

        #endregion



        private ReadOnlyCollection<PipeWidthInterval> m_intervals;
        public ReadOnlyCollection<PipeWidthInterval> WidthIntervals
        {
            get { return m_intervals; }
            set
            {
                // An interval list counts as changed only when the collections differ by content.
                // If the same instance is assigned, or both values are null, nothing happens. If
                // one side is null, the change is flagged. Otherwise SequenceEqual compares the
                // elements in order using PipeWidthInterval.Equals. For example, replacing
                // [(0,1,2)] with a new list [(0,1,2)] leaves IsModified false.
                if (!ReferenceEquals(m_intervals, value))
                {
                    if (m_intervals == null || value == null || !m_intervals.SequenceEqual(value))
                    {
                        m_intervals = value;
                        this.IsModified = true;
                    }
                }
            }
        }

        #region IModifiableSetting Members

        public bool IsModified
        {
            get;
            private set;
        }

        public void SetUnmodified()
        {
            this.IsModified = false;
        }

        #endregion

        #region IFogClone Members

        /// <summary>
        /// Copies every backing field from the source. The cast throws if the source is not a
        /// PipeSymbology, and a null source fails when its first field is read.
        /// </summary>
        public void Assign(IFogClone originalObject)
        {
            PipeSymbology obj = (PipeSymbology)(object)originalObject;

            this.m_combinedSewerColor = obj.m_combinedSewerColor;
            this.m_sanitarySewerColor = obj.m_sanitarySewerColor;
            this.m_stormSewerColor = obj.m_stormSewerColor;
            this.m_otherPipeColor = obj.m_otherPipeColor;
            this.m_placeArrowAtCenter = obj.m_placeArrowAtCenter;
            this.m_useEqualWidthIntervals = obj.m_useEqualWidthIntervals;
            this.m_arrowInDirectionOfSlope = obj.m_arrowInDirectionOfSlope;
            this.m_showArrows = obj.m_showArrows;
            this.m_pipeWidth = obj.m_pipeWidth;
            this.m_arrowSize = obj.m_arrowSize;
            this.m_structureWidth = obj.m_structureWidth;

            // The modified state is copied as well, so a clone of a modified setting is itself
            // modified.
            this.IsModified = obj.IsModified;

            // The new ReadOnlyCollection wraps the source's intervals instead of copying them. It
            // throws if the source's intervals are null. The elements can be shared because their
            // properties have private setters.
            this.m_intervals = new ReadOnlyCollection<PipeWidthInterval>(obj.m_intervals);
        }

        public IFogClone Clone()
        {
            // The constructor sets the default intervals, and Assign then overwrites them and all
            // other fields with this instance's values.
            var newObj = new PipeSymbology(this.WidthBreaksFactory);
            newObj.Assign(this);

            return newObj;
        }

        #endregion
    }

    /// <summary>
    /// An immutable range [Start, End] mapped to Value. Equality compares all three fields.
    /// </summary>
    sealed class PipeWidthInterval : IEquatable<PipeWidthInterval>
    {
        public PipeWidthInterval(double intervalStart, double intervalEnd, double intervalValue)
        {
            this.Start = intervalStart;
            this.End = intervalEnd;
            this.Value = intervalValue;
        }

        [UserSettingDescriptionProperty]
        public double Start { get; private set; }
        [UserSettingDescriptionProperty]
        public double End { get; private set; }
        [UserSettingDescriptionProperty]
        public double Value { get; private set; }

        private static readonly string AllValuesText = "All values";
        public override string ToString()
        {
            // An open end is either an infinity or the extreme double value. Both ends open gives
            // "All values". Start = MinValue with End = 2.5 gives "< 2.5". Start = 0.3 with End =
            // +infinity gives "> 0.3". With both ends bounded, 0.1234 and 1 give "0.123 - 1".
            if (double.IsInfinity(this.Start) || this.Start == double.MinValue)
                if (double.IsInfinity(this.End) || this.End == double.MaxValue)
                    return AllValuesText;
                else
                    return "< " + this.End.ToString("0.###");
            else
                if (double.IsInfinity(this.End) || this.End == double.MaxValue)
                    return "> " + this.Start.ToString("0.###");
                else
                    return this.Start.ToString("0.###") + " - " + this.End.ToString("0.###");
        }

        /// <summary>
        /// Objects that are not PipeWidthInterval become null through the as cast and compare
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this))
                return true;

            return this.Equals(obj as PipeWidthInterval);
        }

        public bool Equals(PipeWidthInterval other)
        {
            if (other == null)
                return false;

            // double.Equals treats NaN as equal to NaN, so two intervals with NaN in the same
            // fields compare equal.
            return this.Start.Equals(other.Start) && this.End.Equals(other.End) && this.Value.Equals(other.Value);
        }

        public override int GetHashCode()
        {
            // The XOR of the field hashes gives equal intervals equal hash codes, as Equals
            // requires. Swapping Start and End gives the same hash.
            return Start.GetHashCode() ^ End.GetHashCode() ^ Value.GetHashCode();
        }
    }
}
