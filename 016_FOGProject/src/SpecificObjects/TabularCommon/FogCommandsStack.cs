/*
 * Undo stack of commands that uses null entries as group separators. Only pushing null triggers
 * trimming; other commands are simply appended. m_list and m_maxSize are inherited from
 * LimitedSizeStack.
 */
using FOG.Interfaces;
using FOG.Common.ArcGisSystem.Containers;

namespace FOG.Project.SpecificObjects.TabularCommon
{
    internal sealed class FogCommandsStack : LimitedSizeStack<IDoCommand>
    {
        public FogCommandsStack(int maxSize)
            : base(maxSize)
        {
        }
        public FogCommandsStack(int maxSize, int initialCapacity)
            : base(maxSize, initialCapacity)
        {
        }
        /// <summary>
        /// Добавление в стек объекта
        /// </summary>
        /// <param name="obj"></param>
        public override void Push(IDoCommand obj)
        {
            if (obj == null)
            {
                int nullCounter = 0;
                // Counting starts at 1, so an entry at position 0 is never counted as a separator.
                for (int i = 1; i < m_list.Count; i++)
                {
                    if (m_list[i] == null)
                        nullCounter++;
                }
                if (nullCounter > m_maxSize)
                {
                    // Drops everything before the first null at position 1 or later. Example with
                    // maxSize 2: [null,A,null,B,null,C,null] holds 3 counted nulls, so the first
                    // two entries go, leaving [null,B,null,C,null] before the new null is added.
                    int firstNullIndex = 1;
                    while (m_list[firstNullIndex] != null)
                        firstNullIndex++;
                    m_list.RemoveRange(0, firstNullIndex);
                }
            }
            m_list.Add(obj);
        }
    }
}
