using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Registration.Controls
{
    /// <summary>
    /// Text box that knows what its text must be (Mode) and whether it must be filled in.
    /// </summary>
    public class UTextBox : TextBox, IRequiredControl
    {
        private TextBoxMode mode = TextBoxMode.Text;
        private bool required;
        private bool filled;

        public TextBoxMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public bool Required
        {
            get { return required; }
            set { required = value; }
        }

        /// <summary>
        /// True while the box holds text other than blanks.
        /// </summary>
        public bool Filled
        {
            get { return filled; }
            set { filled = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            filled = Text.Trim() != "";
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Throws a FormatException when the text does not fit the mode. An empty box passes.
        /// </summary>
        public void Validate()
        {
            string text = Text.Trim();
            if (text == "")
                return;
            if (mode == TextBoxMode.Email && !Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$"))
                throw new FormatException("Invalid e-mail address.");
            if (mode == TextBoxMode.Http && !Uri.IsWellFormedUriString(text, UriKind.Absolute))
                throw new FormatException("Invalid address.");
        }
    }
}
