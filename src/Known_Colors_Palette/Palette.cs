/*
 * Builds a window of colour buttons for the non-system named colours, sorted by hue, saturation,
 * lightness and name, and keeps four string options that are chosen from menus. Clicking a button
 * marks it as selected and copies its colour to the clipboard in the chosen format. Under the
 * Click option the click also opens the metrics page; otherwise the page opens from the File menu.
 * The page is HTML built from the panel's buttons in panel order, each compared with the selected
 * colour by the chosen equation. The options are read from RegistryHelper in the constructor,
 * before any control exists, and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using KnownColorsPalette;

namespace Known_Colors_Palette {
  /// <summary>
  /// The main window: a button for each named colour, which copies the colour to the clipboard, and
  /// the metrics of every colour against the selected one. The options are kept by RegistryHelper.
  /// </summary>
  public class Palette: Form {
    private ToolStripMenuItem clipboard_format_ToolStripMenuItem;
    private ToolStripMenuItem cursor_shape_ToolStripMenuItem;
    private ToolStripMenuItem difference_equation_ToolStripMenuItem;
    private ToolStripMenuItem exit_ToolStripMenuItem;
    private ToolStripMenuItem file_ToolStripMenuItem;
    private FlowLayoutPanel flow_layout_panel;
    private MenuStrip menu_strip;
    private ToolStripMenuItem metrics_ToolStripMenuItem;
    private ToolStripMenuItem metrics_when_ToolStripMenuItem;
    private ToolStripMenuItem options_ToolStripMenuItem;
    private ToolStripSeparator tool_strip_separator1;
    private ToolTip tool_tip;

    /// <summary>
    /// Used in two places: restore_options in the constructor and save_options when the form
    /// closes.
    /// </summary>
    private RegistryHelper registry_helper = new RegistryHelper();
    /// <summary>
    /// Null until the first colour click. difference and metrics_html dereference it, so they may
    /// run only after a click, which is why the Metrics item starts disabled.
    /// </summary>
    private Custom_Button selected_button;

    //options
    private string clipboard_format = String.Empty;
    /// <summary>
    /// Each option holds the text of one of its menu items, and the switches below compare against
    /// those exact texts, so a value matching no case falls to that switch's default branch.
    /// </summary>
    private string cursor_shape = String.Empty;
    private string difference_equation = String.Empty;
    private string metrics_when = String.Empty;

    /// <summary>
    /// The panel is added before the menu strip so that, with Fill docking, the panel takes only the
    /// space the top-docked menu leaves.
    /// </summary>
    private void initialize_palette() {
      flow_layout_panel = new FlowLayoutPanel();
      tool_tip = new ToolTip();

      menu_strip = new MenuStrip();

      file_ToolStripMenuItem = new ToolStripMenuItem("&File");
      metrics_ToolStripMenuItem = new ToolStripMenuItem("&Metrics...");
      tool_strip_separator1 = new ToolStripSeparator();
      exit_ToolStripMenuItem = new ToolStripMenuItem("E&xit");
      options_ToolStripMenuItem = new ToolStripMenuItem("&Options");
      clipboard_format_ToolStripMenuItem = new ToolStripMenuItem("&Clipboard Format");
      cursor_shape_ToolStripMenuItem = new ToolStripMenuItem("C&ursor Shape");
      difference_equation_ToolStripMenuItem = new ToolStripMenuItem("&Difference Equation");
      metrics_when_ToolStripMenuItem = new ToolStripMenuItem("&Metrics When");

      menu_strip.Items.AddRange(new ToolStripItem[] { file_ToolStripMenuItem, options_ToolStripMenuItem });

      file_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        metrics_ToolStripMenuItem, tool_strip_separator1, exit_ToolStripMenuItem
      });
      options_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        clipboard_format_ToolStripMenuItem, cursor_shape_ToolStripMenuItem, difference_equation_ToolStripMenuItem,
        metrics_when_ToolStripMenuItem
      });

      // Metrics needs a selected colour.
      metrics_ToolStripMenuItem.Enabled = false;
      metrics_ToolStripMenuItem.Click += new EventHandler(metrics_ToolStripMenuItem_Click);
      exit_ToolStripMenuItem.Click += new EventHandler(exit_ToolStripMenuItem_Click);

      // The option values here must match the case labels in clipboard_text, set_cursor_shape,
      // difference and the metrics_when check. The current value decides which item starts
      // checked, and no item is checked if the value matches none of them.
      add_option_items(clipboard_format_ToolStripMenuItem, new string[] { "Name", "Hex", "RGB" }, clipboard_format);
      add_option_items(cursor_shape_ToolStripMenuItem, new string[] { "Default", "Cross", "Hand" }, cursor_shape);
      add_option_items(difference_equation_ToolStripMenuItem,
                       new string[] { "DELTA_E", "DELTA_E_1994", "DELTA_E_2000", "DELTA_RGB" }, difference_equation);
      add_option_items(metrics_when_ToolStripMenuItem, new string[] { "Click", "Menu" }, metrics_when);

      List<Extended_Color> colors = new List<Extended_Color>();
      // Enum.GetValues also yields system colours such as window and control colours;
      // IsSystemColor drops them, leaving the named colours the tests count as 141.
      foreach ( KnownColor known_color in Enum.GetValues(typeof(KnownColor)) ) {
        Color color = Color.FromKnownColor(known_color);
        if ( !color.IsSystemColor ) {
          colors.Add(new Extended_Color(color));
        }
      }
      // Hue ties are broken by saturation, then lightness, then name, so colours with equal RGB,
      // such as Fuchsia and Magenta, still get a fixed order.
      colors.Sort(new Color_Comparer(new string[] { "HUE", "SATURATION", "LIGHTNESS", "NAME" }));

      // The order of the buttons in the panel is also the order of rows on the metrics page,
      // because metrics_html walks flow_layout_panel.Controls.
      foreach ( Extended_Color color in colors ) {
        Custom_Button custom_button = new Custom_Button();
        custom_button.Custom_Button_Color = color;
        custom_button.BackColor = color.color;
        custom_button.Click += new EventHandler(custom_button_Click);
        // The buttons carry no text here, so the tool tip is where the colour name shows.
        tool_tip.SetToolTip(custom_button, color.color.Name);
        flow_layout_panel.Controls.Add(custom_button);
      }

      flow_layout_panel.Dock = DockStyle.Fill;
      flow_layout_panel.AutoScroll = true;
      // This must come after flow_layout_panel is created, because set_cursor_shape writes that
      // panel's Cursor.
      set_cursor_shape();

      Controls.AddRange(new Control[] { flow_layout_panel, menu_strip });
      // The tests reach the menus through MainMenuStrip.
      MainMenuStrip = menu_strip;
      Text = "Known Colors Palette";
      Width = 800;
      Height = 600;
      // Saving on FormClosed covers both the Exit item and closing the window directly, since Exit
      // only calls Close.
      FormClosed += new FormClosedEventHandler(palette_FormClosed);
    }

    /// <summary>
    /// Options are restored before the controls are built, so that the menus check the stored values.
    /// An option never saved yet takes its default.
    /// </summary>
    public Palette() {
      registry_helper.restore_options(ref clipboard_format, ref cursor_shape, ref difference_equation, ref metrics_when);
      // Each default is one of the items of its menu, so every menu starts with exactly one
      // checked item.
      if ( String.IsNullOrEmpty(clipboard_format) ) {
        clipboard_format = "Name";
      }
      if ( String.IsNullOrEmpty(cursor_shape) ) {
        cursor_shape = "Default";
      }
      if ( String.IsNullOrEmpty(difference_equation) ) {
        difference_equation = "DELTA_E_2000";
      }
      if ( String.IsNullOrEmpty(metrics_when) ) {
        metrics_when = "Menu";
      }
      initialize_palette();
    }

    /// <summary>
    /// Every item shares option_ToolStripMenuItem_Click, which tells the options apart by the
    /// item's OwnerItem, so items must go into the option's own submenu, as they do here.
    /// </summary>
    private void add_option_items(ToolStripMenuItem menu_item, string[] values, string value) {
      foreach ( string text in values ) {
        ToolStripMenuItem item = new ToolStripMenuItem(text);
        item.Checked = (text == value);
        item.Click += new EventHandler(option_ToolStripMenuItem_Click);
        menu_item.DropDownItems.Add(item);
      }
    }

    /// <summary>
    /// Any value other than Cross or Hand, including an unrecognised stored value, gives the
    /// default cursor.
    /// </summary>
    private void set_cursor_shape() {
      switch ( cursor_shape ) {
        case "Cross":
          flow_layout_panel.Cursor = Cursors.Cross;
          break;

        case "Hand":
          flow_layout_panel.Cursor = Cursors.Hand;
          break;

        default:
          flow_layout_panel.Cursor = Cursors.Default;
          break;
      }
    }

    /// <summary>
    /// X2 writes each channel as two upper-case hex digits, and alpha is left out; AliceBlue (240,
    /// 248, 255) gives #F0F8FF.
    /// </summary>
    private static string hex(Color color) {
      return String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
    }

    /// <summary>
    /// Name is the default branch, so an unknown format copies the name. RGB gives decimal
    /// channels, for example "240, 248, 255" for AliceBlue.
    /// </summary>
    private string clipboard_text(Color color) {
      switch ( clipboard_format ) {
        case "Hex":
          return hex(color);

        case "RGB":
          return String.Format("{0}, {1}, {2}", color.R, color.G, color.B);

        default:
          return color.Name;
      }
    }

    /// <summary>
    /// The selected colour is always the first argument. This matters for DELTA_E_1994, whose tests
    /// show different results when the two colours swap. DELTA_RGB works on the System.Drawing
    /// colours and the others on CIELab values. An equation name matching no case leaves the result
    /// at 0.
    /// </summary>
    private double difference(Extended_Color color) {
      Extended_Color selected = selected_button.Custom_Button_Color;
      double result = 0;

      switch ( difference_equation ) {
        case "DELTA_E":
          result = Delta_Equations.DELTA_E(selected.CIELab_color, color.CIELab_color);
          break;

        case "DELTA_E_1994":
          result = Delta_Equations.DELTA_E_1994(selected.CIELab_color, color.CIELab_color);
          break;

        case "DELTA_E_2000":
          result = Delta_Equations.DELTA_E_2000(selected.CIELab_color, color.CIELab_color);
          break;

        case "DELTA_RGB":
          result = Delta_Equations.DELTA_RGB(selected.color, color.color);
          break;
      }

      // Rounded to three decimals, so White against Black under DELTA_RGB shows 441.673, as the
      // tests expect.
      return MathUtilities.round(result, 3);
    }

    /// <summary>
    /// One table row per palette colour, in palette order, each compared with the selected colour.
    /// </summary>
    internal string metrics_html() {
      StringBuilder html = new StringBuilder();

      // The equation name appears both in the heading and in the last column header, so the page
      // states which equation its numbers come from.
      html.AppendFormat("<html><body><h1>{0}: {1}</h1>\n<table border=\"1\">\n", selected_button.Custom_Button_Color.color.Name,
                        difference_equation);
      html.Append("<tr><th></th><th>Name</th><th>r</th><th>g</th><th>b</th><th>Hue</th><th>Saturation</th>" +
                  "<th>Lightness</th><th>X</th><th>Y</th><th>Z</th><th>L*</th><th>a*</th><th>b*</th><th>" +
                  difference_equation + "</th></tr>\n");
      // The foreach casts each panel control to Custom_Button, which holds because
      // initialize_palette adds nothing else to the panel.
      foreach ( Custom_Button custom_button in flow_layout_panel.Controls ) {
        Extended_Color color = custom_button.Custom_Button_Color;
        html.AppendFormat("<tr><td style=\"background-color:{0}\"></td><td>{1}</td>", hex(color.color), color.color.Name);
        // The selected colour gets its own row like any other, and its difference there is 0.
        foreach ( double value in new double[] {
          color.RGB_color.r, color.RGB_color.g, color.RGB_color.b, color.HSL_color.Hue, color.HSL_color.Saturation,
          color.HSL_color.Lightness, color.XYZ_color.X, color.XYZ_color.Y, color.XYZ_color.Z,
          color.CIELab_color.CIE_L, color.CIELab_color.CIE_a, color.CIELab_color.CIE_b, difference(color)
        } ) {
          // {0} formats each double with the current culture, so the decimal separator follows the
          // user's settings.
          html.AppendFormat("<td>{0}</td>", value);
        }
        html.Append("</tr>\n");
      }
      html.Append("</table></body></html>");
      return html.ToString();
    }

    private void show_metrics() {
      // Each call opens a new, non-modal Browser sized from the palette's current height and
      // width. Earlier windows stay open with their old page.
      new Browser(metrics_html(), Height, Width).Show();
    }

    private void custom_button_Click(object sender, EventArgs e) {
      // Only one button is bordered at a time: the previous selection drops back to width 1 before
      // the new one gets 3.
      if ( selected_button != null ) {
        selected_button.Border_Width = 1;
      }
      selected_button = (Custom_Button) sender;
      selected_button.Border_Width = 3;
      // From here on selected_button is never null, so the Metrics item can stay enabled.
      metrics_ToolStripMenuItem.Enabled = true;

      // Clipboard calls need the single-threaded apartment that the STAThread attribute on Main
      // provides.
      Clipboard.SetText(clipboard_text(selected_button.Custom_Button_Color.color));
      // Under Menu, or any other value, the page opens only from the File menu.
      if ( metrics_when == "Click" ) {
        show_metrics();
      }
    }

    private void metrics_ToolStripMenuItem_Click(object sender, EventArgs e) {
      show_metrics();
    }

    private void exit_ToolStripMenuItem_Click(object sender, EventArgs e) {
      Close();
    }

    /// <summary>
    /// The clicked item's text becomes the value of the option its menu stands for, and only that
    /// item stays checked.
    /// </summary>
    private void option_ToolStripMenuItem_Click(object sender, EventArgs e) {
      ToolStripMenuItem item = (ToolStripMenuItem) sender;
      // OwnerItem is the option submenu that add_option_items placed the item in.
      ToolStripMenuItem menu_item = (ToolStripMenuItem) item.OwnerItem;

      foreach ( ToolStripMenuItem other in menu_item.DropDownItems ) {
        other.Checked = (other == item);
      }

      if ( menu_item == clipboard_format_ToolStripMenuItem ) {
        clipboard_format = item.Text;
      }
      else if ( menu_item == cursor_shape_ToolStripMenuItem ) {
        cursor_shape = item.Text;
        // The cursor changes at once. The other options are only read when next used, so an open
        // metrics window keeps its old equation.
        set_cursor_shape();
      }
      else if ( menu_item == difference_equation_ToolStripMenuItem ) {
        difference_equation = item.Text;
      }
      else {
        // Any submenu other than the first three lands here; of the menus using this handler, only
        // Metrics When remains.
        metrics_when = item.Text;
      }
    }

    private void palette_FormClosed(object sender, FormClosedEventArgs e) {
      // This is the only place the options are saved.
      registry_helper.save_options(clipboard_format, cursor_shape, difference_equation, metrics_when);
    }
  }
}
