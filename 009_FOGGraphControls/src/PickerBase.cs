/*
 * Base combo box that lists the standard values of a type, as reported by its TypeConverter. It
 * keeps the current value in its own field, separate from the combo's selection. Setting Value
 * fills the list lazily, adds an unknown value and selects it under a guard flag.
 * OnSelectedIndexChanged can then tell code-driven changes from user picks, and ValueChanged fires
 * only on a real change. OnDrawItem owner-draws every row as an optional editor sample followed by
 * the converter's text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FOG.GraphControls
{
    /// <summary>
    /// Drop-down list of the values of a type (its standard values), each drawn with a sample
    /// painted by the Editor and its text. A value outside the list is added to it when set.
    /// </summary>
    public class PickerBase : ComboBox
    {
        private readonly Type m_valueType;
        private readonly TypeConverter m_converter;
        /// <summary>
        /// Authoritative current value; the selection can briefly differ from it, as when a
        /// ReadOnly pick is reverted.
        /// </summary>
        private object m_value;
        /// <summary>
        /// The list is filled once; the first Value assignment triggers it, so items stay empty
        /// until then.
        /// </summary>
        private bool m_isFilled;
        /// <summary>
        /// True while code changes SelectedItem, so the resulting index-change event is not taken
        /// as a user pick.
        /// </summary>
        private bool m_isUpdating;

        protected PickerBase(Type valueType)
        {
            m_valueType = valueType;
            m_converter = TypeDescriptor.GetConverter(valueType);
            // Owner drawing is what lets OnDrawItem paint the samples.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            PaintValueFrame = true;
            PaintValueWidth = 20;
        }

        public event EventHandler ValueChanged;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITypeDescriptorContext Context { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UITypeEditor Editor { get; set; }

        /// <summary>
        /// False: the value can only be picked from the list.
        /// </summary>
        public bool TextEditable
        {
            get { return DropDownStyle != ComboBoxStyle.DropDownList; }
            set { DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        /// <summary>
        /// True: picking another value is undone.
        /// </summary>
        public bool ReadOnly { get; set; }

        public bool PaintValueFrame { get; set; }

        public int PaintValueWidth { get; set; }

        public object Value
        {
            get { return m_value; }
            set
            {
                // Filling first keeps the standard values at the top and any custom value after
                // them.
                FillItems();
                m_isUpdating = true;
                try
                {
                    if (value != null && !Items.Contains(value))
                        Items.Add(value);
                    // A null value clears the selection.
                    SelectedItem = value;
                }
                finally
                {
                    m_isUpdating = false;
                }
                // Compared after selecting, so re-assigning an equal value still selects it but
                // raises no event.
                if (Equals(m_value, value))
                    return;
                m_value = value;
                OnValueChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        /// <summary>
        /// The values offered in the list: the standard values of the type, if it has them.
        /// </summary>
        protected virtual ICollection GetStandardValues()
        {
            // A type without standard values gives an empty list; the picker then holds only
            // values set in code.
            if (m_converter != null && m_converter.GetStandardValuesSupported(Context))
                return m_converter.GetStandardValues(Context);
            return new object[0];
        }

        protected virtual string GetValueText(object value)
        {
            if (value == null)
                return string.Empty;
            // Uses the converter's text, such as a colour or enum name, so rows match how the type
            // is shown elsewhere.
            return m_converter != null ? m_converter.ConvertToString(Context, value) : value.ToString();
        }

        private void FillItems()
        {
            if (m_isFilled)
                return;
            m_isFilled = true;
            foreach (object standardValue in GetStandardValues())
            {
                // Only values of the picker's type are listed, and duplicates are skipped.
                if (standardValue != null && m_valueType.IsInstanceOfType(standardValue) && !Items.Contains(standardValue))
                    Items.Add(standardValue);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (m_isUpdating)
                return;
            // A user pick is undone by reselecting the stored value, again under the guard so it
            // is not seen as a pick.
            if (ReadOnly)
            {
                m_isUpdating = true;
                SelectedItem = m_value;
                m_isUpdating = false;
                return;
            }
            // A null selection or the same value leaves m_value alone and raises nothing.
            if (SelectedItem != null && !Equals(SelectedItem, m_value))
            {
                m_value = SelectedItem;
                OnValueChanged(EventArgs.Empty);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // A row index outside the list, such as -1 for the closed box with nothing selected,
            // draws the current value instead.
            object item = e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] : m_value;
            if (item != null)
            {
                Rectangle bounds = e.Bounds;
                int textLeft = bounds.Left + 2;
                if (Editor != null && Editor.GetPaintValueSupported(Context))
                {
                    // The sample is inset 2 pixels. With bounds at Left 0, Height 16 and
                    // PaintValueWidth 20 it covers x 2 to 22 and is 11 pixels tall, and the text
                    // then starts at 26.
                    var sample = new Rectangle(bounds.Left + 2, bounds.Top + 2, PaintValueWidth, bounds.Height - 5);
                    Editor.PaintValue(new PaintValueEventArgs(Context, item, e.Graphics, sample));
                    if (PaintValueFrame)
                        e.Graphics.DrawRectangle(SystemPens.WindowText, sample);
                    textLeft = sample.Right + 4;
                }
                using (Brush brush = new SolidBrush(e.ForeColor))
                {
                    // The width is clamped at zero for very narrow rows, and long text is cut with
                    // an ellipsis.
                    e.Graphics.DrawString(GetValueText(item), e.Font, brush,
                        new RectangleF(textLeft, bounds.Top, Math.Max(0, bounds.Right - textLeft), bounds.Height),
                        new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter });
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
