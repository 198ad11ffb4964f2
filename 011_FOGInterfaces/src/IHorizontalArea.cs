/*
 * An area that reports the height it needs, measured with the given drawer.
 */
namespace FOG.Interfaces
{
	public interface IHorizontalArea
	{
		int GetRequiredHeight(ISimpleDrawer simpleDrawer);
	}
}
