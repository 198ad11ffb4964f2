// Plain stand-in for ComponentOne C1Input C1DateEdit: a date and time field on a DateTimePicker; the
// C1 format, mask and validation settings the designer assigns are kept and the edit format's custom
// format is shown.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1DateEdit : UserControl, ISupportInitialize
    {
        private readonly DateTimePicker picker = new DateTimePicker();

        public C1DateEdit()
        {
            picker.Dock = DockStyle.Fill;
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "dd.MM.yyyy HH:mm";
            picker.ValueChanged += (s, e) => OnValueChanged(EventArgs.Empty);
            Controls.Add(picker);
            Height = picker.PreferredHeight;
            EditFormat = new FormatInfo(picker);
        }

        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        /// <summary>The date as an object (a DateTime), as the C1 control hands it out.</summary>
        [Browsable(false)]
        public object Value
        {
            get { return picker.Value; }
            set
            {
                // A null value becomes DateTime.MinValue through Convert.ToDateTime and is then
                // raised to the picker's MinDate. DBNull cannot be converted and throws. So this
                // stub never holds an empty date, unlike the C1 control, whose Value also takes
                // DBNull for no date.
                DateTime d = value is DateTime ? (DateTime)value : Convert.ToDateTime(value);
                if (d < picker.MinDate) d = picker.MinDate;
                if (d > picker.MaxDate) d = picker.MaxDate;
                picker.Value = d;
            }
        }

        /// <summary>Input mask of the C1 control; the date picker takes its input by the edit format instead.</summary>
        public string EditMask { get; set; }

        public CalendarInfo Calendar { get; } = new CalendarInfo();
        /// <summary>
        /// DisplayFormat is tied to no picker, so its settings change nothing that is shown here.
        /// The C1 control applies it while the field is not being edited.
        /// </summary>
        public FormatInfo DisplayFormat { get; } = new FormatInfo(null);
        public FormatInfo EditFormat { get; }
        public ErrorInfo ErrorInfo { get; } = new ErrorInfo();
        public MaskInfo MaskInfo { get; } = new MaskInfo();
        public ParseInfo ParseInfo { get; } = new ParseInfo();
        public PostValidation PostValidation { get; } = new PostValidation();
        public PreValidation PreValidation { get; } = new PreValidation();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class CalendarInfo
    {
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public bool AutoScroll { get; set; }
        public Image BackgroundImage { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public string ClearText { get; set; }
        public int DayNameLength { get; set; }
        public Day FirstDayOfWeek { get; set; }
        public Font Font { get; set; }
        public ImeMode ImeMode { get; set; }
        public RightToLeft RightToLeft { get; set; }
        public bool RightToLeftLayout { get; set; }
        public bool ShowWeekNumbers { get; set; }
        public string TodayText { get; set; }
    }

    public class FormatInfo
    {
        private readonly DateTimePicker picker;
        private string customFormat;

        internal FormatInfo(DateTimePicker picker)
        {
            this.picker = picker;
        }

        public FormatTypeEnum FormatType { get; set; }
        public FormatInfoInheritFlags Inherit { get; set; }

        public string CustomFormat
        {
            get { return customFormat; }
            set
            {
                customFormat = value;
                if (picker != null && !string.IsNullOrEmpty(value))
                {
                    picker.CustomFormat = value;
                }
            }
        }
    }

    public class ErrorInfo
    {
        public bool BeepOnError { get; set; }
        public string ErrorMessage { get; set; }
        public string ErrorMessageCaption { get; set; }
        public bool ShowErrorMessage { get; set; }
    }

    public class MaskInfo
    {
        public bool AutoTabWhenFilled { get; set; }
        public bool CopyWithLiterals { get; set; }
        public MaskInfoInheritFlags Inherit { get; set; }
        public char PromptChar { get; set; }
        public ShowLiteralsEnum ShowLiterals { get; set; }
        public char StoredEmptyChar { get; set; }
    }

    public class ParseInfo
    {
        public DateTimeStyleFlags DateTimeStyle { get; set; }
        public ParseInfoInheritFlags Inherit { get; set; }
    }

    public class PostValidation
    {
        public PostValidationInheritFlags Inherit { get; set; }
        public PostValidationTypeEnum Validation { get; set; }
    }

    public class PreValidation
    {
        public PreValidationInheritFlags Inherit { get; set; }
        public string ItemSeparator { get; set; }
        public string PatternString { get; set; }
        public RegexOptionFlags RegexOptions { get; set; }
        public PreValidationTypeEnum Validation { get; set; }
    }
}
