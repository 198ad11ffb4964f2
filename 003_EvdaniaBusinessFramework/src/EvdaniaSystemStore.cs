using System;
using System.Collections;

namespace Evdania.Business.Framework
{
	/// <summary>
	/// Summary description for SystemStore.
	/// </summary>
	public sealed class EvdaniaSystemStore<SE>
	{
		// singleton
		private static readonly object lockObj = new object();
		// Hashliste zum Ablegen der Systeme
		private static Hashtable systemRegister = null;
		
		private EvdaniaSystemStore() 
		{ 
			
		}

		public SE GetEvdaniaSystem(int key)
		{
			lock (systemRegister.SyncRoot)
			{
				if (systemRegister.ContainsKey(key))
					return (SE)systemRegister[key];
				// An unknown key yields default(SE), which is null for reference types.
				return default(SE);
			}
		}

		public int GetKeyEvdaniaSystem(SE system)
		{
			lock (systemRegister.SyncRoot)
			{
				foreach (DictionaryEntry entry in systemRegister)
				{
					// Linear scan under the lock; returns the first key whose value equals the
					// given object, or -1 if none does.
					if (((SE)entry.Value).Equals(system))
						return (int)entry.Key;
				}
			}
			return -1;
		}

		public int RegisterEvdaniaSystem(SE systemObject)
		{
			// The key is the object's hash code, so two distinct objects with equal hash codes
			// share one slot and the second is not stored, yet its hash is still returned.
			int hash = systemObject.GetHashCode();
			lock (systemRegister.SyncRoot)
				if (!systemRegister.ContainsKey(hash))
					systemRegister.Add(hash, systemObject);
			return hash;
		}

		public void UnRegisterEvdaniaSystem(int key)
		{
			lock (systemRegister.SyncRoot)
				if (systemRegister.ContainsKey(key))
					systemRegister.Remove(key);
		}


		// Properties ----------------------------------------------------------------

		// allows convenient creation and access to the EvdaniaSystemStore's singleton instance
		public static EvdaniaSystemStore<SE> Instance
		{
			get
			{
				lock(lockObj)
				{
					return Nested.systemStore;
				}
			}
		}

		// Nested Classes ------------------------------------------------------------

		// used to defer singleton instantiation so it will only be created the first time
		// an instance is requested 
		class Nested
		{
			internal static readonly EvdaniaSystemStore<SE> systemStore;

			static Nested()
			{
				systemStore = new EvdaniaSystemStore<SE>();
				// The register is created here, not in a static field initializer, so it exists
				// only after Instance is first read; calling a method before that would find it
				// null.
				systemRegister = Hashtable.Synchronized(new Hashtable());
			}
		}
	}
}
