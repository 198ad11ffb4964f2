/*
 * Reports a duplicate when the system finds more than one U for the entity's name, or for the
 * checked value when PropertyName names another property.
 */
namespace Evdania.Business.Framework
{
	using System.Collections.Generic;
	using System.Linq;
	using System;

	public class CheckUnique<U> : CheckElement where U : BusinessEntity
	{

        public ValidateResult Validate<T>(BusinessEntity entity, T wert)
        {
            if (entity == null)
            {
                return null;
            }

            // An empty PropertyName or "Name" checks the entity's Name rather than the passed
            // value.
            if (String.IsNullOrEmpty(this.PropertyName) || this.PropertyName == "Name")
            {
                IEnumerable<U> list = entity.EvdaniaSystem.GetEnumByName<U>(entity.Name);

                if (list != null && list.Count() > 1)
                {
                    var result = CreateResult();
                    result.Message = String.Format(Validation.UniqueFehler, entity.Name);
                    return result;
                }
            }
            else
            {
                // wert as string gives null for a value that isn't a string.
                IEnumerable<U> list = entity.EvdaniaSystem.GetEnumByUniqueProperty<U>(wert as string);

                if (list != null && list.Count() > 1)
                {
                    var result = CreateResult();
                    result.Message = String.Format(Validation.UniqueFehlerProperty, wert, PropertyName);
                    return result;
                }
            }
            return null;
        }

        public override ValidateResult Validate<T>(IValidateObject entity, T wert)
        {
            // The cast makes this call resolve to the BusinessEntity overload; an entity that
            // isn't a BusinessEntity becomes null and passes.
            return Validate<T>(entity as BusinessEntity, wert);
        }

    }
}
