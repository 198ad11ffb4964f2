/*
 * Declares a named validation definition with text and a configurability flag.
 */
namespace FOG.Interfaces
{
    public interface IFogAnyValidationDefinition
    {
        string Name { get; set; }
        string Text { get; set; }
        
        bool IsConfigurable { get; }
    }
}
