/*
 * Enumerates four modes a text box can be set to.
 */
using System.Windows.Forms;

namespace Registration.Controls
{	
	public enum TextBoxMode { Text, Email, Http, Password };
}
