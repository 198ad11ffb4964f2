/*
 * Numbered identifiers for two application data roots, valued 1 and 2.
 */
namespace ProjectUpdater
{
	public enum ApplicationDataRoot
	{
		Galrovel = 1,
		Evdania = 2
	}
}
