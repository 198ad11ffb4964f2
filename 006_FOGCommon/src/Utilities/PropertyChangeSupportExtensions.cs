/*
 * Expression-based helpers for properties that raise PropertyChanging and PropertyChanged.
 * SetPropertyValue reads the current value through the expression. Only when that value differs
 * from the new one does it raise Changing, call setter and then raise Changed.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace FOG.Common.Utilities
{
    public static class PropertyChangeSupportExtensions
    {
        public static void SetPropertyValue<T>(this PropertyChangedEventHandler postHandler, 
            PropertyChangingEventHandler preHandler, T newValue, Expression<Func<T>> oldValueExpression,
            Action<T> setter)
        {
            var compiled = oldValueExpression.Compile();
            T currentValue = compiled();
            // Equal values, including both being default, skip the setter and both events.
            if (Equals(currentValue, default(T)) && Equals(newValue, default(T)) || Equals(currentValue, newValue))
                return;
            // The expression must be a member access on a constant, such as () => this.Name, and
            // the constant's value becomes the event sender.
            var member = oldValueExpression.Body as MemberExpression;
            string propertyName = member.Member.Name;
            var constantExpression = member.Expression as ConstantExpression;
            object target = constantExpression.Value;
            var preEventHandler = preHandler;
            if (preEventHandler != null)
            {
                preEventHandler(target, new PropertyChangingEventArgs(propertyName));
            }
            setter(newValue);
            var postEventHandler = postHandler;
            if (postEventHandler != null)
            {
                postEventHandler(target, new PropertyChangedEventArgs(propertyName));
            }
        }

        public static string GetPropertyName<T>(this Expression<Func<T, object>> propertyExpression)
        {
            // The body must be a plain member access, otherwise the cast throws
            // InvalidCastException.
            MemberExpression me = (MemberExpression) propertyExpression.Body;
            return me.Member.Name;
        }
    }
}
