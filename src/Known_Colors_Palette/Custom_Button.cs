/*
 * A flat button that draws its own rectangular border, in a chosen color and pen width, over the
 * base drawing, and carries an Extended_Color that callers can read back.
 */
using System.Drawing;
using System.Windows.Forms;
using KnownColorsPalette;

namespace Known_Colors_Palette {
  public class Custom_Button: Button {
    private Extended_Color custom_button_color;
    private int border_width = 0;

    public Custom_Button() {
      // Turning off the built-in flat border leaves OnPaint's rectangle as the only border.
      FlatAppearance.BorderSize = 0;
      FlatAppearance.BorderColor = Color.Black;
      FlatStyle = FlatStyle.Flat;
      border_width = 1;
    }

    //public properties
    public Extended_Color Border_Color {
      set { FlatAppearance.BorderColor = value.color; }
    }

    public int Border_Width {
      set { border_width = value; }
    }

    public Extended_Color Custom_Button_Color {
      get { return custom_button_color; }
      set { custom_button_color = value; }
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      using ( Pen pen = new Pen(FlatAppearance.BorderColor, border_width) ) {
        // One pixel is taken off each size so the right and bottom edges stay inside the control.
        e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, Size.Width - 1, Size.Height - 1));
      }
    }
  }
}
