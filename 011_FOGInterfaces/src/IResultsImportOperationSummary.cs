/*
 * Records the outcome of a results import: a failure with a message, a silent failure, a success,
 * or a success without a new entry with a message. Read-only flags and the message to publish
 * expose that outcome.
 */
using System;

namespace FOG.Interfaces
{
    public interface IResultsImportOperationSummary
    {
        IFogResultName ResultName { set; get; }
        Boolean IsFailure { get; }
        bool IsNewItemCreated { set; get; }
        bool IsNoMessageRequired { get; }
        bool IsSuccessful { get; }
        String MessageToPublish { get; }
        void RegisterFailure(String message);
        void RegisterSilentFailure();
        void RegisterSuccess();
        void RegisterSuccessWithoutNewEntry(String message);
    }
}
