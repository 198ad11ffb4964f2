/*
 * Restricts area configurations to the single area object class, reusing its Gips7Classes number.
 */
namespace Gips.Interface
{
    public enum EAreaConfigObjekttyp
    {  
         FlaecheDO = (short)Gips7Classes.FlaecheDO             // 13
    }
}
