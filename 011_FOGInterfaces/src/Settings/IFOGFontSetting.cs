/*
 * Font name, size and style, each with a default, plus whole Font objects for the current and
 * default fonts; not an IBaseSetting.
 */
using System;
using System.Drawing;

namespace FOG.Interfaces.Settings
{
    public interface IFOGFontSetting
    {
        String DefaultName { get; set; }

        String Name { get; set; }

        float DefaultSize { get; set; }

        float Size { get; set; }

        FontStyle DefaultStyle { get; set; }

        FontStyle Style { get; set; }

        Font DefaultFont { get; set; }

        Font Font { get; set; }
    }
}
