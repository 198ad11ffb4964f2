/*
 * Collects validation messages with a success flag. Results can be appended together and read back
 * as one message list.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogDatabasePreImportValidationResult
    {
        bool IsSuccessful { get; }

        void AddMessage(string message);

        IEnumerable<string> GetAllMessages();

        void Append(IFogDatabasePreImportValidationResult otherResult);
    }
}
