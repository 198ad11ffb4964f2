/*
 * Pairs a rule delegate with optional CheckElement objects for entities of type T. IsValid runs
 * the delegate and either reports the returned result to the entity's validator or clears that
 * validator's earlier errors for HashCodeRule. Validate runs every CheckElement against a value
 * and returns the most severe result. Both do nothing when the entity has no EvdaniaSystem or
 * validation is switched off there.
 */
using System;

namespace Evdania.Business.Framework
{
    public class ValidationRule<T>
        where T : IValidateObject
    {
        private Func<T, ValidateResult> _rule;
        private CheckElement[] _check;
        private string Property;

        /// <summary>
        /// Null when the rule was built without a check array; Validate loops over it and so needs
        /// the second constructor.
        /// </summary>
        public CheckElement[] Check
        {
            get { return _check; }
        }

        public int HashCodeRule { get; set; }

        public ValidationRule(Func<T, ValidateResult> rule, int hashCodeRule, string property)
        {
            _rule = rule;
            HashCodeRule = hashCodeRule;
            Property = property;
        }

        /// <summary>
        /// Each CheckElement receives the rule's property name; check must not be null, since
        /// foreach over null throws.
        /// </summary>
        public ValidationRule(Func<T, ValidateResult> rule, CheckElement[] check, int hashCodeRule, string property)
        {
            _rule = rule;
            _check = check;
            HashCodeRule = hashCodeRule;
            Property = property;
            foreach (CheckElement item in check)
            {
                item.PropertyName = property;
            }
        }

        public bool IsValid(T entity)
        {
            // Without a system, or with validation off, the entity counts as valid and nothing is
            // reported or cleared.
            if (entity.EvdaniaSystem == null)
            {
                return true;
            }

            if (!entity.EvdaniaSystem.DoValidation)
            {
                return true;
            }

            // A non-null result means the rule failed; it is reported together with HashCodeRule
            // and Property.
            ValidateResult result = _rule.Invoke(entity);
            if (result != null)
            {
                entity.EvdaniaSystem.Validator.RaiseValidationFailed(result, entity, HashCodeRule, Property);
                return false;
            }
            // Wenn hier angekommen, bedeutet dies eigentlich,
            // dass die Regel bestanden wurde und das die Entität also gültig ist. Dennoch könnte eine
            // Fehlerliste bestehen, die jetzt bereinigt werden muss.
            if (entity.ValidationEntity.HasErrors)
            {
                // HasErrors is checked first so Clear is only called when errors are present.
                entity.EvdaniaSystem.Validator.Clear(entity.ValidationEntity, HashCodeRule);
            }
            return true;
        }

        public ValidateResult Validate<V>(IValidateObject entity, V value)
        {
            ValidateResult result = null;
            if (entity.EvdaniaSystem == null || !entity.EvdaniaSystem.DoValidation)
            {
                return result;
            }

            foreach (CheckElement ce in Check)
            {
                ValidateResult r = null;
                r = ce.Validate(entity, value);
                if (r != null)
                {
                    if (result != null)
                    {
                        // Von den gefundenen Fehlern interessiert uns
                        // nur der auf höchstem Fehlerlevel
                        if (r.Typ >= result.Typ)
                        {
                            result = r;
                        }
                    }
                    else
                    {
                        result = r;
                    }
                }
            }

            return result;
        }
    }
}
