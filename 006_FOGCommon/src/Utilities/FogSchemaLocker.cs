using System;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.Utilities
{
    /// <summary>
    /// Base for a using-scope schema lock. Dispose or the finalizer sets a non-null m_schemaLock
    /// back to shared.
    /// </summary>
    public abstract class FogSchemaLocker : IDisposable
    {
        protected ISchemaLock m_schemaLock;

        ~FogSchemaLocker()
        {
            Dispose(false);
        }

        private void Unlock()
        {
            if (m_schemaLock != null)
                m_schemaLock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);

            // Cleared so a second Dispose, or the finalizer after Dispose, leaves the lock alone.
            m_schemaLock = null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
                GC.SuppressFinalize(this);

            Unlock();
        }

        #endregion
    }

    public class FogWeakExclusiveSchemaLocker : FogSchemaLocker
    {
        public FogWeakExclusiveSchemaLocker(IFeatureClass featureClass)
        {
            TryLockExclusive(featureClass);
        }

        /// <summary>
        /// try to lock exclusive, ignore if we cannot
        /// </summary>
        private void TryLockExclusive(IFeatureClass featureClass)
        {
            // get the schema lock
            m_schemaLock = featureClass as ISchemaLock;
            if (m_schemaLock == null)
                return;

            // check if we don't already have some locks
            IEnumSchemaLockInfo pLocks;
            // Our own shared lock is always listed, so only a lock beyond that one counts.
            m_schemaLock.GetCurrentSchemaLocks(out pLocks);
            int lockCount = 0;
            while ((pLocks.Next()) != null)
            {
                lockCount++;
            }
            bool hasLocks = lockCount > 1;

            if (hasLocks)
            {
                // we cannot lock...
                m_schemaLock = null;
                return;
            }

            // lock with exclusive lock
            m_schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
        }
    }

    public class FogExclusiveSchemaLocker : FogSchemaLocker
    {
        public FogExclusiveSchemaLocker(IFeatureClass featureClass)
        {
            LockExclusive(featureClass);
        }

        /// <summary>
        /// lock exclusive, throw a FogSchemaLockException if we cannot
        /// </summary>
        private void LockExclusive(IFeatureClass featureClass)
        {
            try
            {
                // get the schema lock
                m_schemaLock = featureClass as ISchemaLock;
                // A class without ISchemaLock is left unlocked and no exception is thrown.
                if (m_schemaLock == null)
                    return;

                // lock with exclusive lock
                m_schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);

            }
            catch(Exception ex)
            {
                // The class alias is passed on so the message names the class that could not be
                // locked.
                throw new FogSchemaLockException(ex, featureClass.AliasName);
            }
        }
    }

    public class FogSchemaLockException : Exception
    {
        public FogSchemaLockException(Exception innerException, string classname)
            : base(string.Format(Properties.Resources.CAN_T_LOCK_CLASS_SCHEMA, classname), innerException)
        {
        }
    }
}
