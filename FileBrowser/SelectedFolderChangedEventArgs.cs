/*
 * Event data for a folder selection change, derived wholly from the selected TreeNode: the node,
 * the ShellItem stored in its Tag, and that item's real path.
 */
using System;
using System.Windows.Forms;
using ShellDll;

namespace FileBrowser
{
	public class SelectedFolderChangedEventArgs : EventArgs
	{
		private TreeNode node;
		private ShellItem item;

		public SelectedFolderChangedEventArgs(TreeNode node)
		{
			this.node = node;
			// The cast requires Tag to hold a ShellItem; any other non-null type throws
			// InvalidCastException here.
			this.item = (ShellItem)node.Tag;
		}
		
		public TreeNode Node
		{
			get { return node; }
		}
	
		public ShellItem Item
		{
			get { return item; }
		}
		
		public string Path
		{
			// Computed on every read rather than stored.
			get { return ShellItem.GetRealPath(item); }
		}
	}
}
