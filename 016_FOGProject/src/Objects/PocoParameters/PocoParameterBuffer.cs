using System;
using System.ComponentModel;
using System.Linq.Expressions;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.Objects.PocoParameters
{
    /// <summary>
    /// Base of the plain parameter objects: a property set through SetPropertyValue raises
    /// PropertyChanging and PropertyChanged, unless the value stays the same.
    /// </summary>
    public abstract class PocoParameterBuffer : IPocoParameterBuffer
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void SetPropertyValue<TValue>(TValue value, Expression<Func<TValue>> oldValueExpression, Action<TValue> setter)
        {
            PropertyChanged.SetPropertyValue(PropertyChanging, value, oldValueExpression, setter);
        }
    }
}
