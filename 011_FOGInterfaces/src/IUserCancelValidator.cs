namespace FOG.Interfaces
{
    public interface IUserCancelValidator
    {
        /// <summary>
        /// Checks whether the user has cancelled and, if so, stops the running operation.
        /// </summary>
        void ValidateCanceled();
    }
}
