/*
 * Clicks a bound cancel button whenever the repository reports that the current project changed.
 * Initialialize stores the repository and subscribes to its event. Dispose unsubscribes again,
 * while finalization only drops the references.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI
{
	public class CancelOnProjectChangedMediator : IDisposable
	{
		ICalveNiaRepository m_repository;
		#region Properties
		public Button CancelButton { get; set; }
		#endregion

		~CancelOnProjectChangedMediator()
		{
			Dispose(false);
		}

		public void Initialialize(ICalveNiaRepository repository)
		{
			m_repository = repository;
			BindCurrentProjectChangedEvent();
		}

		protected void BindCurrentProjectChangedEvent()
		{
			m_repository.OnCurrentProjectChanged += CurrentProjectChanged;
		}

		protected void UnbindCurrentProjectChangedEvent()
		{
			try
			{
				m_repository.OnCurrentProjectChanged -= CurrentProjectChanged;
			}
			catch
			{ }
		}

		/// <summary>
		/// PerformClick raises the button's Click event, so the form's existing cancel handling
		/// runs as if the user had pressed the button.
		/// </summary>
		void CurrentProjectChanged()
		{
			CancelButton.PerformClick();
		}

		#region Disposable
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// When this runs from the finalizer, disposing is false and the event is not unbound. Both
		/// paths clear the repository and button references.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnbindCurrentProjectChangedEvent();
				GC.SuppressFinalize(this);
			}

			m_repository = null;
			CancelButton = null;
		}
		#endregion
	}
}
