/*
 * Creates a value on the first read of Item through the supplied initializer and caches it.
 */
using System;

namespace FOG.Common.Utilities {

	/// <summary>
	/// Not thread safe
	/// </summary>
	public class FogLazy<T> {

		private readonly Func<T> m_initializer;

		private T m_instantiatedItem;

		public FogLazy(Func<T> initializer) {
			if(initializer == null) {
				throw new ArgumentNullException("initializer");
			}
			m_initializer = initializer;
		}

		public T Item {
			get {
				// A cached value equal to default(T), such as null or 0, counts as not created, so
				// the initializer runs again on the next read.
				if(object.Equals(m_instantiatedItem, default(T))) {
					m_instantiatedItem = m_initializer();
				}
				return m_instantiatedItem;
			}
		}
	}
}
