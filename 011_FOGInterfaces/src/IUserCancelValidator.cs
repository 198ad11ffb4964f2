namespace FOG.Interfaces
{
    public interface IUserCancelValidator
    {
        /// <summary>
        /// Checks whether the user has cancelled and, if so, stops the running operation.
        /// </summary>
        void ValidateCanceled();

        /// <summary>
        /// Asks the user once whether to cancel; throws when the work was cancelled.
        /// </summary>
        void ValidateCanceledOnce();

        /// <summary>
        /// Checks for cancelling on every call; throws when the work was cancelled.
        /// </summary>
        void ValidateCanceledAlways();
    }
}
