/*
 * A base user control that, when a subclass calls Decorate, adds a background picture and moves
 * chosen child controls of a container onto it, making their backgrounds transparent unless their
 * Tag says otherwise. Blink flashes a control's text colour through a BlinkTimer, and the timer
 * field doubles as a busy flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using YoutubeGrabber.Properties;
using System.Collections.Generic;

namespace YoutubeGrabber
{
	public class CommonForm : UserControl
	{
		private PictureBox background;
		private BlinkTimer timer;

		public CommonForm()
		{
		}

		protected void Decorate(Control where)
		{
			AddBackground();

			List<Type> types = new List<Type>();
			types.Add(typeof(Label));
			types.Add(typeof(LinkLabel));
			types.Add(typeof(PictureBox));
			types.Add(typeof(GroupBox));
			types.Add(typeof(Button));
			types.Add(typeof(RadioButton));

			// The controls are collected first because setting Parent removes each one from
			// where.Controls, which would change that collection during the loop.
			List<Control> controls = new List<Control>();
			foreach (Control control in where.Controls)
			{
				// Background is itself a PictureBox, so without this skip it would be made a child
				// of itself when where is this control.
				if (control == background)
					continue;
				// The match is on the exact type, so subclasses of these types are left alone.
				if (types.Contains(control.GetType()))
					controls.Add(control);
			}

			foreach (Control control in controls)
			{
				// если Tag равен NotDecorate, то фон не может быть прозрачным
				if (control.Tag == null || control.Tag.ToString() != "NotDecorate")
				{
					control.BackColor = Color.Transparent;
				}
				control.Parent = background;
			}
		}

		public void Blink(Control control)
		{
			// While a blink is running, later calls do nothing until the tick handler clears the
			// field.
			if (timer != null)
				return;

			timer = new BlinkTimer(control);
			timer.Interval = 100;
			timer.Tick += new EventHandler(BlinkTimer_Tick);
			timer.Start();
		}

		private void BlinkTimer_Tick(object sender, EventArgs e)
		{
			timer.BlinkCount ++;
			// Ticks come every 100 ms and toggle the colour until the count passes BlinkCountMax.
			// Then the original colour is restored and the field is cleared so Blink can start
			// again.
			if (timer.BlinkCount > timer.BlinkCountMax)
			{
				timer.Stop();
				timer.Control.ForeColor = timer.OwnColor;
				timer = null;
			}
			else
				timer.Control.ForeColor = timer.Control.ForeColor == timer.BlinkColor ? timer.OwnColor : timer.BlinkColor;
		}

		private void AddBackground()
		{
			background = new PictureBox();
			background.Image = Resources.background;
			background.Location = new Point(0, 0);
			background.Name = "background";
			background.Size = new Size(308, 468);
			background.TabIndex = 0;
			background.TabStop = false;
			Controls.Add(background);
		}
	}
}
