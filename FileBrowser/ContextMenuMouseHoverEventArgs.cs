/*
 * Event data carrying one string about a context menu item, exposed read-only.
 */
using System;

namespace FileBrowser
{
	public class ContextMenuMouseHoverEventArgs : EventArgs
	{
		string info;
		public ContextMenuMouseHoverEventArgs(string info)
		{
			this.info = info;
		}
		public string ContextMenuItemInfo
		{
			get { return info; }
		}
	}
}
