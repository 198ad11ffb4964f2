using System;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.GraphControls
{
    /// <summary>
    /// Shows the font; opening the drop-down lets the user choose another one in the font dialog.
    /// </summary>
    public sealed class FontPicker : PickerBase
    {
        public FontPicker() :
            base(typeof(Font))
        {
            TextEditable = false;
        }

        public new Font Value
        {
            get { return (Font)base.Value; }
            set { base.Value = value; }
        }

        protected override string GetValueText(object value)
        {
            var font = value as Font;
            return font == null ? string.Empty : string.Format("{0}, {1}pt", font.Name, font.SizeInPoints);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            if (ReadOnly)
                return;
            // The list holds only the current font, so the dialog takes the place of the list.
            BeginInvoke(new MethodInvoker(ChooseFont));
        }

        private void ChooseFont()
        {
            DroppedDown = false;
            using (var dialog = new FontDialog { Font = Value, ShowColor = false })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Value = dialog.Font;
            }
        }
    }
}
