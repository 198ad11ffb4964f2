namespace Thiessen
{
    /// <summary>
    /// Progress display the engine reports to; the host adapts its own bars to it.
    /// </summary>
    public interface IThiessenProgressBar
    {
        void Initialize(string message, double max);

        void Update(string message, double max);

        string Message { get; set; }

        double Maximum { get; }

        void CoverRest();

        void Hide();

        void SetPosition(double position);

        void Step(double delta);

        void Step();

        double Position { get; }
    }
}
