/*
 * Text box that holds a number of one chosen type. The DataType property picks a format object,
 * and that object does all parsing, validation, range checking and formatting, while the control
 * itself keeps only text. Input is screened before it lands: key presses and paste shortcuts build
 * the text that would result and ask the format whether it could still become valid. Assigning
 * Text or leaving the control applies the strict check and rewrites the text in the format's own
 * rendering. Value and the typed getters parse the current text again on each call.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Design;
using FOG.Common.Controls;

namespace FOG.Common
{
    /// <summary>
    /// Represents Windows text box with mask for numeric data.
    /// </summary>
    [DefaultProperty("DataType")]
    public class FogNumericControl : TextBox
    {
        #region Private fields

        private IContainer components;

        #endregion

        #region Enums

        public enum NumericType
        {
            [Description("Int16")]
            Short,
            [Description("Int32")]
            Integer,
            [Description("Int64")]
            Long,
            [Description("Single")]
            Single,
            [Description("Double")]
            Double,
            /// <summary>
            /// These members reuse the values of the five main types, so DataType = ecfDouble
            /// selects the Double format exactly as DataType = Double does.
            /// </summary>
            Float = Single,
            // other spellings the callers use
            Integer16 = Short,
            Integer32 = Integer,
            SingleFloat = Single,
            DoubleFloat = Double,
            type_integer = Integer,
            ecfDouble = Double,
            Int = Integer
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create instance of FogNumericControl
        /// </summary>
        public FogNumericControl()
            : this(null)
        {

        }

        public FogNumericControl(IContainer container)
        {
            // Double is the starting format, matching the DefaultValue declared on DataType.
            DataFormat = new FogNumericControlDoubleFormat();

            if (container != null)
            {
                // Adding the control to the container lets the container dispose it along with its
                // other components.
                container.Add(this);
            }

            InitializeComponent();

            // Empty menus replace the built-in text box menu, so right-click offers no Paste that
            // would skip the checks in ProcessCmdKey.
            ContextMenu = new System.Windows.Forms.ContextMenu();
            ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
        }

        #endregion

        /// <summary>
        /// Internal control format
        /// </summary>
        private FogNumericControlFormat DataFormat
        {
            get;
            set;
        }

        #region Public controls

        /// <summary>
        /// Gets or sets the number of significant digits (precision).
        /// </summary>
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All), 
        Description("Indicates the number of significant digits (precision) in the value. It is intended for floating-point value.")]
        public int Precision
        {
            get
            {
                // Only formats implementing the precision interface carry a precision; for the
                // others the getter reports -1.
                if(DataFormat is IFogPrecisionAwareNumericControlFormat)
                    return ((IFogPrecisionAwareNumericControlFormat) DataFormat).Precision;

                return -1;
            }
            set
            {
                // The range is checked before the format type, so an out-of-range value throws
                // even for integer formats, while an in-range value is ignored there.
                if(value < -1 || value > 15)
                    throw new ArgumentOutOfRangeException("value", value, "Precision must be in range (-1 to 15)");

                if (DataFormat is IFogPrecisionAwareNumericControlFormat)
                    ((IFogPrecisionAwareNumericControlFormat) DataFormat).Precision = value;
                
                // Reassigning the current text sends it through the Text setter again, so it is
                // revalidated and reformatted under the new precision.
                Text = base.Text;
            }
        }

        /// <summary>
        /// Gets or sets  whether the text in the text editing control can be changed or not.
        /// </summary>
        [Category("Behavior"),
        Description("Indicates whether number in the control is editable."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Editable
        {
            get { return !ReadOnly; }
            set { ReadOnly = !value; }
        }


        /// <summary>
        /// Gets or sets the data type of the control’s data.
        /// </summary>
        [DefaultValue(FogNumericControl.NumericType.Double)]
        [Category("Appearance")]
        [Description("Represents current type of control's numeric value.")]
        [RefreshProperties(RefreshProperties.All)]
        public NumericType DataType
        {
            get { return DataFormat.DataType; }
            set
            {
                // Each change creates a fresh format object, so Min, Max and Precision set earlier
                // are lost; set DataType first. An undefined numeric value keeps the current
                // format.
                if (value == NumericType.Short)
                {
                    DataFormat = new FogNumericControlShortFormat();
                }
                else if (value == NumericType.Integer)
                {
                    DataFormat = new FogNumericControlIntegerFormat();
                }
                else if (value == NumericType.Long)
                {
                    DataFormat = new FogNumericControlLongFormat();
                }
                else if (value == NumericType.Single)
                {
                    DataFormat = new FogNumericControlSingleFormat();
                }
                else if(value == NumericType.Double)
                {
                    DataFormat = new FogNumericControlDoubleFormat();
                }

                // The existing text is revalidated against the new type and cleared if the new
                // format rejects it.
                Text = base.Text;
            }
        }


        /// <summary>
        /// Gets or sets the value of the control.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("Appearance"), Description("Current value.")]
        public object Value
        {
            get
            {
                try
                {
                    string text = Text;
                    // Empty text means no value, so IsNull is true and the numeric getters fall
                    // back to zero.
                    if (String.IsNullOrEmpty(text))
                        return null;

                    return DataFormat.TryParse(text);
                }
                catch (Exception exc)
                {
                    // A parse failure is shown to the user and the getter then returns null, the
                    // same result as for empty text.
                    CommonUtils.ShowErrorMessage(this, exc.ToString());
                }

                return null;
            }
            set
            {
                // Strings go straight to the Text setter, which validates them; any other object
                // is first rendered by the format and then validated by the same setter.
                Text = value is string
                    ? (string)value
                    : DataFormat.ToString((object)value);
            }
        }

        /// <summary>
        /// Gets whether Value in the control is null.
        /// </summary>
        [Description("Indicates whether value is null."), Category("Appearance")]
        public bool IsNull
        {
            // Each read parses the text again through Value.
            get { return Value == null; }
        }


        /// <summary>
        /// Get Value as short.
        /// </summary>
        [Category("Appearance"), Description("Represents a value as Int16.")]
        public short ShortValue
        {
            get
            {
                if (!IsNull)
                {
                    // The value is compared as a double first, because Convert.ToInt16 would throw
                    // on overflow. For example, 40000 returns 32767 and -40000 returns -32768;
                    // in-range fractions round to the nearest even number, so 2.5 gives 2.
                    double value = Convert.ToDouble(Value);

                    if (value > Int16.MaxValue)
                        return Int16.MaxValue;

                    if (value < Int16.MinValue)
                        return Int16.MinValue;
                }

                // With a null Value, Convert.ToInt16 returns 0, so an empty control reads as 0.
                return Convert.ToInt16(Value);
            }
        }

        /// <summary>
        /// Get Value as int.
        /// </summary>
        [Category("Appearance"), Description("Represents a value as Int32.")]
        public int IntValue
        {
            get
            {
                if (!IsNull)
                {
                    double value = Convert.ToDouble(Value);

                    // Same clamping as ShortValue, against the Int32 limits.
                    if (value > Int32.MaxValue)
                        return Int32.MaxValue;

                    if (value < Int32.MinValue)
                        return Int32.MinValue;
                }

                return Convert.ToInt32(Value);
            }
        }

        /// <summary>
        /// Get Value as long.
        /// </summary>
        [Category("Appearance"), Description("Represents a value as Int64.")]
        public long LongValue
        {
            get
            {
                if (!IsNull)
                {
                    // Same clamping as ShortValue, against the Int64 limits.
                    double value = Convert.ToDouble(Value);

                    if (value > Int64.MaxValue)
                        return Int64.MaxValue;

                    if (value < Int64.MinValue)
                        return Int64.MinValue;
                }

                return Convert.ToInt64(Value);
            }
        }

        /// <summary>
        /// Get Value as float.
        /// </summary>
        [Category("Appearance"), Description("Represents a value as Single.")]
        public float FloatValue
        {
            get
            {
                if (!IsNull)
                {
                    double value = Convert.ToDouble(Value);

                    // Without this clamp, a double above the Single range would become infinity on
                    // conversion; here it reads as Single.MaxValue.
                    if (value > Single.MaxValue)
                        return Single.MaxValue;

                    if (value < Single.MinValue)
                        return Single.MinValue;
                }

                return Convert.ToSingle(Value);
            }
        }

        /// <summary>
        /// Get Value as double.
        /// </summary>
        [Category("Appearance"), Description("Represents a value as Double.")]
        public double DoubleValue
        {
            get
            {
                // No clamping is applied for double; an empty control returns 0.
                return Convert.ToDouble(Value);
            }
        }

        /// <summary>
        /// Gets or sets lower bound (inclusive) of allowable range.
        /// </summary>
        [Category("Behavior"),
        Description("Represents a lower bound of allowable range.")
        ]
        public object Min
        {
            get { return DataFormat.Min; }
            // Min and Max are stored on the current format object, so a later DataType change
            // discards them.
            set { DataFormat.Min = value; }
        }

        /// <summary>
        /// Gets or sets upper bound(inclusive) of allowable range.
        /// </summary>
        [Category("Behavior"), Description("Represents a upper bound of allowable range.")]
        public object Max
        {
            get { return DataFormat.Max; }
            set { DataFormat.Max = value; }
        }

        /// <summary>
        /// Gets or sets the currently selected text in the control.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // While the user is editing, the looser IsPossiblyValid check is used so
                // incomplete input is not erased; otherwise the strict check applies.
                bool isValid = Focused 
                    ? DataFormat.IsPossiblyValid(value) 
                    : DataFormat.IsStrictlyValid(value);

                if (!isValid)
                {
                    // Rejected text is cleared rather than kept.
                    base.Text = String.Empty;
                    return;
                }

                object obj = DataFormat.TryParse(value);
                // Parsing and formatting again means the stored text is always the format's own
                // rendering of the value.
                base.Text = DataFormat.ToString(obj);
            }
        }

        #endregion

        #region Overrided methods

        /// <summary>
        /// Check and change format text after paste.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Both paste shortcuts are screened; if the text after pasting would not be
                // possibly valid, returning true swallows the key so nothing is pasted.
                if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
                {
                    IDataObject iData = Clipboard.GetDataObject();

                    if (iData == null)
                        throw new NullReferenceException("Can't get clipboard data");

                    // When the clipboard holds no text this is null, and the check then runs on
                    // the current text with the selection removed.
                    string text = (string)iData.GetData(DataFormats.Text);

                    if (!IsValidAfterPaste(text))
                        return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception exc)
            {
                // Any failure, including a missing clipboard object, is shown to the user, and the
                // key is still swallowed by the return below.
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }

            return true;
        }

        /// <summary>
        /// Format input text.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            try
            {
                if (base.Text.Length > 0)
                {
                    // Leaving the control applies the strict check: invalid text is cleared and
                    // valid text is rewritten in the format's rendering.
                    if (!DataFormat.IsStrictlyValid(base.Text))
                    {
                        base.Text = String.Empty;
                    }
                    else
                    {
                        Text = base.Text;
                    }
                }

                // The base call comes after this cleanup, so Leave handlers see the normalized
                // text.
                base.OnLeave(e);
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }
        }

        #endregion

        #region Key pressing

        /// <summary>
        /// Check pressed keys.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                char c = e.KeyChar;

                // Control characters such as Backspace pass through unchecked.
                if (!char.IsControl(c))
                {
                    // Spaces are always rejected.
                    if (' ' == c)
                    {
                        e.Handled = true;
                        return;
                    }

                    // The typed character is tested as a one-character paste at the caret; for
                    // example, text 12 with the caret at the end and key 5 tests 125.
                    if (!IsValidAfterPaste(c.ToString(CultureInfo.CurrentCulture)))
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                CommonUtils.ShowErrorMessage(this, exc.ToString());
            }

            // The base call runs even for rejected keys, so KeyPress handlers still fire and see
            // Handled set.
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Check input text.
        /// </summary>
        /// <param name="newTextToPaste"></param>
        /// <returns></returns>
        private bool IsValidAfterPaste(string newTextToPaste)
        {
            // The pasted text replaces the current selection: for text 1234 with SelectionStart 1
            // and SelectionLength 2, pasting 9 gives 194.
            string resultText = base.Text.Substring(0, SelectionStart) + newTextToPaste +
                                base.Text.Substring(SelectionStart + SelectionLength);

            return DataFormat.IsPossiblyValid(resultText);
        }
        #endregion

        /// <summary>
        /// Release components.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FogNumericControl
            // 
            this.ResumeLayout(false);
        }
    }
}
