/*
 * Collects the names of rows deleted, changed and created during one editor operation in three
 * collections created once by the constructor. Deletions are added through RegisterDeleted, and
 * Reset empties all three collections together.
 */
namespace FOG.Project.Objects
{
    using FOG.Interfaces;
	using FOG.Project.Objects.Row;
    using FOG.Project.Objects.Synchronization;
	
    public class FogDatasetChangesRegistrator
	{
		public FogDatasetChangesRegistrator()
		{
			DeletedNames = new FogRowNameCollection();
            ChangedNames = new FogRowNameCollection();
            CreatedNames = new FogRowNameCollection();
		}

		public IFogRowNameCollection DeletedNames
		{
			get;
			private set;
		}

		public IFogRowNameCollection ChangedNames
		{
			get;
			private set;
		}

		public IFogRowNameCollection CreatedNames
		{
			get;
			private set;
		}

		public void Reset()
		{
			DeletedNames.Clear();
			ChangedNames.Clear();
			CreatedNames.Clear();
		}

		public void RegisterDeleted(IFogRowName rowName)
		{
			DeletedNames.Add(rowName);
		}
	}
}
