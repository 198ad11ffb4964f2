namespace FOG.Interfaces
{
	/// <summary>
	/// Abstract naming strategy.
	/// </summary>
	public interface IFogNamingStrategy
	{
    /// <summary>
    /// Tells strategy what ids are for single-structured element. It must be
    /// invoked before strategy start ot work
    /// </summary>
    void InitializeWithExistingIds(params IFogElement[] elements);

    /// <summary>
    /// Resets naming procedure
    /// </summary>
    void ResetGenerator();

    /// <summary>
    /// Returns original id if it is free. Returns incremented id otherwise.
    /// So original id is reserved for further returning of the same id.
    /// </summary>
    string GetNextUniqueId(string originalId);

    /// <summary>
    /// Returns id that can be viewed as sequential for 
    /// base and is not equal to base
    /// </summary>
    string GetNextUniqueIdNotEqualToBase(string idBase);

		/// <summary>
		/// Records an id created outside the strategy, so it is not generated again.
		/// </summary>
		void AppendNewlyCreatedId(string id);
  }
}
