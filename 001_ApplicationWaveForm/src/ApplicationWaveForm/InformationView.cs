/*
 * Shows a transparent, non-selectable panel of labels whose layout comes from InitializeComponent,
 * paints a two-tone border around it, and shows a placeholder when the amplitude level text is
 * cleared.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Drawing = System.Drawing;





namespace ApplicationWaveForm
{
    internal partial class InformationView : ResultControlBase
    {
        public InformationView()
        {

            InitializeComponent();

            // Keeps the panel from taking keyboard focus.
            this.SetStyle(ControlStyles.Selectable, false);
            this.BackColor = Color.Transparent;

        }


        protected override void OnPaint(PaintEventArgs e)
        {
            
            base.OnPaint(e);

            using (Pen pen = new Pen(Color.FromArgb(140, 140, 140)),
                        pen2 = new Pen(Color.FromArgb(240, 240, 240)))
            {


                // Draws the light rectangle one pixel in from the dark one and the same size, so
                // the two offset outlines form a bevelled edge. At 334 by 246, each rectangle is
                // 332 by 244.
                e.Graphics.DrawRectangle(pen2,
                    new Rectangle(new Point(1, 1),
                        new Size(Width - 2, Height - 2)));

                e.Graphics.DrawRectangle(pen,
                    new Rectangle(new Point(0, 0),
                        new Size(Width - 2, Height - 2)));
            }

        }


        /// <summary>
        /// Wired to TextChanged in InitializeComponent. Setting empty text swaps in the "--"
        /// placeholder, which sits at the same row.
        /// </summary>
        private void valueAmpLevelActiveCh_TextChanged(object sender, EventArgs e)
        {
            if (valueAmpLevelActiveCh.Text == String.Empty)
            {
                valueAmpLevelActiveCh.Hide();
                labelDummyAmpActiveCh.Show();
            }
            else
            {
                labelDummyAmpActiveCh.Hide();
                valueAmpLevelActiveCh.Show();
            }
        }

    }
}
