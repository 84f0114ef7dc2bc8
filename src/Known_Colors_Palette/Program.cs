/*
 * Runs the palette as the main form on the single-threaded apartment that the clipboard needs.
 */
using System;

using System.Windows.Forms;

namespace Known_Colors_Palette {
  public static class Program {
    [STAThread]
    public static void Main() {
      Application.EnableVisualStyles();
      Application.Run(new Palette());
    }
  }
}
