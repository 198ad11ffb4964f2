/*
 * Collects per-value validation results for one object and folds them into an overall flag set and
 * a validated indicator. The default constructor starts it as valid with an empty list; the other
 * constructor takes caller-supplied state. Each AddValidationResult call appends to the list and
 * updates the flags. The interface members are implemented explicitly, so the state can be read or
 * replaced only through IFogObjectValidationResult.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// FOG object validation result
    /// </summary>
    public sealed class FOGObjectValidationResult : IFogObjectValidationResult
    {
        #region Fields

        private string m_message;
        /// <summary>
        /// Holds the very list passed to the constructor, so additions made by AddValidationResult
        /// show up in the caller's list too.
        /// </summary>
        private IList<IFogValidationResult> m_conflictedValues;
        private bool m_validated;
        private FogObjectValidationResultTypes m_validationResultType;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public FOGObjectValidationResult()
            : this(string.Empty, new List<IFogValidationResult>(), true, FogObjectValidationResultTypes.ObjectValid)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="conflictedValues">Conflicted values</param>
        /// <param name="validated">Validated</param>
        /// <param name="validationResultType">Validated result type</param>
        public FOGObjectValidationResult(string message, IList<IFogValidationResult> conflictedValues, bool validated,
            FogObjectValidationResultTypes validationResultType)
        {
            m_message = message;
            m_conflictedValues = conflictedValues;
            m_validated = validated;
            m_validationResultType = validationResultType;
        }
        #endregion Constructors

        #region IFogObjectValidationResult Members

        /// <summary>
        /// Get or set message
        /// </summary>
        string IFogObjectValidationResult.Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        /// <summary>
        /// Get or set confliction values
        /// </summary>
        IList<IFogValidationResult> IFogObjectValidationResult.ConflictValues
        {
            get
            {
                return m_conflictedValues;
            }
            set
            {
                m_conflictedValues = value;
            }
        }

        /// <summary>
        /// Get or set indication if object was validated
        /// </summary>
        bool IFogObjectValidationResult.Validated
        {
            get
            {
                return m_validated;
            }
            set
            {
                m_validated = value;
            }
        }

        /// <summary>
        /// Get or set validated object result type
        /// </summary>
        FogObjectValidationResultTypes IFogObjectValidationResult.ValidationResultType
        {
            get
            {
                return m_validationResultType;
            }
            set
            {
                m_validationResultType = value;
            }
        }

        #endregion IFogObjectValidationResult Members

        #region Methods

        /// <summary>
        /// Add validation result
        /// </summary>
        /// <param name="result">Result</param>
        public void AddValidationResult(IFogValidationResult result)
        {
            // Every result is stored, valid ones included. A valid result sets ObjectValid but
            // never sets the validated indicator back to true.
            m_conflictedValues.Add(result);
            if (result.ValidationResultType != FogValidationResultTypes.Valid)
            {
                m_validated = false;
                // Anything other than Warning is counted as an error and adds the Error flag.
                // Flags accumulate, so a warning followed by an error leaves Warning | Error.
                if (result.ValidationResultType == FogValidationResultTypes.Warning)
                    m_validationResultType |= FogObjectValidationResultTypes.Warning;
                else
                    m_validationResultType |= FogObjectValidationResultTypes.Error;
                // ObjectValid is removed only when this is the list's single entry. Starting from
                // the default constructor, adding a Warning gives Warning, and then adding a Valid
                // gives Warning | ObjectValid. Adding Valid then Error instead gives ObjectValid |
                // Error, because the count is 2 when the error arrives.
                if (m_conflictedValues.Count == 1)
                    m_validationResultType &= ~FogObjectValidationResultTypes.ObjectValid;
            }
            else
                m_validationResultType |= FogObjectValidationResultTypes.ObjectValid;
        }
        #endregion Methods
    }
}
