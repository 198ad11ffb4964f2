/*
 * A COM-visible class with a fixed GUID, no class interface and an empty constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.LegacySupport.Intefaces
{
    [Guid("167AB1FF-862F-4548-A7DD-200F164FBA4A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class DummyComObject
    {
        public DummyComObject() {}
    }
}
