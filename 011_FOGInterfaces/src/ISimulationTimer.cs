/*
 * Moves through simulation time. Init binds the timer to timing data and takes a flag about
 * raising the step change event. The current step is set directly or moved to the first, previous,
 * next or last step, and CurrentTimeStepChanged passes the new step as a long. An animation with
 * TimeSpan interval and step can be started and stopped, and GetNearestReportedTime maps any time
 * onto a reported time.
 */
using System;

namespace FOG.Interfaces
{
    public delegate void ChangeCurrentTimeStep(long newTimeStep);
    public interface ISimulationTimer
    {
        #region Members

        TimeSpan AnimationTimerUpdateInterval { set; get; }
        TimeSpan AnimationStep { set; get; }

        Boolean IsAnimationMode { get; }

        void RunTimeAnimation();

        void StopTimeAnimation();

        Int32 TimeStepCount { get; }
        Int64 TimeStep { get; }
        Int64 FirstTimeStep { get; }

        Int64 CurrentTimeStep { set; get; }

        Int64 LastTimeStep { get; }

        String CurrentTimeStepAsString { get; }

        Int64 CurrentTimeStepAsSeconds { set; get; }

        event ChangeCurrentTimeStep CurrentTimeStepChanged;

        void GoToFirstTimeStep();
        void GoToPreviousTimeStep();
        void GoToNextTimeStep();
        void GoToLastTimeStep();

        #endregion

        #region Methods

        void Init(ISimulationTimingData simulationTimingData, Boolean invokeCurrentTimeStepChange);

        Int64 GetNearestReportedTime(Int64 time);

        #endregion
    }
}
