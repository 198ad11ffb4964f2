/*
 * Counts nested silencing requests. Each SilenceEvents token adds one when it is created and
 * subtracts one when it is disposed, and AreEventsAllowed is true only while the count is zero.
 */
using System;

namespace FOG.Common
{
	public sealed class EventSilencer
	{
		private sealed class EventsSilencerTransaction : IDisposable
		{
			private EventSilencer m_parent;

			public EventsSilencerTransaction(EventSilencer parent)
			{
				m_parent = parent;
				m_parent.AllowEvents = false;
			}

			public void Dispose()
			{
				m_parent.AllowEvents = true;
			}
		}

		private int m_skipDrawingRequestsCount;

		public IDisposable SilenceEvents()
		{
			return new EventsSilencerTransaction(this);
		}

		public bool AreEventsAllowed
		{
			get { return AllowEvents; }
		}

		private bool AllowEvents
		{
			get
			{
				// A count driven below zero is reset to zero when read, so events then count as
				// allowed.
				if (m_skipDrawingRequestsCount < 0)
					m_skipDrawingRequestsCount = 0;
				return m_skipDrawingRequestsCount < 1;
			}
			set
			{
				if (value)
				{
					m_skipDrawingRequestsCount--;
					return;
				}
				m_skipDrawingRequestsCount++;
			}
		}
	}
}
