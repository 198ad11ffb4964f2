/*
 * Disposable, cancelable progress bar. It is started with a message and a maximum, moved by
 * position or by steps, and split among subtasks by count or by weights, for example
 * PrepareWeightedTaskSharing(1, 3).
 */
using System;

namespace FOG.Interfaces
{
    public interface IFogProgressBar : IDisposable, ITrackCancelProvider, IUserCancelValidator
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

        void PrepareSimpleTaskSharing(int tasksCount);
        void PrepareWeightedTaskSharing(params int[] weights);

        IFogProgressBar CreateShareCoverer();
    }
}
