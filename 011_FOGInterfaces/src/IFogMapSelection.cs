/*
 * Takes map-tool input for a selection: mouse, double click and key events, plus a break and a
 * Refresh given an integer hdc.
 */
namespace FOG.Interfaces
{
  public interface IFogMapSelection
  {
    void BreakSelect();

    void OnMouseDown(int button, int shift, int x, int y);
    
    void OnMouseMove(int button, int shift, int x, int y);
    
    void OnMouseUp(int button, int shift, int x, int y);
    
    void OnDblClick();
    
    void OnKeyDown(int keyCode, int shift);
    
    void Refresh(int hdc);
  }
}
