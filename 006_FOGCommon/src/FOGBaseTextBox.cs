using System.Drawing;
using System.Windows.Forms;

namespace FOG.Common
{
    /// <summary>
    /// Базовый класс для текстовых окон FOG
    /// </summary>
    public sealed class FOGBaseTextBox : TextBox
    {
        public FOGBaseTextBox()
        {
        }

        /// <summary>
        /// Установить главные параметры
        /// </summary>
        /// <param name="name">Название объекта</param>
        /// <param name="x">Положение по оси x</param>
        /// <param name="y">Положение по оси y</param>
        /// <param name="width">Ширина</param>
        /// <param name="height">Высота</param>
        /// <param name="readOnly">Редактируемый объект или только для чтения</param>
        /// <param name="visible">Виден или нет объект</param>
        public void SetMainAttributes(string name, int x, int y, int width, int height, bool readOnly, bool visible)
        {
            Name = name;
            Location = new Point(x, y);
            Size = new Size(width, height);
            ReadOnly = readOnly;
            Visible = visible;
        }

        /// <summary>
        /// Установить размер исходя из длины строки
        /// </summary>
        /// <param name="maxWidthInChars">Максимальная длина строки в текущей локализации</param>
        public void AutoAdjustSizeToFit(int maxWidthInChars)
        {
            // CreateGraphics forces the window handle to be created if it does not exist yet.
            Graphics g = CreateGraphics();

            Font font = Font;
            // Underscores stand in for one character each. For example, if 20 of them measure 100
            // px, the width becomes round(105) = 105 px.
            string charsString = new string('_', maxWidthInChars);

            int newWidthInPixels = (int) g.MeasureString(charsString, font).Width;
            g.Dispose();

            // Adds 5% slack with a 30 px minimum, so zero or tiny lengths still give a usable box.
            Width = System.Math.Max((int) System.Math.Round(newWidthInPixels*1.05), 30);
        }
    }
}
