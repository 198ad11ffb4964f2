/*
 * Base for label expressions that form a tree, where each node holds an ordered list of child
 * expressions. The children are rendered either as display text through ToString or as a VB
 * expression joined with &. A node that names a preparatory variable needs VB setup code placed
 * before the expression. GetAllSubexpressionsRequiringPreparatoryVbCode collects such nodes from
 * the tree. Edits made through the list methods set IsModified. Clone creates an instance of the
 * runtime type and copies state through Assign, which subclasses extend.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class LabelExpression : ILabelExpression
    {
        private readonly List<ILabelExpression> m_expressions = new List<ILabelExpression>();

        public IEnumerable<ILabelExpression> ContainedExpressions
        {
            get { return m_expressions; }
        }

        public void AppendExpression(ILabelExpression expression)
        {
            m_expressions.Add(expression);
            IsModified = true;
        }

        public void RemoveLastExpression()
        {
            // On an empty list this does nothing and leaves IsModified unchanged.
            if (m_expressions.Count > 0)
            {
                m_expressions.RemoveAt(m_expressions.Count - 1);
                IsModified = true;
            }
        }

        public void ClearAll()
        {
            m_expressions.Clear();
            // IsModified is set even when the list was already empty.
            IsModified = true;
        }

        public bool ContainsSubexpressions
        {
            get { return m_expressions.Count > 0; }
        }

        public override string ToString()
        {
            string result = string.Empty;

            // An expression with no children renders as an empty string.
            foreach (ILabelExpression expr in ContainedExpressions)
                result += expr.ToString();

            return result;
        }

        public bool HasPreparatoryVbExpression
        {
            get { return !string.IsNullOrEmpty(PreparatoryVariableName); }
        }

        [UserSettingDescriptionProperty]
        public string PreparatoryVariableName { get; set; }

        public virtual string GetPersonalPreparatoryVbExpression(IFogElement targetElement)
        {
            return string.Empty;
        }

        public IEnumerable<ILabelExpression> GetAllSubexpressionsRequiringPreparatoryVbCode(IFogElement targetElement)
        {
            // The node itself is yielded before any of its descendants.
            if (HasPreparatoryVbExpression)
                yield return this;

            // Only names from descendants are recorded here; the node's own name is not. Each
            // recursive call starts with its own empty dictionary.
            Dictionary<string, string> processedVariables = new Dictionary<string, string>();
            foreach (ILabelExpression subExpression in ContainedExpressions)
            {
                foreach (ILabelExpression expr in subExpression.GetAllSubexpressionsRequiringPreparatoryVbCode(targetElement))
                {
                    // For example, if two children both use variable v, the first is yielded and
                    // the second is skipped.
                    if (processedVariables.ContainsKey(expr.PreparatoryVariableName))
                        continue; // Variable wurde mehrfach belegt
                    processedVariables[expr.PreparatoryVariableName] = expr.PreparatoryVariableName;

                    // Because this is an iterator, nothing runs until enumeration starts, and the
                    // tree is walked again on every enumeration.
                    yield return expr;
                }
            }
        }

        public virtual string ToVbExpression(IFogElement targetElement)
        {
            // Children rendering [A] and "x" give ([A] & "x"), a single child gives ([A]), and no
            // children give an empty string without parentheses.
            string conCatExpression = ContainedExpressions.Aggregate(string.Empty,
                (current, subExpression) => 
                    current + (current.Length > 0 ? " & " : "") + subExpression.ToVbExpression(targetElement));

            // The parentheses keep the & chain grouped when the result is embedded in a larger
            // expression.
            if (conCatExpression.Length > 0)
                conCatExpression = "(" + conCatExpression + ")";

            return conCatExpression;
        }

        /// <summary>
        /// The flag is not written to XML. A deserialized expression therefore starts with
        /// IsModified false.
        /// </summary>
        [XmlIgnore]
        public bool IsModified { get; private set; }

        public void SetUnmodified()
        {
            IsModified = false;
        }

        public virtual void Assign(IFogClone originalObject)
        {
            ILabelExpression originalTypedObject = (ILabelExpression)originalObject;

            // PreparatoryVb wird ausschließlich generiert -> kann bei einem Restore einfach übernommen werden
            PreparatoryVariableName = originalTypedObject.PreparatoryVariableName;

            // Existing children are discarded first, so Assign replaces the list rather than
            // merging into it.
            m_expressions.Clear();
            if (originalTypedObject.ContainsSubexpressions)
            {
                // Children are copied through their own Clone. A child that does not implement
                // IFogClone is left out of the copy.
                IEnumerable<ILabelExpression> containedClones = originalTypedObject.ContainedExpressions
                    .Where(subExpression => subExpression is IFogClone)
                    .Select(subExpression => ((IFogClone)subExpression).Clone() as ILabelExpression);
                m_expressions.AddRange(containedClones);
            }

            // The list was changed directly rather than through AppendExpression, so the copy
            // itself did not touch IsModified; the flag is taken from the source instead. This
            // cast throws InvalidCastException if the source does not implement
            // IModifiableSetting.
            IsModified = ((IModifiableSetting) originalObject).IsModified;
        }

        public IFogClone Clone()
        {
            // Passing true allows a protected parameterless constructor, such as those the
            // subclasses declare. A type with no parameterless constructor makes this throw
            // MissingMethodException.
            LabelExpression clone = (LabelExpression)System.Activator.CreateInstance(GetType(), true);
            clone.Assign(this);
            return clone;
        }
    }
}
