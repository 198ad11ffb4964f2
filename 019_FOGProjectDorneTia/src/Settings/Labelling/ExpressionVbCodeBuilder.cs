/*
 * Accumulates VB source text one line at a time. Each helper formats one statement and appends it
 * through AddLine, followed by Environment.NewLine, and GetCode returns everything added so far.
 * Field names are wrapped in square brackets. The builder does not track nesting, so callers must
 * pair each If with EndIf and place Else or ElseIf between them themselves.
 */
using System.Text;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class ExpressionVbCodeBuilder
    {
        private readonly StringBuilder m_code = new StringBuilder();

        public void AddLine(string codeLine)
        {
            m_code.Append(codeLine + System.Environment.NewLine);
        }

        public void DeclareVariable(string variableName)
        {
            AddLine("Dim " + variableName);
        }

        public void AssignFieldToVariable(string variableName, string fieldName)
        {
            AddLine(string.Format("{0} = [{1}]", variableName, fieldName));
        }

        public void AssignValueToVariable(string variableName, string value)
        {
            // The value is written inside double quotes exactly as given, so variable x with value
            // abc yields x = "abc".
            AddLine(string.Format("{0} = \"{1}\"", variableName, value));
        }

        public void IfFieldIsNotNull(string fieldName)
        {
            AddLine(string.Format("If Not IsNull([{0}]) Then", fieldName));
        }

        public void IfFieldEqualsValue(string fieldName, int value)
        {
            // The value is an int and is written unquoted, so the comparison is numeric: field Typ
            // with value 2 gives If [Typ] = 2 Then.
            AddLine(string.Format("If [{0}] = {1} Then", fieldName, value));
        }

        public void Else()
        {
            AddLine("Else");
        }

        public void ElseIfFieldIsNotNull(string fieldName)
        {
            AddLine(string.Format("ElseIf Not IsNull([{0}]) Then", fieldName));
        }
        public void ElseIfFieldEqualsValue(string fieldName, int value)
        {
            AddLine(string.Format("ElseIf [{0}] = {1} Then", fieldName, value));
        }

        public void EndIf()
        {
            AddLine("End If");
        }

        /// <summary>
        /// Returns the accumulated text without clearing it. Repeated calls return growing output
        /// that ends with a newline.
        /// </summary>
        public string GetCode()
        {
            return m_code.ToString();
        }
    }
}
