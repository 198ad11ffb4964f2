/*
 * Holds the tasks that XmlSerializer writes as repeated TASK elements and offers lookup by
 * position and by ID. Lookups swallow exceptions and return null or false. AddTask rejects
 * anything that is not a FogTask and skips a task whose ID is already present.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using FOG.Interfaces;

namespace FOG.Common
{
    [Serializable]
    public sealed class FOGTasks : IFOGTasks
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FOGTasks()
        {
            Tasks = new List<FogTask>();
        }
        #region IFOGTasks Members
        [XmlIgnore()]
        public int Count
        {
            get { return Tasks.Count; }
        }

        [XmlElement(typeof(FogTask), ElementName = "TASK")]
        public List<FogTask> Tasks { get; set; }

        public void Clear()
        {
            Tasks.Clear();
        }

        public IFogTask GetTask(int Index)
        {
            try
            {
                // A negative index, or one at or above Count, is caught below and yields null.
                return Tasks[Index];
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool Contains(string NameID)
        {
            try
            {
                foreach (IFogTask item in Tasks)
                {
                    // IDs compare with ==, so matching is exact. A null entry throws here, and the
                    // catch reports false.
                    if (item.ID == NameID)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            { }
            return false;
        }

        public IFogTask GetTaskByID(string TaskID)
        {
            try
            {
                foreach (IFogTask item in Tasks)
                {
                    if (item.ID == TaskID)
                    {
                        return item;
                    }
                }
            }
            catch (Exception)
            { }
            return null;
        }

        public void AddTask(IFogTask task)
        {
            // A null task also fails this test, so it throws instead of being added.
            if (!(task is FogTask))
            {
                throw new ArgumentOutOfRangeException("task", "FogTask is expected");
            }
            // A second task with an existing ID is dropped silently, which keeps IDs unique.
            if (!Contains(task.ID))
            {
                Tasks.Add(task as FogTask);
            }
        }
        #endregion
    }
}
