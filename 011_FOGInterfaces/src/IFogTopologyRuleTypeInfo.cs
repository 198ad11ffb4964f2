/*
 * Describes a rule type by name and description, and creates new rules of that type.
 */
namespace FOG.Interfaces
{
    public interface IFogTopologyRuleTypeInfo
    {
        string Name { get; }
        string Description { get; }
        FogTopologyRuleType Type { get; }
        IFogTopologyRule CreateRule();
        bool IsValid { get; }
    }
}
