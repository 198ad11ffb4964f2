using System.Collections;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.ExportImport
{
	/// <summary>
	/// Ordered list of plain text messages; duplicates and nulls are kept as given.
	/// </summary>
	public class FogSimpleMessages : IEnumerable<string>, IFogSimpleMessages, IEnumerable
	{
		readonly List<string> m_messages = new List<string>();

	    /// <summary>
	    /// Appends in the order the other collection enumerates; messages is assumed non-null.
	    /// </summary>
	    public void AddMessages(IFogSimpleMessages messages)
	    {
	        foreach (var message in messages)
	        {
	            Add(message);
	        }
	    }

	    public void Add(string message)
		{
			m_messages.Add(message);
		}

		public int Count
		{
			get { return m_messages.Count; }
		}

        /// <summary>
        /// Creates a new message collection that contains all messages from the given instance
        /// as well as all messages that are provided via the given collections.
        /// </summary>
        /// <param name="otherMessages">
        /// Other message collections that are added to the new one. May not be null.
        /// </param>
        /// <returns>The new message collection that is the union of this instance with
        /// the others.</returns>
        public IFogSimpleMessages UnionWithOtherMessages(params IFogSimpleMessages[] otherMessages)
		{
			// The result is a new collection, so neither this instance nor the others change.
			var resultContext = new FogSimpleMessages();
			foreach (var error in this)
			{
				resultContext.Add(error);
			}
			foreach (var errorContext in otherMessages)
			{
				foreach (var error in errorContext)
				{
					resultContext.Add(error);
				}
			}
			return resultContext;
		}
		
		public IEnumerator<string> GetEnumerator()
		{
			return m_messages.GetEnumerator();
		}

		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
