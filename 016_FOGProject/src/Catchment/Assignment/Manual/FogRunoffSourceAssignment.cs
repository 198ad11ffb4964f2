/*
 * Holds one runoff-source assignment, linking an inlet id to a source element name and a source
 * id, with assigned and locked flags and an edit status. Every property setter goes through the
 * overridden SetPropertyValue, which changes a StatusNone row to StatusChanged after the base
 * call. New objects start as StatusNew, and setters leave that status alone, so a row built in
 * code stays new however its values are filled.
 */
using FOG.Interfaces;
using FOG.Project.Objects.PocoParameters;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class FogRunoffSourceAssignment : PocoParameterBuffer, IFogRunoffSourceAssignment, IFogRunoffSourceAssignmentImplEditing
    {
        public FogRunoffSourceAssignment()
        {
            Status = FogRowStatuses.StatusNew;
        }

        /// <summary>
        /// Chains to the parameterless constructor so Status is StatusNew first; the three setters
        /// then keep it at StatusNew, since only StatusNone is promoted.
        /// </summary>
        public FogRunoffSourceAssignment(string inletId, string sourceElementName, string sourceId):this()
        {
            SourceId = sourceId;
            SourceElementName = sourceElementName;
            InletId = inletId;
        }

        #region Porperty Fields

        private string m_sourceId;
        private string m_sourceElementName;
        private string m_inletId;
        private bool m_isAssigned;
        private bool m_isLocked;
        #endregion

        #region IFogRunoffSourceAssignment Members
        public string SourceId
        {
            get { return m_sourceId; }
            set
            {
                this.SetPropertyValue(value, () => SourceId, newValue => m_sourceId = newValue);
            }
        }

        public string SourceElementName
        {
            get { return m_sourceElementName; }
            set
            {
                this.SetPropertyValue(value, () => SourceElementName, newValue => m_sourceElementName = newValue);
            }
        }

        public string InletId
        {
            get { return m_inletId; }
            set
            {
                this.SetPropertyValue(value, () => InletId, newValue => m_inletId = newValue);
            }
        }

        public bool IsAssigned
        {
            get { return m_isAssigned; }
            set
            {
                this.SetPropertyValue(value, () => IsAssigned, newValue => m_isAssigned = newValue);
            }
        }

        public bool IsLocked
        {
            get { return m_isLocked; }
            set
            {
                this.SetPropertyValue(value, () => IsLocked, newValue => m_isLocked = newValue);
            }
        }

        /// <summary>
        /// The promotion runs after the base call whatever the value was. For example, a StatusNone
        /// row whose IsLocked is set becomes StatusChanged, while a StatusNew or StatusChanged row
        /// keeps its status.
        /// </summary>
        protected override void SetPropertyValue<TValue>(TValue value, System.Linq.Expressions.Expression<System.Func<TValue>> oldValueExpression, System.Action<TValue> setter)
        {
            base.SetPropertyValue(value, oldValueExpression, setter);
            if (this.Status == FogRowStatuses.StatusNone)
            {
                Status = FogRowStatuses.StatusChanged;
            }
        }

        #endregion

        #region IFogRunoffSourceAssignmentImplEditing Members

        /// <summary>
        /// A plain auto-property, so setting Status directly bypasses SetPropertyValue and never
        /// triggers the promotion.
        /// </summary>
        public FogRowStatuses Status { get; set; }

        #endregion

        /// <summary>
        /// Copies the five values through their setters, so a StatusNone row becomes StatusChanged;
        /// the other object's Status is not copied.
        /// </summary>
        public void AssignFrom(IFogRunoffSourceAssignment other)
        {
            SourceId = other.SourceId;
            SourceElementName = other.SourceElementName;
            InletId = other.InletId;
            IsAssigned = other.IsAssigned;
            IsLocked = other.IsLocked;
        }

        /// <summary>
        /// True only when InletId, SourceElementName and SourceId are all non-null and non-empty;
        /// the flags and Status play no part.
        /// </summary>
        public bool IsValidAssignment => !string.IsNullOrEmpty(InletId)
                                         && !string.IsNullOrEmpty(SourceElementName)
                                         && !string.IsNullOrEmpty(SourceId);
    }
}
