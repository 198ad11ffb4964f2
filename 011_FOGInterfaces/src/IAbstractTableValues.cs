/*
 * Point table contract with count, clear and modification notice, batched through
 * ISupportInitialize.
 */
using System.ComponentModel;

namespace FOG.Interfaces
{
    public interface IAbstractTableValues : ISupportInitialize
    {
        int PointCount { get; }
        void Clear();
        void OnModified();
    }
}
