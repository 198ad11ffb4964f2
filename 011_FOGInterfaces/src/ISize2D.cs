/*
 * Mutable double sizes along the X and Y axes.
 */
namespace FOG.Interfaces
{
    public interface ISize2D
    {
        double SizeX { set; get; }
        double SizeY { set; get; }
    }    
}
