/*
 * Local unique-id counterpart with the same three excluded class types, marked IsGlobal = false;
 * change both lists together to keep the validators alike.
 */
using FOG.Project.Validation;
using FOG.Project.Validation.Layers;

namespace FOG.Project.DorneTia.Validation.Layers
{
    [FogUniqueIdValidator(IsGlobal = false)]
    class HeNotUniqueLocalIdValidator : FogNotUniqueLocalIdValidator
    {
        protected override bool IsUnsupportedElement(FOG.Interfaces.IFogElement element)
        {
            return element.ClassType == FOG.Interfaces.ObjectClassType.None ||
                   element.ClassType == FOG.Interfaces.ObjectClassType.ElementEditor ||
                   element.ClassType == FOG.Interfaces.ObjectClassType.Measurement;
        }
    }
}
