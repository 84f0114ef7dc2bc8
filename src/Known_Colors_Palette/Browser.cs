/*
 * Shows an HTML string in a resizable window with a File menu for saving, printing and closing.
 * The constructor sizes the form and builds the controls through initialize_web_browser, and only
 * then assigns the HTML, because the browser control must exist before DocumentText is set. Each
 * menu handler passes its work to the matching dialog or call on the one WebBrowser field. Save As
 * writes the current DocumentText back out to a file.
 */
using System;

using System.Windows.Forms;

namespace Known_Colors_Palette {
  public class Browser: Form {
    private ToolStripMenuItem exit_ToolStripMenuItem;
    private ToolStripMenuItem file_ToolStripMenuItem;
    private MenuStrip menu_strip;
    private ToolStripMenuItem page_setup_ToolStripMenuItem;
    private ToolStripMenuItem print_preview_ToolStripMenuItem;
    private ToolStripMenuItem print_ToolStripMenuItem;
    private ToolStripMenuItem properties_ToolStripMenuItem;
    private ToolStripMenuItem refresh_ToolStripMenuItem;
    private ToolStripMenuItem save_as_ToolStripMenuItem;
    private ToolStripSeparator tool_strip_separator1;
    private ToolStripSeparator tool_strip_separator2;
    private WebBrowser web_browser;

    /// <summary>
    /// Every control is created before any is wired, so the AddRange and event hookups below never
    /// meet a null item. The array order puts the separators between Save As and Page Setup and
    /// between Refresh and Exit.
    /// </summary>
    private void initialize_web_browser() {
      web_browser = new WebBrowser();

      menu_strip = new MenuStrip();

      file_ToolStripMenuItem = new ToolStripMenuItem();
      save_as_ToolStripMenuItem = new ToolStripMenuItem();
      tool_strip_separator1 = new ToolStripSeparator();
      page_setup_ToolStripMenuItem = new ToolStripMenuItem();
      print_ToolStripMenuItem = new ToolStripMenuItem();
      print_preview_ToolStripMenuItem = new ToolStripMenuItem();
      properties_ToolStripMenuItem = new ToolStripMenuItem();
      refresh_ToolStripMenuItem = new ToolStripMenuItem();
      tool_strip_separator2 = new ToolStripSeparator();
      exit_ToolStripMenuItem = new ToolStripMenuItem();

      menu_strip.Items.Add(file_ToolStripMenuItem);

      file_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        save_as_ToolStripMenuItem, tool_strip_separator1, page_setup_ToolStripMenuItem, print_ToolStripMenuItem,
        print_preview_ToolStripMenuItem, properties_ToolStripMenuItem, refresh_ToolStripMenuItem, tool_strip_separator2,
        exit_ToolStripMenuItem
      });

      file_ToolStripMenuItem.Text = "&File";
      save_as_ToolStripMenuItem.Text = "&Save As...";
      save_as_ToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
      save_as_ToolStripMenuItem.Click += new EventHandler(save_as_ToolStripMenuItem_Click);

      page_setup_ToolStripMenuItem.Text = "Page Set&up...";
      page_setup_ToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.U;
      page_setup_ToolStripMenuItem.Click += new EventHandler(page_setup_ToolStripMenuItem_Click);

      print_ToolStripMenuItem.Text = "&Print...";
      print_ToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
      print_ToolStripMenuItem.Click += new EventHandler(print_ToolStripMenuItem_Click);

      print_preview_ToolStripMenuItem.Text = "Print Pre&view...";
      print_preview_ToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
      print_preview_ToolStripMenuItem.Click += new EventHandler(print_preview_ToolStripMenuItem_Click);

      properties_ToolStripMenuItem.Text = "P&roperties...";
      properties_ToolStripMenuItem.Click += new EventHandler(properties_ToolStripMenuItem_Click);

      refresh_ToolStripMenuItem.Text = "&Refresh";
      refresh_ToolStripMenuItem.Click += new EventHandler(refresh_ToolStripMenuItem_Click);

      exit_ToolStripMenuItem.Text = "E&xit";
      exit_ToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.X;
      exit_ToolStripMenuItem.Click += new EventHandler(exit_ToolStripMenuItem_Click);

      // Fill makes the browser take all the client space that the menu strip leaves free.
      web_browser.Dock = DockStyle.Fill;
      
			// The menu strip is added after the browser so that layout docks it first and it
			// claims its top band before the Fill browser takes the rest. Swapping the two would
			// let the browser slide under the menu.
			Controls.AddRange(new Control[] { web_browser, menu_strip });
    }

    public Browser(string html, int height, int width) {
      Height = height;
      Width = width;
      initialize_web_browser();
      web_browser.DocumentText = html;
    }

    private void save_as_ToolStripMenuItem_Click(object sender, EventArgs e) {
      SaveFileDialog save_file_dialog = new SaveFileDialog();
      
			// Filter entries are label|pattern pairs, and FilterIndex counts from 1, so 1
			// preselects the HTML entry.
			save_file_dialog.Filter = "HTML(*.htm)|*.htm|All files(*.*)|*.*";
      save_file_dialog.FilterIndex = 1;
      save_file_dialog.InitialDirectory = @"C:\";
      // RestoreDirectory puts the process's current directory back after the dialog closes, so
      // choosing a folder does not change relative paths elsewhere.
      save_file_dialog.RestoreDirectory = true;

      // Cancel, or OK with no file name, writes nothing.
      if ( (save_file_dialog.ShowDialog() == DialogResult.OK) && (!String.IsNullOrEmpty(save_file_dialog.FileName)) ) {
        // The using block closes the file even if the write throws. What is saved is the HTML
        // string the control holds, not a rendered copy.
        using ( System.IO.StreamWriter out_file = new System.IO.StreamWriter(save_file_dialog.FileName) ) {
          out_file.Write(web_browser.DocumentText);
        }
      }
    }

    private void page_setup_ToolStripMenuItem_Click(object sender, EventArgs e) {
      web_browser.ShowPageSetupDialog();
    }

    private void print_ToolStripMenuItem_Click(object sender, EventArgs e) {
      web_browser.ShowPrintDialog();
    }

    private void print_preview_ToolStripMenuItem_Click(object sender, EventArgs e) {
      web_browser.ShowPrintPreviewDialog();
    }

    private void properties_ToolStripMenuItem_Click(object sender, EventArgs e) {
      web_browser.ShowPropertiesDialog();
    }

    private void refresh_ToolStripMenuItem_Click(object sender, EventArgs e) {
      web_browser.Refresh();
    }

    private void exit_ToolStripMenuItem_Click(object sender, EventArgs e) {
      // The browser is disposed first, then the form is hidden and disposed, which also releases
      // the menu controls it owns.
      web_browser.Dispose();
      Visible = false;
      Dispose();
    }
  }
}
