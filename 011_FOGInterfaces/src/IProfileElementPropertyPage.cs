/*
 * Property page with settable flags for dataset and extent synchronization.
 */
namespace FOG.Interfaces
{
	public interface IProfileElementPropertyPage
	{
		bool SynchronizeByDataset { get; set; }
		bool SynchronizeByExtent { get; set; }
	}
}
