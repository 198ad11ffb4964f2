/*
 * Profile result element with a settable flag that marks it as a top curve.
 */
namespace FOG.Interfaces
{
    public interface IProfileOutlineCurve : IFOGBaseResultElement
    {
        bool TopCurve { set; get; }
    }
}
