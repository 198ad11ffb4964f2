using System.ComponentModel;

namespace FOG.Interfaces
{
    /// <summary>
    /// A plain object holding parameter values that reports its property changes before and after
    /// they happen.
    /// </summary>
    public interface IPocoParameterBuffer : INotifyPropertyChanged, INotifyPropertyChanging
    {
    }
}
