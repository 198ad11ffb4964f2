// Plain stand-in for ComponentOne C1Preview: lengths, line definitions, styles and enumerations of
// the document model.
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace C1.C1Preview
{
    public enum UnitTypeEnum { Document, Cm, Mm, Inch, Point, Pixel }

    public enum StackingRulesEnum { BlockTopToBottom, BlockLeftToRight, InlineLeftToRight }

    public enum AlignHorzEnum { Left, Center, Right, Justify }

    public enum ImageAlignHorzEnum { Left, Center, Right }

    public enum BreakEnum { None, Line, Column, Page }

    public enum SplitBehaviorEnum { Never, Always, SplitIfNeeded, SplitIfLarge }

    public enum TableSizingModeEnum { Auto, Fixed }

    public enum TableHeaderEnum { None, Page, Column, All }

    public enum TableFooterEnum { None, Page, Column, All }

    public enum PageNumberingChangeModeEnum { Set, Increment }

    /// <summary>
    /// A length: a number with a unit ("5mm", "1.7cm"), Auto, or an expression the stand-in sizes as
    /// the rest of the parent's width ("parent - prev.width").
    /// </summary>
    public struct Unit
    {
        private readonly double value;
        private readonly UnitTypeEnum type;
        private readonly bool auto;
        private readonly string expression;

        public static readonly Unit Auto = new Unit(0, UnitTypeEnum.Document, true, null);

        private Unit(double value, UnitTypeEnum type, bool auto, string expression)
        {
            this.value = value;
            this.type = type;
            this.auto = auto;
            this.expression = expression;
        }

        public Unit(double value, UnitTypeEnum type) : this(value, type, false, null)
        {
        }

        public Unit(string text) : this(0, UnitTypeEnum.Cm, false, null)
        {
            // In this stub a "%" suffix is read as centimetres, and a Document unit converts as
            // centimetres too, whereas in C1Preview Document means the document's default unit.
            Match m = Regex.Match(text ?? string.Empty, @"^\s*(-?[0-9]+(?:[.,][0-9]+)?)\s*(cm|mm|in|pt|px|%)?\s*$", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                value = double.Parse(m.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                switch (m.Groups[2].Value.ToLowerInvariant())
                {
                    case "mm": type = UnitTypeEnum.Mm; break;
                    case "in": type = UnitTypeEnum.Inch; break;
                    case "pt": type = UnitTypeEnum.Point; break;
                    case "px": type = UnitTypeEnum.Pixel; break;
                    default: type = UnitTypeEnum.Cm; break;
                }
            }
            else if (string.Equals(text?.Trim(), "auto", StringComparison.OrdinalIgnoreCase))
            {
                auto = true;
            }
            else
            {
                expression = text;
            }
        }

        public double Value => value;
        public UnitTypeEnum Units => type;
        public bool IsAuto => auto;
        internal bool IsExpression => expression != null;

        /// <summary>This length itself, as ConvertUnit takes it.</summary>
        public Unit AsUnit => this;

        /// <summary>The length in millimetres (0 for Auto and expressions).</summary>
        public double Length => ToMm();

        internal double ToMm()
        {
            if (auto || expression != null) return 0;
            switch (type)
            {
                case UnitTypeEnum.Mm: return value;
                case UnitTypeEnum.Inch: return value * 25.4;
                case UnitTypeEnum.Point: return value * 25.4 / 72;
                case UnitTypeEnum.Pixel: return value * 25.4 / 96;
                default: return value * 10;
            }
        }

        public static implicit operator Unit(string text) => new Unit(text);

        public override string ToString()
        {
            if (auto) return "auto";
            if (expression != null) return expression;
            return value.ToString(CultureInfo.InvariantCulture) + (type == UnitTypeEnum.Mm ? "mm" : type == UnitTypeEnum.Inch ? "in" : type == UnitTypeEnum.Point ? "pt" : "cm");
        }
    }

    public class LineDef
    {
        public LineDef(Unit width, Color color)
        {
            Width = width;
            Color = color;
        }

        public LineDef(Color color) : this(new Unit("0.1mm"), color)
        {
        }

        public Unit Width { get; }
        public Color Color { get; }

        public static LineDef Default => new LineDef(new Unit("0.1mm"), Color.Black);
        public static LineDef DefaultBold => new LineDef(new Unit("0.3mm"), Color.Black);
        public static LineDef Empty => new LineDef(new Unit("0mm"), Color.Empty);
    }

    public class Spacing
    {
        public Unit Left { get; set; } = new Unit("0mm");
        public Unit Top { get; set; } = new Unit("0mm");
        public Unit Right { get; set; } = new Unit("0mm");
        public Unit Bottom { get; set; } = new Unit("0mm");

        public Unit All
        {
            set { Left = Top = Right = Bottom = value; }
        }
    }

    public class GridLines
    {
        public LineDef Left { get; set; }
        public LineDef Top { get; set; }
        public LineDef Right { get; set; }
        public LineDef Bottom { get; set; }
        public LineDef Horz { get; set; }
        public LineDef Vert { get; set; }

        public LineDef All
        {
            set { Left = Top = Right = Bottom = Horz = Vert = value; }
        }
    }

    public class ImageAlign
    {
        public ImageAlignHorzEnum AlignHorz { get; set; }
        public bool StretchHorz { get; set; }
        public bool StretchVert { get; set; }
        public bool KeepAspectRatio { get; set; } = true;
    }

    /// <summary>Look of a render object; unset values are taken from the parent.</summary>
    public class Style
    {
        public Spacing Spacing { get; } = new Spacing();
        public Spacing Padding { get; } = new Spacing();
        public GridLines GridLines { get; } = new GridLines();
        public ImageAlign ImageAlign { get; } = new ImageAlign();
        public Font Font { get; set; }
        internal bool? FontBoldValue;
        public bool FontBold { get { return FontBoldValue ?? false; } set { FontBoldValue = value; } }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        internal AlignHorzEnum? TextAlignHorzValue;
        public AlignHorzEnum TextAlignHorz { get { return TextAlignHorzValue ?? AlignHorzEnum.Left; } set { TextAlignHorzValue = value; } }
        public Color BackColor { get; set; } = Color.Empty;
        public Color TextColor { get; set; } = Color.Empty;
        public LineDef ShapeLine { get; set; }
        public LineDef Borders { set { GridLines.Left = GridLines.Top = GridLines.Right = GridLines.Bottom = value; } }
    }
}
