/*
 * Base for label expressions built from several fields. Subclasses list internal field names,
 * which are resolved against the target element, and external ones, which are used as given.
 * GetAllQualifiedFieldNames yields the resolved internal names first and the external ones after.
 * It picks the qualified form when the element's layer carries a relationship class. Factor and
 * Precision are user settings that Assign copies along with the base's own state.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using Fog.Application.Settings;
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Generalizes the idea of a label expression originated from one or more fields
    /// </summary>
    public abstract class MultiFieldLabelExpression : AliasedLabelExpression, IMultiFieldLabelExpression
    {
        /// <summary>
        /// Ctor used in deserialization process
        /// </summary>
        protected MultiFieldLabelExpression()
        {
        }
        public MultiFieldLabelExpression(string aliasName) : base(aliasName)
        {
        }

        /// <summary>
        /// Empty unless overridden, because the iterator block yields nothing.
        /// </summary>
        public virtual IEnumerable<string> InternalFields
        {
            get
            {
                yield break;
            }
        }

        public virtual IEnumerable<string> ExternalFields
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// Evaluated lazily: nothing runs, not even HasJoinedTables, until the caller enumerates,
        /// and the join test runs once per enumeration. Example: with internal fields A and B,
        /// external field X and a joined layer, it yields the qualified names of A and B, then X.
        /// </summary>
        public IEnumerable<string> GetAllQualifiedFieldNames(IFogElement targetElement)
        {
            bool hasJoinedTables = HasJoinedTables(targetElement);

            if (hasJoinedTables)
            {
                foreach (string internalFieldName in InternalFields)
                {
                    yield return targetElement.Fields.GetQualifiedESRIName(internalFieldName);
                }
            }
            else
            {
                foreach (string internalFieldName in InternalFields)
                {
                    yield return targetElement.Fields.FindESRIName(internalFieldName);
                }
            }

            foreach (string externalFieldName in ExternalFields)
            {
                yield return externalFieldName;
            }
        }

        #region IMultiFieldLabelExpression Members

        /// <summary>
        /// Nullable, so "no factor set" can be told apart from any number.
        /// </summary>
        [UserSettingDescriptionProperty]
        public Double? Factor { get; set; }

        #endregion

        /// <summary>
        /// Indicates the number of decimal places
        /// </summary>
        [UserSettingDescriptionProperty]
        public int Precision { get; set; }

        /// <summary>
        /// Casts the source to MultiFieldLabelExpression, so any other type throws
        /// InvalidCastException; the base then copies its own part.
        /// </summary>
        public override void Assign(IFogClone originalLabelExpression)
        {
            Factor =    ((MultiFieldLabelExpression) originalLabelExpression).Factor;
            Precision = ((MultiFieldLabelExpression) originalLabelExpression).Precision;

            base.Assign(originalLabelExpression);
        }

        #region Helper methods

        protected bool HasJoinedTables(IFogElement element)
        {
            IFeatureLayer layer = element.ESRIFeatureLayer;

            // True only when the layer implements IDisplayRelationshipClass and a relationship
            // class is set; InternalFieldNameProvider uses the same test.
            return (layer is IDisplayRelationshipClass) && 
                ((IDisplayRelationshipClass) layer).RelationshipClass != null;
        }

        /// <summary>
        /// Lets a subclass run the join test once and then resolve several fields with it, as
        /// PerviousByImperviousAreaLabelExpression does for its two fields.
        /// </summary>
        protected string GetQualifiedFieldName(IFogElement element, string fogFieldName, bool hasJoinedTables)
        {
            if (hasJoinedTables)
            {
                return element.Fields.GetQualifiedESRIName(fogFieldName);
            }
            else
            {
                return element.Fields.FindESRIName(fogFieldName);
            }
        }


        #endregion
    }
}
