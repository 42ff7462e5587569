/*
 * Holds the state for making a Windows Forms control blink, as a timer subclass. It keeps the
 * control and the foreground color that control had at construction. It also keeps a fixed
 * orange-red blink color and a counter capped at six. No switching between the colors happens
 * here: the counter is changed through its public setter.
 */
using System.Windows.Forms;
using System.Drawing;

namespace YoutubeGrabber
{
    class BlinkTimer : System.Windows.Forms.Timer
    {
        private Color  blinkColor    = Color.OrangeRed;
        private int    blinkCount;
        private int    blinkCountMax = 6;
        private Color  ownColor;
        private Control control;

        public BlinkTimer(Control control)
        {
            // Read once here, so OwnColor keeps the color from construction time even if the
            // control's ForeColor changes later.
            this.ownColor = control.ForeColor;
            this.control = control;
        }

        public Control Control
        {
            get
            {
                return this.control;
            }            
        }

        public Color OwnColor
        {
            get
            {
                return this.ownColor;
            }
        }

        public Color BlinkColor
        {
            get
            {
                return this.blinkColor;
            }
        }

        public int BlinkCount
        {
            get
            {
                return this.blinkCount;
            }
            set
            {
                // No bound is enforced, so the count can exceed BlinkCountMax or go negative.
                this.blinkCount = value;
            }
        }

        public int BlinkCountMax
        {
            get
            {
                return this.blinkCountMax;
            }
        }
    }
}
