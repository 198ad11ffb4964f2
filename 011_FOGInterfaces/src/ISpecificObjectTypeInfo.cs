/*
 * Names an object type and gives its 16-bit identifier.
 */
using System;
using System.Windows.Forms;

namespace FOG.Interfaces
{    
    public interface ISpecificObjectTypeInfo
    {
        String Name { get; }
        Int16 ID { get; }        
    }
}
