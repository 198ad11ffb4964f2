/*
 * Holds a font choice as name, size and style, plus a cached Font built from them and a separate
 * default name, size and style. Changing any of the three parts disposes the cached font, and the
 * Font getter rebuilds it on the next read. The Font setter copies the parts in and builds a new
 * cache at once. Values are written to a settings provider as three entries under the setting's
 * full name, with style stored as an int, and reading falls back to the defaults on any failure.
 */
using System;
using System.Drawing;

using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    class FOGFontSetting : FOGSettingObject, IFOGFontSetting
    {
        public FOGFontSetting(string settingName)
            : base(settingName)
        {
        }

        public string DefaultName { get; set; }
        public float DefaultSize { get; set; }
        public FontStyle DefaultStyle { get; set; }
        /// <summary>
        /// Builds a new Font on every read, which the caller then owns; assigning null restores the
        /// built-in defaults of Tahoma, size 10, regular.
        /// </summary>
        public Font DefaultFont
        {
            get { return new Font(DefaultName, DefaultSize, DefaultStyle); }
            set
            {
                if (value != null)
                {
                    DefaultName = value.Name;
                    DefaultSize = value.Size;
                    DefaultStyle = value.Style;
                }
                else
                {
                    InitailizeOwnDefaults();
                }
            }
        }
        private const string DEFAULT_FONT_NAME = "Tahoma";
        private const int DEFAULT_FONT_SIZE = 10;
        private const FontStyle DEFAULT_FONT_STYLE = FontStyle.Regular;

        protected override void InitailizeOwnDefaults()
        {
            DefaultName = DEFAULT_FONT_NAME;
            DefaultSize = DEFAULT_FONT_SIZE;
            DefaultStyle = DEFAULT_FONT_STYLE;
        }

        /// <summary>
        /// Each part setter disposes and drops the cached font so the next Font read reflects the
        /// new value; for example, changing Size from 10 to 12 makes the following Font read build
        /// a size-12 font.
        /// </summary>
        private string m_name; 
        public string Name
        {
            get { return m_name; }
            set 
            {
                m_name = value;
                if (m_font != null)
                {
                    m_font.Dispose();
                }
                m_font = null;
                
            }
        }

        private float m_size; 
        public float Size
        {
            get { return m_size; }
            set
            {
                m_size = value;
                if (m_font != null)
                {
                    m_font.Dispose();
                }
                m_font = null;
            }
        }

        private FontStyle m_style; 
        public FontStyle Style
        {
            get { return m_style; }
            set
            {
                m_style = value;
                if (m_font != null)
                {
                    m_font.Dispose();
                }
                m_font = null;
            }
        }

        private Font m_font; 
        public Font Font
        {
            get
            {
                // If no font can be created from the current parts, the getter returns null
                // instead of throwing.
                try
                {
                    if (m_font == null)
                    {
                        m_font = new Font(Name, Size, Style);
                    }
                }
                catch (Exception)
                {
                    m_font = null;
                }

                return m_font;
            }
            set
            {
                try
                {
                    // Writes the backing fields directly, skipping the part setters'
                    // dispose-and-clear, and builds the cache from them; a null value or a failure
                    // resets everything to the defaults.
                    if (value != null)
                    {
                        m_name = value.Name;
                        m_size = value.Size;
                        m_style = value.Style;

                        m_font = new Font(m_name, m_size, m_style);
                    }
                    else
                    {
                        SetOwnValuesToDefaults();
                    }
                }
                catch (Exception)
                {
                    SetOwnValuesToDefaults();
                }
            }
        }

        /// <summary>
        /// Resets the current parts to the defaults and caches a new font built from them.
        /// </summary>
        protected override void SetOwnValuesToDefaults()
        {
            m_name = DefaultName;
            m_size = DefaultSize;
            m_style = DefaultStyle;

            m_font = DefaultFont;
        }
        
        /// <summary>
        /// Copies the defaults first and then the current parts through their setters, so the
        /// cached font is dropped and rebuilt on the next Font read; the value must implement
        /// IFOGFontSetting or the casts throw.
        /// </summary>
        public override void AssignTo(IBaseSetting value)
        {
            base.AssignTo(value);
            
            DefaultName = ((IFOGFontSetting)value).DefaultName;
            DefaultSize = ((IFOGFontSetting)value).DefaultSize;
            DefaultStyle = ((IFOGFontSetting)value).DefaultStyle;
            Name = ((IFOGFontSetting)value).Name;
            Size = ((IFOGFontSetting)value).Size;
            Style = ((IFOGFontSetting)value).Style;
        }
        
        protected override IBaseSetting GetTemplate()
        {
            return new FOGFontSetting(SettingName);
        }

        private const string NAME_SETTING_NAME = "Name";
        private const string SIZE_SETTING_NAME = "Size";
        private const string STYLE_SETTING_NAME = "Style";

        public override void WriteSettingsToProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            settingsProvider.SetValue(FullName, NAME_SETTING_NAME, m_name);
            settingsProvider.SetValue(FullName, SIZE_SETTING_NAME, m_size);
            settingsProvider.SetValue(FullName, STYLE_SETTING_NAME, (int)m_style);
        }

        public override void ReadSettingsFromProvider(ILongitudinalProfileSettingProvider settingsProvider)
        {
            try
            {
                // Each missing entry falls back to its default, and if the stored values cannot
                // form a font, the whole setting reverts to defaults.
                string name = settingsProvider.GetValue(FullName, NAME_SETTING_NAME, DefaultName);
                float size = settingsProvider.GetValue(FullName, SIZE_SETTING_NAME, DefaultSize);
                FontStyle style = (FontStyle)settingsProvider.GetValue(FullName, STYLE_SETTING_NAME, (int)DefaultStyle);
                Font = new Font(name, size, style);
            }
            catch (Exception)
            {
                SetOwnValuesToDefaults();
            }
        }

        /// <summary>
        /// Releases only the cached font; the parts are kept, so a later Font read builds a fresh
        /// one.
        /// </summary>
        public override void Dispose()
        {
            if (m_font != null)
            {
                m_font.Dispose();
            }
            m_font = null;
        }
    }
}
