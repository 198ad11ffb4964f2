/*
 * Declares a disposable interpreter of WinForms control events: a test of whether it can handle a
 * control, a subscribe call that takes a control strategy, a switch to ignore change events, and
 * two events it raises.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events {
	public interface IControlEventInterpreter : IDisposable {
		string Name { get; }

		bool IgnoreAllChangeEvents { get; set; }


		bool CanHandle( Control control );

		void SubscribeToChangeEvent( FogDataControlStrategy controlStrategy );


		event EventHandler DataChanged;

		event EventHandler AdditionalEditorRequested;

	}
}
