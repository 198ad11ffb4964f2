/*
 * Base for POCO parameters that declares an abstract ID and AssignId for subclasses and returns
 * the ID from ToString, so a null ID gives a null string.
 */
using FOG.Interfaces;

namespace FOG.Project.Objects.PocoParameters
{
    /// <summary>
    /// Base structure of a POCO
    /// </summary>
    public abstract class PocoParameter : PocoParameterBuffer, IPocoParameter
    {
        public abstract string ID { get; }
        public abstract void AssignId(string newId);

        public override string ToString()
        {
            return ID;
        }
    }
}
