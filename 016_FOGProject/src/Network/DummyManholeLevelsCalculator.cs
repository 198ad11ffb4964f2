/*
 * Supplies a manhole level calculator whose binding level, and therefore its inherited pipe bottom
 * level, is NaN for every index.
 */
namespace FOG.Project.Network
{
    public class DummyManholeLevelsCalculator : NetworkManholeLevelsCalculator
    {
        public override double GetManholeBindingLevel(int manholeIndex)
        {
            return double.NaN;
        }
    }
}
