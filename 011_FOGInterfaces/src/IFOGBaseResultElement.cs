/*
 * Names a result element and gives its caption, unit and z-order.
 */
namespace FOG.Interfaces
{
    public interface IFOGBaseResultElement
    {
        string Name { set; get; }
        string Caption { set; get; }
        string Unit { set; get; }
        int ZOrder { get; set; }
    }
}
