/*
 * Closes a bound dialog with a Cancel result whenever the repository reports that the current
 * project changed. Initialialize stores the repository and subscribes to its event. Dispose
 * unsubscribes, while finalization only drops the references.
 */
using System;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI
{
	public class CloseOnProjectChangedMediator : IDisposable
	{
		ICalveNiaRepository m_repository;
		#region Properties
		public Form Dialog { get; set; }
		#endregion

		~CloseOnProjectChangedMediator()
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
		/// DialogResult is set to Cancel before Close, so a caller waiting on ShowDialog sees the
		/// dialog as cancelled.
		/// </summary>
		void CurrentProjectChanged()
		{
			Dialog.DialogResult = DialogResult.Cancel;
			Dialog.Close();
		}

		#region Disposable
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The event is unbound only when disposing is true, because the finalizer passes false.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnbindCurrentProjectChangedEvent();
				GC.SuppressFinalize(this);
			}
			
			m_repository = null;
			Dialog = null;
		}
		#endregion
	}
}
