/*
 * Factory with a single method that creates the drawer for longitudinal profile elements.
 */
namespace FOG.Interfaces
{
	public interface ILongitudinalProfileDrawerFactory
	{
		ILongitudinalProfileElementsDrawer CreateElementsDrawer();
	}
}
