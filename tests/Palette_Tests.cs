/*
 * Builds real Palette forms and works them as a user would: finding the colour buttons in the only
 * FlowLayoutPanel, walking menus by their texts through MainMenuStrip, and clicking with
 * PerformClick. The clipboard and the list of open forms are shared state. So the tests read the
 * clipboard straight after each click, and they expect exactly one Browser to be open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using KnownColorsPalette;
using Xunit;

namespace Known_Colors_Palette.Tests {
  /// <summary>
  /// Drives the palette through its own buttons and menus. The options go to the user's registry,
  /// so each test sets the options it relies on.
  /// </summary>
  public class Palette_Tests {
    /// <summary>
    /// Button.PerformClick does nothing unless the button can be selected, which needs a visible
    /// form, so the tests that click use a shown palette.
    /// </summary>
    private static Palette shown_palette() {
      Palette palette = new Palette();
      palette.Show();
      return palette;
    }

    private static List<Custom_Button> buttons(Palette palette) {
      // Single fails unless the form has exactly one FlowLayoutPanel, and Cast fails if the panel
      // holds anything but Custom_Button.
      return palette.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<Custom_Button>().ToList();
    }

    private static Custom_Button button(Palette palette, string name) {
      return buttons(palette).Single(custom_button => custom_button.Custom_Button_Color.color.Name == name);
    }

    /// <summary>
    /// Each text selects one level, from the strip's top items down through drop-downs. The texts
    /// include the &amp; mnemonic markers, and Single fails on a missing or repeated text.
    /// </summary>
    private static ToolStripMenuItem menu_item(ToolStrip menu_strip, params string[] texts) {
      ToolStripItemCollection items = menu_strip.Items;
      ToolStripMenuItem item = null;
      foreach ( string text in texts ) {
        item = items.OfType<ToolStripMenuItem>().Single(candidate => candidate.Text == text);
        items = item.DropDownItems;
      }
      return item;
    }

    private static void choose(Palette palette, string option, string value) {
      menu_item(palette.MainMenuStrip, "&Options", option, value).PerformClick();
    }

    [Fact]
    public void palette_holds_each_named_colour_in_comparer_order() {
      using ( Palette palette = new Palette() ) {
        List<Custom_Button> palette_buttons = buttons(palette);
        Color_Comparer comparer = new Color_Comparer(new string[] { "HUE", "SATURATION", "LIGHTNESS", "NAME" });

        Assert.Equal("Known Colors Palette", palette.Text);
        // Requiring strictly increasing comparisons means no two buttons tie, since the NAME field
        // separates colours with equal HSL.
        Assert.Equal(141, palette_buttons.Count);
        Assert.Equal(Color.Black, palette_buttons[0].BackColor);
        for ( int i = 1; i < palette_buttons.Count; i++ ) {
          Assert.True(comparer.Compare(palette_buttons[i - 1].Custom_Button_Color, palette_buttons[i].Custom_Button_Color) < 0);
        }
      }
    }

    [Fact]
    public void clicking_a_colour_copies_it_in_the_clipboard_format() {
      using ( Palette palette = shown_palette() ) {
        // Menu keeps the colour clicks below from opening metrics windows.
        choose(palette, "&Metrics When", "Menu");
        // Metrics stays disabled until the first colour click.
        Assert.False(menu_item(palette.MainMenuStrip, "&File", "&Metrics...").Enabled);
        foreach ( string[] format in new string[][] {
          new string[] { "Name", "AliceBlue" }, new string[] { "Hex", "#F0F8FF" }, new string[] { "RGB", "240, 248, 255" }
        } ) {
          choose(palette, "&Clipboard Format", format[0]);
          button(palette, "AliceBlue").PerformClick();
          Assert.Equal(format[1], Clipboard.GetText());
        }
        Assert.True(menu_item(palette.MainMenuStrip, "&File", "&Metrics...").Enabled);
      }
    }

    [Fact]
    public void metrics_page_carries_each_difference_by_the_chosen_equation() {
      using ( Palette palette = shown_palette() ) {
        choose(palette, "&Metrics When", "Menu");
        button(palette, "White").PerformClick();
        foreach ( string[] equation in new string[][] {
          new string[] { "DELTA_RGB", "441.673" }, new string[] { "DELTA_E", "100" }
        } ) {
          choose(palette, "&Difference Equation", equation[0]);
          // Each table row ends with a newline, so the split gives the heading in rows[0] and one
          // string per row.
          string[] rows = palette.metrics_html().Split('\n');

          Assert.Contains("White: " + equation[0], rows[0]);
          Assert.Equal(141, rows.Count(row => row.StartsWith("<tr><td style=\"background-color:#")));
          // Black against White: DELTA_RGB gives 441.673, and DELTA_E gives 100, the L* gap
          // between them. The expected text assumes '.' as the decimal separator.
          Assert.EndsWith("<td>" + equation[1] + "</td></tr>", rows.Single(row => row.Contains("<td>Black</td>")));
          // White compared with itself gives 0.
          Assert.EndsWith("<td>0</td></tr>", rows.Single(row => row.Contains("<td>White</td>")));
        }
      }
    }

    [Fact]
    public void options_are_kept_for_the_next_palette() {
      string chosen;
      using ( Palette palette = shown_palette() ) {
        ToolStripMenuItem menu = menu_item(palette.MainMenuStrip, "&Options", "&Difference Equation");
        // The first unchecked equation differs from the stored one, so the check below can only
        // pass if the new choice was saved.
        ToolStripMenuItem item = menu.DropDownItems.Cast<ToolStripMenuItem>().First(candidate => !candidate.Checked);
        chosen = item.Text;
        item.PerformClick();
        // Close raises FormClosed, which saves the options; the second palette reads them back in
        // its constructor.
        palette.Close();
      }
      using ( Palette palette = new Palette() ) {
        ToolStripMenuItem menu = menu_item(palette.MainMenuStrip, "&Options", "&Difference Equation");
        Assert.Equal(new string[] { chosen },
                     menu.DropDownItems.Cast<ToolStripMenuItem>().Where(item => item.Checked).Select(item => item.Text));
      }
    }

    [Fact]
    public void clicking_a_colour_opens_its_metrics_in_a_browser_when_metrics_when_is_click() {
      using ( Palette palette = shown_palette() ) {
        choose(palette, "&Metrics When", "Click");
        // Under Click, the button click itself opens the Browser; Menu is chosen again straight
        // after.
        button(palette, "Red").PerformClick();
        choose(palette, "&Metrics When", "Menu");
        // Single fails if a Browser from an earlier test is still open.
        Browser browser = Application.OpenForms.OfType<Browser>().Single();

        MenuStrip browser_menu = browser.Controls.OfType<MenuStrip>().Single();
        menu_item(browser_menu, "&File", "&Refresh").PerformClick();
        Assert.True(browser.Visible);
        menu_item(browser_menu, "&File", "E&xit").PerformClick();
        Assert.True(browser.IsDisposed);
      }
    }
  }
}
