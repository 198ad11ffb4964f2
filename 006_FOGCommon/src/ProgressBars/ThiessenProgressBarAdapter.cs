/*
 * Exposes an IFogProgressBar through the Thiessen progress-bar interface and the FOG cancel-check
 * interface by forwarding its members to the wrapped bar. The wrapped bar comes from the
 * constructor or is set later through the property, and it must be set before any forwarding call.
 * Dispose disposes the wrapped bar and clears the reference.
 */
using FOG.Interfaces;
using Thiessen;

namespace FOG.Common.ProgressBars
{
  public class ThiessenProgressBarAdapter : IThiessenProgressBar, FOG.Interfaces.IUserCancelValidator
  {
    public ThiessenProgressBarAdapter()
    {
    }
    public ThiessenProgressBarAdapter(IFogProgressBar internalProgressBar)
    {
      InternalProgressBar = internalProgressBar;
    }

    public IFogProgressBar InternalProgressBar { get; set; }

    /// <summary>
    /// Calling this again does nothing, because the null check skips a reference that has already
    /// been cleared.
    /// </summary>
    public void Dispose()
    {
      if (InternalProgressBar != null)
        InternalProgressBar.Dispose();
      InternalProgressBar = null;
    }

    /// <summary>
    /// Casts to IUserCancelValidator and calls its once variant, so this behaves like
    /// ValidateCanceledOnce.
    /// </summary>
    public void ValidateCanceled() { ((FOG.Interfaces.IUserCancelValidator)InternalProgressBar).ValidateCanceledOnce(); }

    public void ValidateCanceledOnce() { InternalProgressBar.ValidateCanceledOnce(); }

    public void ValidateCanceledAlways() { InternalProgressBar.ValidateCanceledAlways(); }

    #region IThiessenProgressBar Members

    public void Initialize(string message, double max) { InternalProgressBar.Initialize(message, max); }

    public void Update(string message, double max) { InternalProgressBar.Update(message, max); }

    public string Message { get { return InternalProgressBar.Message; } set { InternalProgressBar.Message = value; } }

    public double Maximum { get { return InternalProgressBar.Maximum; } }

    public void CoverRest() { InternalProgressBar.CoverRest(); }

    public void Hide() { InternalProgressBar.Hide(); }

    public void SetPosition(double position) { InternalProgressBar.SetPosition(position); }

    public void Step(double delta) { InternalProgressBar.Step(delta); }

    public void Step() { InternalProgressBar.Step(); }

    public double Position { get { return InternalProgressBar.Position; } }

    #endregion IThiessenProgressBar Members
  }
}
