/*
 * Paints GDI+ bitmaps: gradient push-button faces for the disabled, up and down states, channel
 * buttons and swatches, and text frames drawn over an existing background. The three button-state
 * methods only choose a ColorBlend and an outline color. They hand these to DrawButtonImage, which
 * fills and strokes the rounded outline from DrawRoundedRectanglePath. Methods that take a Bitmap
 * draw onto it in place and return the same instance. Several are extension methods, so calls can
 * be chained.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ApplicationWaveForm
{
  static internal class ScopeDrawing
  {
    static public Bitmap DrawDisableButtonImage(
      Size size)
    {
      ColorBlend buttonGradient = new ColorBlend();
      // GDI+ requires Positions and Colors to have equal counts, starting at 0 and ending at 1;
      // here the shade runs from the control color through gray 190 at 0.65 to lighter grays at
      // the bottom.
      buttonGradient.Positions = new float[] { 0.0f, 0.65f, 0.75f, 1.0f };
      buttonGradient.Colors = new Color[] {
          SystemColors.Control, Color.FromArgb(190, 190, 190),
          Color.LightGray, Color.FromArgb(200, 200, 200) };
      return DrawButtonImage(size, buttonGradient, Color.DimGray);
    }
    static public Bitmap DrawEnableButtonUpImage(
      Size size)
    {
      ColorBlend buttonGradient = new ColorBlend();
      // Control color at the top, gray 190 at 70% of the height and Silver at the bottom, with a
      // black outline.
      buttonGradient.Positions = new float[] { 0.0f, 0.7f, 1.0f };
      buttonGradient.Colors = new Color[] {
        SystemColors.Control, Color.FromArgb(190, 190, 190), Color.Silver};

      return DrawButtonImage(size, buttonGradient, Color.Black);
    }

    static public Bitmap DrawEnableButtonDownImage(Size size)
    {
      ColorBlend buttonGradient = new ColorBlend();
      // The pressed face is darkest at mid-height (DimGray at 0.5) and Gray at both edges.
      buttonGradient.Positions = new float[] { 0.0f, 0.5f, 1.0f };
      buttonGradient.Colors = new Color[] {
          Color.Gray, Color.DimGray, Color.Gray};
      return DrawButtonImage(size, buttonGradient, Color.Black);
    }

    /// <summary>
    /// Changes the given bitmap and returns it. The fixed 175 by 90 frame is centered using integer
    /// division, so a 400 by 300 bitmap puts its corner at (112, 105).
    /// </summary>
    static public Bitmap DrawNotExistChannelBackgroundImage(
      Bitmap backgroundImage)
    {
      int rectWidth = 175;
      int rectHeight = 90;
      int fontSize = 60;
      int rectFlameSize = 5;
      string message = "None";
      using (Graphics g = Graphics.FromImage(backgroundImage))
      {
        // draw rectangle.
        Rectangle rect = new Rectangle(
          (backgroundImage.Width - rectWidth) / 2,
          (backgroundImage.Height - rectHeight) / 2,
          rectWidth,
          rectHeight);
        using (Pen redPen =
          new Pen(Color.Orange, rectFlameSize))
        {
          g.DrawRectangle(redPen, rect);
        }
        // draw character.
        Font font =
          new Font("Times New Roman", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
        StringFormat stringFormat = new StringFormat();
        stringFormat.Alignment = StringAlignment.Center;
        stringFormat.LineAlignment = StringAlignment.Center;

        using (Brush fontColor = new SolidBrush(Color.Orange))
        {
           g.DrawString(message, font, fontColor, rect, stringFormat);
        }
      }
      return backgroundImage;
    }

    static public Bitmap DrawChannelNameBackgroundImage(
      Bitmap backgroundImage, Scope.Channel channel, Scope.ReferenceEqualizer equalized, Color color)
    {
      int fontSize = 32;
      int rectFlameSize = 3;
      // Any value other than ReferenceEqualizer.On is labelled "Base".
      string messageEqualizer = equalized == Scope.ReferenceEqualizer.On ? "Equalized" : "Base";
      string message = string.Format("Ch {0} - {1}", channel.ToString(), messageEqualizer);
      using (Graphics g = Graphics.FromImage(backgroundImage))
      {
        // write character.
        using (Pen pen = new Pen(color, rectFlameSize))
        {
          Font font =
            new Font("Arial", fontSize, FontStyle.Regular, GraphicsUnit.Pixel);

          // draw rectangle.
          int rectWidth = g.MeasureString(message, font).ToSize().Width + 5;
          int rectHeight = g.MeasureString(message, font).ToSize().Height + 5;
          // The frame is the measured text plus 5 px, centered horizontally, with its bottom 2 px
          // above the bitmap's bottom; a 42 px tall frame on a 200 px bitmap starts at y = 156.
          Rectangle rect = new Rectangle(
            (backgroundImage.Width - rectWidth) / 2,
            (backgroundImage.Height - rectHeight) - 2,
            rectWidth,
            rectHeight);
          g.DrawRectangle(pen, rect);
          StringFormat stringFormat = new StringFormat();
          stringFormat.Alignment = StringAlignment.Center;
          stringFormat.LineAlignment = StringAlignment.Center;

          using (Brush fontColor = new SolidBrush(color))
          {
            g.DrawString(message, font, fontColor, rect, stringFormat);
          }
        }
      }
      return backgroundImage;
    }

    /// <summary>
    /// Same orange frame and text as DrawNotExistChannelBackgroundImage, but the frame is sized
    /// from the measured message and centered both ways.
    /// </summary>
    static public Bitmap DrawStringBackgroundImage(
      Bitmap backgroundImage, string message)
    {
      int fontSize = 60;
      int rectFlameSize = 5;

      using (Graphics g = Graphics.FromImage(backgroundImage))
      {
        using (Pen redPen =
          new Pen(Color.Orange, rectFlameSize))
        {
          // draw character.
          Font font =
            new Font("Times New Roman", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
          // draw rectangle.
          int rectWidth = g.MeasureString(message, font).ToSize().Width + 5;
          int rectHeight = g.MeasureString(message, font).ToSize().Height + 5;
          Rectangle rect = new Rectangle(
            (backgroundImage.Width - rectWidth) / 2,
            (backgroundImage.Height - rectHeight) / 2,
            rectWidth,
            rectHeight);
          g.DrawRectangle(redPen, rect);
          StringFormat stringFormat = new StringFormat();
          stringFormat.Alignment = StringAlignment.Center;
          stringFormat.LineAlignment = StringAlignment.Center;

          using (Brush fontColor = new SolidBrush(Color.Orange))
          {
            g.DrawString(message, font, fontColor, rect, stringFormat);
          }
        }
      }
      return backgroundImage;
    }

    /// <summary>
    /// Fills the rounded outline with a vertical gradient from the control color at the top to
    /// color at the bottom, then strokes it in flameColor; pixels outside the outline keep their
    /// content.
    /// </summary>
    static public Bitmap DrawChannelButtonImage(
      this Bitmap bitmap, Color color, Color flameColor)
    {
      using (Graphics g = Graphics.FromImage(bitmap))
      {
        using (LinearGradientBrush b = new LinearGradientBrush(
          g.VisibleClipBounds,
          SystemColors.Control,
          color,
          LinearGradientMode.Vertical))
        {
          GraphicsPath path = DrawRoundedRectanglePath(bitmap.Size);
          g.FillPath(b, path);
          using (Pen blackPen = new Pen(flameColor))
          {
            g.DrawPath(blackPen, path);
          }
        }
      }
      return bitmap;
    }
    static public Bitmap DrawChannelButtonImage(
      System.Drawing.Size size, Color color)
    {
      // Starts from a new, transparent bitmap and uses a black outline.
      return DrawChannelButtonImage(new Bitmap(size.Width, size.Height), color, Color.Black);
    }
    static Bitmap DrawButtonImage(
      Size size,
      ColorBlend buttonGradient,
      Color flameColor)
    {
      Bitmap bmp = new Bitmap(size.Width, size.Height);
      using (Graphics g = Graphics.FromImage(bmp))
      {
        // These two colors are placeholders; setting InterpolationColors replaces them with
        // buttonGradient.
        using (LinearGradientBrush b = new LinearGradientBrush(
          g.VisibleClipBounds,
          SystemColors.Control,
          Color.Gray,
          LinearGradientMode.Vertical))
        {
          GraphicsPath path = DrawRoundedRectanglePath(bmp.Size);
          b.InterpolationColors = buttonGradient;
          g.FillPath(b, path);
          g.DrawPath(new Pen(flameColor), path);
        }
      }
      return bmp;
    }
    /// <summary>
    /// A 2 by 2 rectangle outline covers 3 by 3 pixels from x = width - 7, y = 3. Control-colored
    /// lines then paint over its middle column and middle row, leaving its four corners in
    /// symbolColor; for a 20 px wide bitmap the frame spans x 13 to 15 and y 3 to 5.
    /// </summary>
    static Bitmap DrawSelectButtonSymbol(
      this Bitmap bitmap, Color symbolColor)
    {

      using (Graphics g = Graphics.FromImage(bitmap))
      {
        using (Pen penFrame = new Pen(symbolColor, 1.0f))
        {
          g.DrawRectangle(penFrame, bitmap.Width - 7, 3, 2, 2);
        }
        using (Pen penBkg = new Pen(SystemColors.Control, 1.0f))
        {
          g.DrawLine(penBkg, bitmap.Width - 6, 3, bitmap.Width - 6, 6);
          g.DrawLine(penBkg, bitmap.Width - 7, 4, bitmap.Width - 4, 4);
        }
      }
      return bitmap;

    }
    static public Bitmap DrawSelectButtonSymbol(
      this Bitmap bitmap)
    {
      return DrawSelectButtonSymbol(bitmap, Color.Black);
    }
    /// <summary>
    /// Dimmed variant of the same mark.
    /// </summary>
    static public Bitmap DrawDisableSelectButtonSymbol(
      this Bitmap bitmap)
    {
      return DrawSelectButtonSymbol(bitmap, Color.DimGray);
    }

    /// <summary>
    /// Width and height drop by 1 so the stroke lands on the last pixel column and row. Each
    /// AddBezier draws one 3 px corner, GraphicsPath joins consecutive corners inside the figure
    /// with straight edges, and CloseFigure adds the left edge. For 20 by 10, the corners run
    /// (0,3)-(3,0), (16,0)-(19,3), (19,6)-(16,9) and (3,9)-(0,6).
    /// </summary>
    static GraphicsPath DrawRoundedRectanglePath(Size size)
    {
      GraphicsPath gp = new GraphicsPath();
      float _originX = 0.0f;
      float _originY = 0.0f;
      float _radius = 3;
      float width = size.Width - 1;
      float height = size.Height - 1;
      float factor = (float)(0.5522847466666668 * _radius);  // Bezier control point offset for a quarter circle
      gp.StartFigure();
      gp.AddBezier(_originX, _originY + _radius, _originX, _originY + _radius - factor, _originX + _radius - factor, _originY, _originX + _radius, _originY);
      gp.AddBezier(_originX + width - _radius, _originY, _originX + width - _radius + factor, _originY, _originX + width, _originY + _radius - factor, _originX + width, _originY + _radius);
      gp.AddBezier(_originX + width, _originY + height - _radius, _originX + width, _originY + height - _radius + factor, _originX + width - _radius + factor, _originY + height, _originX + width - _radius, _originY + height);
      gp.AddBezier(_originX + _radius, _originY + height, _originX + _radius - factor, _originY + height, _originX, _originY + height - _radius + factor, _originX, _originY + height - _radius);
      gp.CloseFigure();
      return gp;
    }

    /// <summary>
    /// Same gradient as DrawChannelButtonImage, but over the full square rectangle and with no
    /// outline.
    /// </summary>
    static public Bitmap DrawChannelPictImage(
      this Bitmap bitmap, Color color)
    {
      using (Graphics g = Graphics.FromImage(bitmap))
      {
        using (LinearGradientBrush b = new LinearGradientBrush(
          g.VisibleClipBounds,
          SystemColors.Control,
          color,
          LinearGradientMode.Vertical))
        {
          GraphicsPath path = DrawRectanglePath(bitmap.Size);
          g.FillPath(b, path);
        }
      }
      return bitmap;
    }
    static public Bitmap DrawChannelPictImage(
      System.Drawing.Size size, Color color)
    {
      return DrawChannelPictImage(new Bitmap(size.Width, size.Height), color);
    }

    static GraphicsPath DrawRectanglePath(Size size)
    {
      GraphicsPath gp = new GraphicsPath();
      // Uses the full size, not size minus 1, because this path is only filled, never stroked.
      var rectangle = new Rectangle { Height = size.Height, Width = size.Width };
      gp.StartFigure();
      gp.AddRectangle(rectangle);
      gp.CloseFigure();
      return gp;
    }
  }
}
