/*
 * Carries one settable flag saying whether construction needs customization.
 */
namespace FOG.Interfaces
{
    public interface IFogConnectionPointConstructionParameters
    {
        bool NeedCustomize { get; set; }
    }
}
