/*
 * Checks an entity against a caller-supplied predicate; a false result becomes a ValidateResult
 * with Message, and anything else returns null.
 */
namespace Evdania.Business.Framework
{
    using System;

    public class CheckCondition<U> : CheckElement where U : BaseEntity
    {
        public Func<U, bool> Condition { get; set; }

        public string Message
        {
            get;
            set;
        }


        public override ValidateResult Validate<T>(IValidateObject entity, T wert)
        {
            if (entity == null)
                return null;
            // An entity that isn't a U becomes null here, and Condition receives that null.
            var valEntity = entity as U;
            var res = Condition(valEntity);

            if (!res)
            {
                var result = CreateResult();
                result.Message = Message;
                return result;
            }

            return null;
        }

    }
}
