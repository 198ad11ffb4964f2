using System;
using System.Threading;
using FOG.Interfaces;

namespace FOG.Project.Results
{
	/// <summary>
	/// Moves through the reported times of the current simulation result. Time steps are times in
	/// seconds taken from the timing data given to Init; the animation advances by AnimationStep
	/// (or to the next reported time when no step is set) every AnimationTimerUpdateInterval, on
	/// a thread-pool timer, and stops at the last time.
	/// </summary>
	public class FogSimulationTimer : ISimulationTimer
	{
		#region constructor

		public FogSimulationTimer()
		{
			AnimationTimerUpdateInterval = TimeSpan.FromSeconds(1);
			AnimationStep = TimeSpan.Zero;
		}

		#endregion

		#region animation

		public TimeSpan AnimationTimerUpdateInterval { get; set; }

		public TimeSpan AnimationStep { get; set; }

		public bool IsAnimationMode
		{
			get { return m_animationTimer != null; }
		}

		public void RunTimeAnimation()
		{
			if (IsAnimationMode || null == m_timingData)
				return;
			m_animationTimer = new FogSingleStepTimer();
			m_animationTimer.Start(AnimationTimerUpdateInterval, OnAnimationStep);
		}

		public void StopTimeAnimation()
		{
			var timer = m_animationTimer;
			m_animationTimer = null;
			if (timer != null && timer.IsInitialized)
				timer.Stop();
		}

		private void OnAnimationStep(object state)
		{
			// A tick that arrives after the animation has been stopped is dropped.
			if (!Monitor.TryEnter(m_stepLock))
				return;
			try
			{
				if (!IsAnimationMode)
					return;
				long nextTime = AnimationStep > TimeSpan.Zero
					? CurrentTimeStep + (long)AnimationStep.TotalSeconds
					: m_timingData.GetNextTime(CurrentTimeStep);
				if (nextTime >= LastTimeStep)
				{
					StopTimeAnimation();
					nextTime = LastTimeStep;
				}
				CurrentTimeStep = nextTime;
			}
			finally
			{
				Monitor.Exit(m_stepLock);
			}
		}

		#endregion

		#region time steps

		public int TimeStepCount
		{
			get { return null == m_timingData ? 0 : m_timingData.StepCount; }
		}

		public long TimeStep
		{
			get { return null == m_timingData ? 0 : m_timingData.ImpliedStep; }
		}

		public long FirstTimeStep
		{
			get { return null == m_timingData ? 0 : m_timingData.StartTime; }
		}

		public long LastTimeStep
		{
			get { return null == m_timingData ? 0 : m_timingData.EndTime; }
		}

		/// <summary>
		/// Setting it raises CurrentTimeStepChanged, also when the value does not change.
		/// </summary>
		public long CurrentTimeStep
		{
			get { return m_currentTimeStep; }
			set
			{
				m_currentTimeStep = value;
				OnCurrentTimeStepChanged();
			}
		}

		public string CurrentTimeStepAsString
		{
			get { return null == m_timingData ? string.Empty : m_timingData.ToString(CurrentTimeStep); }
		}

		public long CurrentTimeStepAsSeconds
		{
			get { return CurrentTimeStep; }
			set { CurrentTimeStep = value; }
		}

		public event ChangeCurrentTimeStep CurrentTimeStepChanged;

		private void OnCurrentTimeStepChanged()
		{
			var handler = CurrentTimeStepChanged;
			if (handler != null)
				handler(m_currentTimeStep);
		}

		public void GoToFirstTimeStep()
		{
			CurrentTimeStep = FirstTimeStep;
		}

		/// <summary>
		/// Stays on the first time when there is no earlier one.
		/// </summary>
		public void GoToPreviousTimeStep()
		{
			if (null == m_timingData)
				return;
			CurrentTimeStep = Math.Max(m_timingData.GetPreviousTime(CurrentTimeStep), FirstTimeStep);
		}

		/// <summary>
		/// Stays on the last time when there is no later one.
		/// </summary>
		public void GoToNextTimeStep()
		{
			if (null == m_timingData)
				return;
			CurrentTimeStep = Math.Min(m_timingData.GetNextTime(CurrentTimeStep), LastTimeStep);
		}

		public void GoToLastTimeStep()
		{
			CurrentTimeStep = LastTimeStep;
		}

		#endregion

		#region methods

		/// <summary>
		/// Stops a running animation and moves to the first reported time.
		/// </summary>
		public void Init(ISimulationTimingData simulationTimingData, bool invokeCurrentTimeStepChange)
		{
			StopTimeAnimation();
			m_timingData = simulationTimingData;
			m_currentTimeStep = FirstTimeStep;
			if (invokeCurrentTimeStepChange)
				OnCurrentTimeStepChanged();
		}

		/// <summary>
		/// A time after the last reported time maps to the last one, a time before the first to
		/// the first one.
		/// </summary>
		public long GetNearestReportedTime(long time)
		{
			if (null == m_timingData || m_timingData.StepCount == 0)
				return time;
			var index = m_timingData.GetNearestIndex(time);
			if (index < 0)
				return time > FirstTimeStep ? LastTimeStep : FirstTimeStep;
			return m_timingData.GetTime(index);
		}

		#endregion

		#region fields

		private readonly object m_stepLock = new object();
		private ISimulationTimingData m_timingData;
		private long m_currentTimeStep;
		private FogSingleStepTimer m_animationTimer;

		#endregion
	}
}
