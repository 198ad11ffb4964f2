/*
 * A label expression bound to one database field, whose qualified name for a given element comes
 * from an IFieldNameProvider. Its default VB rendering is that qualified name in square brackets.
 * The provider is set through the constructor or the public property.
 */
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class SingleFieldLabelExpression : AliasedLabelExpression, ISingleFieldLabelExpression
    {
        protected SingleFieldLabelExpression() { }

        protected SingleFieldLabelExpression(IFieldNameProvider fieldNameProvider, string aliasName)
            : base(aliasName)
        {
            FieldNameProvider = fieldNameProvider;
        }

        public IFieldNameProvider FieldNameProvider { get; set; }

        public string GetQualifiedFieldName(IFogElement targetElement)
        {
            return FieldNameProvider.ToQualifiedDatabaseFieldName(targetElement);
        }

        public override string ToVbExpression(IFogElement targetElement)
        {
            return string.Format("[{0}]", FieldNameProvider.ToQualifiedDatabaseFieldName(targetElement));
        }

        public override void Assign(IFogClone originalObject)
        {
            // Only the provider reference is copied, so a clone and its source share one provider
            // object. Changing FieldName on either of them through FieldLabelExpression affects
            // both.
            FieldNameProvider = ((SingleFieldLabelExpression)originalObject).FieldNameProvider;
            base.Assign(originalObject);
        }
    }
}
