/*
 * Event data for a drop: the ShellAPI.MK mouse-button flags and the control the drag started from,
 * both fixed at construction and exposed read-only.
 */
using System;
using ShellDll;
using System.Windows.Forms;

namespace FileBrowser
{
	class DropEventArgs : EventArgs
	{
		ShellAPI.MK mouseButtons;
		Control dragStartControl;

		public DropEventArgs(ShellAPI.MK mouseButtons, Control dragStartControl)
		{
			this.mouseButtons = mouseButtons;
			this.dragStartControl = dragStartControl;
		}

		public ShellAPI.MK MouseButtons
		{
			get { return mouseButtons; }
		}

		public Control DragStartControl
		{
			get { return dragStartControl; }
		}
	}
}
