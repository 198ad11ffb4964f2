/*
 * Keeps a free original id unchanged, without recording it. Otherwise it suffixes the id and
 * resets the counter, so each clash starts again from "_1".
 */
namespace FOG.Project.Network.Construction.Naming
{
    public class FogSingleItemNamingStrategy : FogNamingStrategy
    {
        public override string GetNextUniqueId(string originalId)
        {
            if (!ExistingIds.Contains(originalId))
            {
                return originalId;
            }
            string result = GetNextUniqueIdNotEqualToBase(originalId);
            ResetGenerator();
            return result;
        }
    }
}
