/*
 * Builds VB script text line by line through a tree of expressions. Only the root, made with the
 * parameterless constructor, owns a StringBuilder; every other node forwards each line to its
 * parent with one tab prepended, so indentation grows by one tab per level. The If, ElseIf and
 * Else helpers write their opening line and return a VbContainerExpression child. That child's
 * Dispose writes its EndStatement on the node it was created from, closing the block one level
 * out.
 */
using System;
using System.Text;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Represents simple vb code which can by used for instance for code block definition
    /// or for structure which deffers result for more different values. Do not use it for arithmetic expressions.
    /// This code is not finished.
    /// </summary>
    [Obsolete("This code is not finished")]
    public class VbExpression
    {
        private const string CODE_HIERARCHY_LEVEL_STEP = "\t";

        /// <summary>
        /// Null in every non-root node; AddLine uses this to tell the root from a child.
        /// </summary>
        private StringBuilder m_code;
        
        protected VbExpression m_parentExpression; 

        public VbExpression(VbExpression parent)
        {
            m_parentExpression = parent;
            // Throws NullReferenceException when parent is null; the root must be made with the
            // parameterless constructor.
            TabsPrefix = parent.TabsPrefix + CODE_HIERARCHY_LEVEL_STEP;
        }

        /// <summary>
        /// Creates root code container.
        /// </summary>
        public VbExpression()
        {
            m_code = new StringBuilder();
            TabsPrefix = string.Empty;
        }

        public string TabsPrefix { get; set; }

        public void AddLine(string codeLine)
        {
            if (m_code != null)
            {
                // i am root
                m_code.Append(TabsPrefix + codeLine + Environment.NewLine);
            }
            else
            {
                // Example: a line added two levels below the root arrives there as two tabs plus
                // the line and is appended with the root's empty prefix; the child's own
                // TabsPrefix is not used on this path.
                m_parentExpression.AddLine(CODE_HIERARCHY_LEVEL_STEP + codeLine);
            }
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
            // Writes the value as a VB string literal, so value A yields the line variable = "A".
            AddLine(string.Format("{0} = \"{1}\"" , variableName, value));
        }

        public VbContainerExpression IfFieldIsNotNull(string fieldName)
        {
            AddLine(string.Format("If Not IsNull([{0}]) Then", fieldName));

            // The returned child must be disposed to write the End If; lines added to it arrive
            // one tab deeper.
            return new VbContainerExpression(this) { EndStatement = "End If" };
        }

        public VbContainerExpression IfFieldEqualsValue(string fieldName, int value)
        {
            AddLine(string.Format("If [{0}] = {1} Then", fieldName, value));

            return new VbContainerExpression(this) { EndStatement = "End If" };
        }

        public VbContainerExpression Else()
        {
            AddLine("Else");

            return new VbContainerExpression(this) { EndStatement = "End If" };
        }
        
        public VbContainerExpression ElseIfFieldIsNotNull(string fieldName)
        {
            AddLine(string.Format("ElseIf Not IsNull([{0}]) Then", fieldName));

            return new VbContainerExpression(this) { EndStatement = "End If" };
        }

        public VbContainerExpression ElseIfFieldEqualsValue(string fieldName, int value)
        {
            AddLine(string.Format("ElseIf [{0}] = {1} Then", fieldName, value));

            return new VbContainerExpression(this) { EndStatement = "End If" };
        }

        public void EndIf()
        {
            AddLine("End If");
        }
    }
}
