/*
 * TextBox that holds a single value in seconds and shows it either as a duration or as a time of
 * day. IsDuration, EpanetTime and DayPart choose the display and parse rules, and each setter that
 * changes them, like the Value setter, rewrites Text from the stored seconds through SetValidText.
 * Typed text is checked with IsValid and parsed into seconds only when focus leaves. Pastes are
 * checked before they reach the box. Set the mode properties before assigning a string Value,
 * since the string is read under the current mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FOG.Project.FOG4Epanet.Simulation
{
    /// <summary>
    /// Контрол ввода времени. Работает с тремя форматами времени - Максимальной длинны продолжительности, Короткий
    /// формат времени АМ\РМ и Длинный формат времени 24ч
    /// </summary>
    internal class FOGEpanetTimeControl : TextBox
    {
        /// <summary>
        /// Days to Seconds show a plain number of that unit, while FullTimeFormat shows
        /// hours:minutes:seconds with hours allowed past 23; NotUse selects a 24-hour clock, AM and
        /// PM a 12-hour one.
        /// </summary>
        public enum EpanetTimeFormat : int { Days, Hours, Minutes, Seconds, FullTimeFormat }
        public enum EpanetDayParts : int { AM, PM, NotUse }
        /// <summary>
        /// Stored value: a length of time in duration mode, seconds after midnight otherwise;
        /// SetValidText builds Text from it, and OnLostFocus and the Value setter parse text back
        /// into it.
        /// </summary>
        private double m_second;
        /// <summary>
        /// Defaults match the DefaultValue attributes: Seconds format and the 24-hour clock.
        /// </summary>
        private EpanetTimeFormat m_epanetTime = EpanetTimeFormat.Seconds;
        private EpanetDayParts m_dayparts = EpanetDayParts.NotUse;
        /// <summary>
        /// Background captured at construction so the red error colour can be undone once the text
        /// is valid again.
        /// </summary>
        private Color m_basicColor;
        private bool m_isDuration;
        private IContainer components;
        
        /// <summary>
        /// Первоначалный контструктор контрола
        /// </summary>
        public FOGEpanetTimeControl() :
            this(null)
        {
            WordWrap = false;
        }

        /// <summary>
        /// Главный контструктор контрола
        /// </summary>
        /// <param name="container">контейнер</param>
        public FOGEpanetTimeControl(IContainer container)
        {
            if (container != null)
            {
                // Joining the container lets it dispose this control along with its other
                // components.
                container.Add(this);
            }

            InitializeComponent();
            // An empty context menu replaces the default one, so there is no Paste menu item that
            // would get past the check in ProcessCmdKey.
            ContextMenuStrip = new ContextMenuStrip();
            m_basicColor = BackColor;
        }

        #region Свойства
        /// <summary>
        /// Получить или установить значение, указывающее, является ли поле многострочным. Это свойство по умолчанию отключено
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        [Browsable(false)]
        public override bool Multiline
        {
            // Forwards to the base TextBox; the attributes only hide it from the property grid and
            // keep the designer from saving it, as with the other forwarding properties that
            // follow.
            get { return base.Multiline; }
            set { base.Multiline = value; }
        }

        /// <summary>
        /// Получить или установить значкние которое включает или отключает автоматический перевод строки
        /// для многострочного TextBox. Это свойство по умолчанию отключено
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool WordWrap
        {
            get { return base.WordWrap; }
            set { base.WordWrap = value; }
        }

        /// <summary>
        /// Получить или установить значкние символа(звездочка), который отображается в поле вместо
        /// введённого символа. Это свойство по умолчанию отключено
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public char PasswordChar
        {
            get { return base.PasswordChar; }
            set { base.PasswordChar = value; }
        }

        /// <summary>
        /// Получить или установить какие полосы прокрутки должно иметь многострочное поле ввода
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ScrollBars ScrollBars
        {
            get { return base.ScrollBars; }
            set { base.ScrollBars = value; }
        }

        /// <summary>
        /// Получить или установить значкние Получает значение, определяющее, следует ли использовать
        /// символ пароля, заданный системой, вместо знака, заданного свойством PasswordChar
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool UseSystemPasswordChar
        {
            get { return base.UseSystemPasswordChar; }
            set { base.UseSystemPasswordChar = value; }
        }

        /// <summary>
        /// Получить или установить значкние, указывающее, будет ли TextBox преобразовывать буквы,
        /// вводимые пользователем, в заглавные или строчные
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public new CharacterCasing CharacterCasing
        {
            get { return base.CharacterCasing; }
            set { base.CharacterCasing = value; }
        }

        /// <summary>
        /// Получить или установить источник данных для поля с автоподстановкой текста
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public new AutoCompleteSource AutoCompleteSource
        {
            get { return base.AutoCompleteSource; }
            set { base.AutoCompleteSource = value; }
        }

        /// <summary>
        /// Получить или установить режим отображения, используемый для автозавершения
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public new AutoCompleteMode AutoCompleteMode
        {
            get { return base.AutoCompleteMode; }
            set { base.AutoCompleteMode = value; }
        }

        /// <summary>
        /// Получить или установить значкние AutoCompleteCustomSource
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public new AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get { return base.AutoCompleteCustomSource; }
            set { base.AutoCompleteCustomSource = value; }
        }

        /// <summary>
        /// Получить или установить значения продолжительность в секундах
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get { return TimeSpan.FromSeconds(m_second); }
            set
            {
                if (value is TimeSpan)
                {
                    // TotalSeconds is rounded to a whole second by Convert.ToInt32, so 90.6
                    // seconds is stored as 91.
                    m_second = Convert.ToInt32(((TimeSpan)value).TotalSeconds);
                }
                else if (value is string)
                {
                    string text = (string)value;
                    // The string is checked and parsed under the current mode; text that fails,
                    // and any value that is neither a TimeSpan nor a string, including null,
                    // resets the value to 0.
                    if (IsValid(text))
                    {
                        m_second = ParseText(text);
                    }
                    else
                    {
                        m_second = 0;
                    }
                }
                else
                {
                    m_second = 0;
                }
                // The text is rebuilt in the current format; for example, 5400 seconds shows as
                // 1.5 in duration Hours mode or as 01:30:00 on the 24-hour clock.
                SetValidText();
            }
        }

        /// <summary>
        /// Получить или установить значение означающий что контрол применяется 
        /// для поля с продолжительнойстю. По умолчанию он отключёна
        /// </summary>
        [DefaultValue(false)]
        public bool IsDuration
        {
            get { return m_isDuration; }
            set
            {
                // Only a real change rewrites Text; the stored seconds are kept and simply shown
                // in the new mode.
                if (m_isDuration != value)
                {
                    m_isDuration = value;
                    SetValidText();
                }
            }
        }

        /// <summary>
        /// Получить или установить формат вывода дня. Он может быть - АМ, РМ или не использоваться
        /// </summary>
        [DefaultValue(EpanetDayParts.NotUse)]
        public EpanetDayParts DayPart
        {
            get { return m_dayparts; }
            set
            {
                if (m_dayparts != value)
                {
                    // CorrectTime needs the old day part, so it runs before the field is replaced,
                    // and the text is rebuilt afterwards.
                    CorrectTime(m_dayparts, value);
                    m_dayparts = value;
                    SetValidText();
                }
            }
        }

        /// <summary>
        /// Получить или установить формат вывода контрола. Он может быть следуйщим - Дней, Часов, Минут,
        /// Секунд и Полен формат
        /// </summary>
        [DefaultValue(EpanetTimeFormat.Seconds)]
        public EpanetTimeFormat EpanetTime
        {
            get { return m_epanetTime; }
            set
            {
                if (m_epanetTime != value)
                {
                    m_epanetTime = value;
                    SetValidText();
                }
            }
        }

        /// <summary>
        /// Получить продолжительность в секундах
        /// </summary>
        public int SecondValue
        {
            // Rounds to the nearest whole second, so 0.001 hours, which is 3.6 seconds, gives 4.
            get { return Convert.ToInt32(m_second); }
        }

        /// <summary>
        /// Получает значение, указывающее отсутствует ли значение
        /// </summary>
        public bool IsNull
        {
            get { return (Value == null); }
        }
        #endregion


        #region Методы
        protected override void OnLostFocus(EventArgs e)
        {
            // Empty text is valid and parses to 0. In clock mode with the PM day part, a time
            // under 12 hours gets 12 hours added, so 03:00:00 is stored as 54000 seconds.
            if (IsValid(Text))
            {
                m_second = ParseText(Text);
                if (!IsDuration && DayPart == EpanetDayParts.PM && m_second < TimeSpan.FromHours(12).TotalSeconds)
                    m_second += TimeSpan.FromHours(12).TotalSeconds;
                BackColor = m_basicColor;
                base.OnLostFocus(e);
            }
            else
            {
                // Invalid text turns the box red and takes focus back; base.OnLostFocus is
                // skipped, so LostFocus handlers are not raised until the text is valid.
                BackColor = Color.FromArgb(255,100,100);
                Focus();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+V, and a flag set whose values 8, 32, 4 and 1 add up to 45, the value of
            // Keys.Insert, so it matches Shift+Insert.
            if (keyData == (Keys.Control | Keys.V) ||
                keyData == (Keys.Shift | Keys.Back | Keys.Space | Keys.MButton | Keys.LButton))
            {
                IDataObject dataObject = Clipboard.GetDataObject();
                // Builds the text as it would read after the paste replaces the selection; a
                // missing data object or clipboard content with no text form adds nothing.
                string text = Text.Substring(0, SelectionStart) + (dataObject == null ? null : (string)dataObject.GetData(DataFormats.Text)) +
                    Text.Substring(SelectionStart + SelectionLength);
                if (!IsValid(text))
                {
                    // Returning true marks the key as handled, so an invalid paste never reaches
                    // the base TextBox.
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool IsValid(string text)
        {
            // Empty text counts as valid; ParseText turns it into 0.
            if (string.IsNullOrEmpty(text))
                return true;
            try
            {
                if (IsDuration)
                {
                    switch (EpanetTime)
                    {
                        case EpanetTimeFormat.Days:
                        case EpanetTimeFormat.Hours:
                        case EpanetTimeFormat.Minutes:
                        case EpanetTimeFormat.Seconds:
                            double val;
                            // Surrounding spaces, the current culture's decimal point and an
                            // exponent are allowed, but no sign, so a negative duration fails
                            // while "1.5e2" passes.
                            return double.TryParse(text, NumberStyles.AllowLeadingWhite | NumberStyles.AllowDecimalPoint |
                                NumberStyles.AllowTrailingWhite | NumberStyles.AllowExponent, null, out val);
                        case EpanetTimeFormat.FullTimeFormat:
                            TimeSpan time;
                            return FullTimeFormatCheck(text, out time);
                    }
                }
                else
                {
                    DateTime date;
                    // Any text DateTime.TryParse accepts in the current culture passes; ParseText
                    // later keeps only its time of day.
                    return DateTime.TryParse(text, out date);
                }
            }
            catch (Exception)
            {
            }
            // Reached after a caught exception.
            return false;
        }

        private static bool FullTimeFormatCheck(string text, out TimeSpan timeSpan)
        {
            timeSpan = TimeSpan.Zero;
            if (string.IsNullOrEmpty(text))
                return false;

            // Empty pieces are dropped; if the first piece is not an integer, hour stays 0 and
            // TimeSpan.TryParse on the rejoined text alone decides.
            string[] timeParts = text.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (timeParts.Length > 0)
            {
                int hour = 0;
                int.TryParse(timeParts[0], out hour);
                if (hour < 0)
                    return false;
                // Hours above 23 are rewritten as days.hours, a form TimeSpan accepts: 30:15:00
                // becomes 1.6:15:00, which is 108900 seconds.
                if (hour > 23)
                    timeParts[0] = (hour / 24).ToString() + "." + (hour % 24).ToString();
                return TimeSpan.TryParse(string.Join(":", timeParts), out timeSpan);
            }
            return false;
        }

        private static string GetDurationTimeSpanWithoutDays(TimeSpan tSpan)
        {
            // Days are folded into the hour count, the reverse of FullTimeFormatCheck: 93784
            // seconds, 1 day 2:03:04, becomes 26:03:04, and PadLeft keeps at least two hour
            // digits.
            return (tSpan.Hours + tSpan.Days * 24).ToString().PadLeft(2, '0') + ":" +
                tSpan.Minutes.ToString("00") + ":" + tSpan.Seconds.ToString("00");
        }

        private void CorrectTime(EpanetDayParts current, EpanetDayParts newValue)
        {
            // Only clock values are shifted; a duration keeps its seconds whatever the day part.
            if (!IsDuration)
            {
                TimeSpan time = TimeSpan.FromSeconds(m_second);
                // True when exactly one side is NotUse, that is, when switching between the
                // 24-hour clock and a day part.
                if ((current == EpanetDayParts.NotUse) ^ (newValue == EpanetDayParts.NotUse))
                {
                    if ((current == EpanetDayParts.NotUse))
                    {
                        // Leaving the 24-hour clock for AM drops 12 hours from times past 12
                        // o'clock, so 15:00 becomes 03:00; for PM, or an hour of 12 or less, the
                        // value stays.
                        if (time.Hours > 12)
                        {
                            if (newValue == EpanetDayParts.AM)
                            {
                                time = time.Subtract(TimeSpan.FromHours(12));
                                m_second = time.TotalSeconds;
                            }
                        }
                    }
                    else
                    {
                        if (time.Hours > 12)
                        {
                            if (newValue == EpanetDayParts.AM)
                            {
                                time = time.Subtract(TimeSpan.FromHours(12));
                                m_second = time.TotalSeconds;
                            }
                        }
                    }
                }
                else
                {
                    // Between AM and PM the value moves by 12 hours: 03:00 AM is 10800 seconds and
                    // becomes 54000 for PM.
                    if (current == EpanetDayParts.AM && newValue == EpanetDayParts.PM)
                    {
                        time = time.Add(TimeSpan.FromHours(12));
                        m_second = time.TotalSeconds;
                    }
                    else if (current == EpanetDayParts.PM && newValue == EpanetDayParts.AM)
                    {
                        time = time.Subtract(TimeSpan.FromHours(12));
                        m_second = time.TotalSeconds;
                    }
                }
            }
        }

        private void SetValidText()
        {
            if (IsDuration)
            {
                switch (EpanetTime)
                {
                    case EpanetTimeFormat.Days:
                        Text = TimeSpan.FromSeconds(m_second).TotalDays.ToString();
                        break;
                    case EpanetTimeFormat.Hours:
                        Text = TimeSpan.FromSeconds(m_second).TotalHours.ToString();
                        break;
                    case EpanetTimeFormat.Minutes:
                        Text = TimeSpan.FromSeconds(m_second).TotalMinutes.ToString();
                        break;
                    case EpanetTimeFormat.Seconds:
                        Text = m_second.ToString();
                        break;
                    case EpanetTimeFormat.FullTimeFormat:
                        Text = GetDurationTimeSpanWithoutDays(TimeSpan.FromSeconds(m_second));
                        break;
                }
            }
            else
            {
                // The seconds are added to today's midnight and only the clock is shown, so 90000
                // seconds shows as 01:00:00. The hh pattern gives a 12-hour clock with no AM/PM
                // marker, so 54000 seconds shows as 03:00:00 under either day part.
                DateTime time = DateTime.Today.AddSeconds(m_second);
                switch (DayPart)
                {
                    case EpanetDayParts.AM:
                    case EpanetDayParts.PM:
                        Text = time.ToString("hh:mm:ss");
                        break;
                    case EpanetDayParts.NotUse:
                        Text = time.ToString("HH:mm:ss");
                        break;
                }
            }
        }

        private double ParseText(string text)
        {
            // Starts at zero, so null, blank text or a failed full-format parse gives 0 seconds.
            TimeSpan time = TimeSpan.Zero;
            if (text != null)
            {
                text = text.Trim();
                if (text.Length > 0)
                {
                    if (IsDuration)
                    {
                        switch (EpanetTime)
                        {
                            case EpanetTimeFormat.Days:
                                time = TimeSpan.FromDays(Convert.ToDouble(text));
                                break;
                            case EpanetTimeFormat.Minutes:
                                time = TimeSpan.FromMinutes(Convert.ToDouble(text));
                                break;
                            case EpanetTimeFormat.Seconds:
                                time = TimeSpan.FromSeconds(Convert.ToDouble(text));
                                break;
                            case EpanetTimeFormat.Hours:
                                time = TimeSpan.FromHours(Convert.ToDouble(text));
                                break;
                            case EpanetTimeFormat.FullTimeFormat:
                                FullTimeFormatCheck(text, out time);
                                break;
                        }
                    }
                    else
                    {
                        // Only the time of day is kept, so 14:30 gives 52200 seconds and any date
                        // part is dropped.
                        DateTime dt = DateTime.Parse(text);
                        time = dt.TimeOfDay;
                    }
                }
            }
            return time.TotalSeconds;
        }
        #endregion
        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Инициализация компонентов контрола ввода времени
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FOGEpanetTimeControl
            // 
            this.ResumeLayout(false);

        }
        #endregion
    }
}
