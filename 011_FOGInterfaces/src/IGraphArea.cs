using System.Collections.Generic;

namespace FOG.Interfaces
{
	/// <summary>
	/// Base interface for any rectangle area on drawing surface
	/// </summary>
	public interface IGraphArea: IResizableArea
	{
		/// <summary>
		/// Lets know whether we need resize this area
		/// </summary>
		bool IsNeedResize { get;  set; }

		/// <summary>
		/// Lets know whether we need redraw this area
		/// </summary>
		bool IsNeedRedraw { get; set; }

		/// <summary>
		/// Lets know whether child area need redraw
		/// </summary>
		bool IsChildNeedRedraw { get; }

		/// <summary>
		/// Recomputes IsChildNeedRedraw from the child areas, so call it after a child's flag
		/// changes.
		/// </summary>
		void CheckIfChildrenNeedRedraw();

		/// <summary>
		/// Gets some graph area child areas
		/// </summary>
		List<IGraphArea> ChildAreas { get; }

		/// <summary>
		/// Gets or sets the graph area parent area
		/// </summary>
    IGraphArea ParentArea { get; set; }

		/// <summary>
		/// The main draw method
		/// </summary>
		/// <param name="simpleDrawer">Instance of the interface which allows draw graph area and all child areas.</param>
		void Draw(ISimpleDrawer simpleDrawer);
  }
}
