/*
 * Literal text in a label, plus a line-break subclass. ToVbExpression emits the text as a quoted
 * VB string literal, while ToString shows it for display with each space replaced by a visible
 * dot.
 */
using System;
using Fog.Application.Settings;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class TextLabelExpression : LabelExpression, ITextLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected TextLabelExpression()
        {
        }

        public TextLabelExpression(string text)
        {
            Text = text;
        }

        #region ITextLabelExpression Members

        [UserSettingDescriptionProperty]
        public string Text { get; set; }

        #endregion

        public override string ToString()
        {
            // Throws NullReferenceException when Text is null, whereas ToVbExpression treats null
            // as empty.
            return Text.Replace(' ', '∙');
        }

        public override string ToVbExpression(IFogElement targetElement)
        {
            // Double quotes in Text are doubled so they stay inside the VB string literal.
            return string.Format("\"{0}\"", (Text ?? string.Empty).Replace("\"", "\"\""));
        }

        public override void Assign(IFogClone originalObject)
        {
            Text = ((ITextLabelExpression) originalObject).Text;

            base.Assign(originalObject);
        }
    }

    public class LineBreakLabelExpression : TextLabelExpression, ILineBreakLabelExpression
    {
        /// <summary>
        /// Stores a newline as its text, so ToString returns the pilcrow followed by that newline.
        /// </summary>
        public LineBreakLabelExpression()
            : base(Environment.NewLine)
        { }

        public override string ToString()
        {
            return "¶" + base.ToString();
        }

        public override string ToVbExpression(IFogElement targetElement)
        {
            // Emits the VB constant in place of a literal, so no newline has to be quoted in the
            // script.
            return "vbNewLine";
        }
    }
}
