/*
 * Supplies the shared frame for the measurement result panels: it stores width and height layout
 * states, paints an outlined border below a 6-pixel top margin, and offers a helper that
 * underlines a title label. Derived panels override GetResultType and the state setters and call
 * the title helper from their own paint handlers.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace ApplicationWaveForm
{
    public class MeasurementViewBase : ResultControlBase
    {
        public enum ResultAreaWidthType
        {
            Normal,
            LeftHalf,
            RightHalf,
            ResultDialog,
        }

        private IContainer components;

        public ResultAreaWidthType ResultWidthTypeState { get; protected set; }
        /// <summary>
        /// Starts at Disp4; the base setter always keeps Disp4, and derived panels override it to
        /// allow other sizes.
        /// </summary>
        public Scope.ResultAreaSizeType ResultHeightTypeState { get; protected set; }

        public MeasurementViewBase()
        {
            InitializeComponent();

            ResultWidthTypeState = ResultAreaWidthType.Normal;
            ResultHeightTypeState = Scope.ResultAreaSizeType.Disp4;

            BackColor = Color.FromArgb(255, 204, 204, 204);

            // The panel cannot take focus, and double buffering with all painting in WM_PAINT
            // reduces flicker on redraw.
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen1 = new Pen(Color.FromArgb(140, 140, 140)))
            {
                using (Pen pen2 = new Pen(Color.FromArgb(240, 240, 240)))
                {
                    // A light rectangle drawn one pixel right of and below a darker one gives the
                    // border its two-tone look. For a 200x100 panel both are 198x92, the dark one
                    // at (0,6) and the light one at (1,7).
                    e.Graphics.DrawRectangle(pen2, new Rectangle(new Point(1, 7), new Size(this.Width - 2, this.Height - 2 - 6)));
                    e.Graphics.DrawRectangle(pen1, new Rectangle(new Point(0, 6), new Size(this.Width - 2, this.Height - 2 - 6)));
                }
            }
        }

        /// <summary>
        /// Draws a 3-pixel line two pixels above the label's bottom, running from 5 to 72 pixels in
        /// from its right edge; for a label 100 wide that is x 95 to 28.
        /// </summary>
        protected void MeasurementViewBase_labelTitle_Paint(Label labelTitle, PaintEventArgs e, Color color)
        {
            using (Pen pen1 = new Pen(color))
            {
                pen1.Width = 3;
                Point startingPoint = new Point(labelTitle.Width - 5, labelTitle.Height - 2);
                Point endingPoint = new Point(labelTitle.Width - 72, labelTitle.Height - 2);

                e.Graphics.DrawLine(pen1, startingPoint, endingPoint);
            }
        }

        /// <summary>
        /// The base panel reports no measurement type; derived panels return their own.
        /// </summary>
        public virtual Scope.MeasurementType GetResultType()
        {
            return Scope.MeasurementType.None;
        }

        public virtual void SetResultWidthTypeState(ResultAreaWidthType widthType)
        {
            ResultWidthTypeState = widthType;
        }

        public virtual void SetResultHeightTypeState(Scope.ResultAreaSizeType heightType)
        {
            // Any requested height is replaced by Disp4.
            ResultHeightTypeState = Scope.ResultAreaSizeType.Disp4;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "MeasurementViewBase";
            this.ResumeLayout(false);
        }
    }
}
