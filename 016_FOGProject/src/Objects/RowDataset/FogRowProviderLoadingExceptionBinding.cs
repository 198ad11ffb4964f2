/*
 * Holds a row provider together with an exception, with no logic of its own.
 */
namespace FOG.Project.Objects.RowDataset
{
    using System;
    using FOG.Interfaces;

    public class FogRowProviderLoadingExceptionBinding : IFogRowProviderLoadingExceptionBinding
    {
        public IFogRowProvider Provider { get; set; }
        public Exception LoadingException { get; set; }
    }
}
