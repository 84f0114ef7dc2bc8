/*
 * Keeps four option strings under a per-user registry key and mirrors them in fields. The
 * constructor builds the key path from fixed names, the executable's file name and the Windows
 * user name. restore_options reads all four values into the fields and hands them back through ref
 * parameters. save_options and each property setter write straight to the registry, and reading a
 * property before restore_options gives the empty defaults.
 */
using System;

using System.Windows.Forms;
using Microsoft.Win32;

namespace Known_Colors_Palette {
  public class RegistryHelper {
    //fixed key/value names
    private const string clipboard_key = @"Clipboard";
    private const string company_name_key = @"ZalbeLia";
    private const string current_user_root_key = @"HKEY_CURRENT_USER";
    private const string cursor_shape_key = @"Shape";
    private const string difference_key = @"Difference";
    private const string metrics_key = @"Metrics";
    private const string saved_data_key = @"Saved_Data";
    private const string topmost_name_key = @"Software";

    //fixed registry container
    private string application_name_key = String.Empty;
    /// <summary>
    /// This is part of the key path, so each Windows account gets its own saved options.
    /// </summary>
    private string user_name_key = SystemInformation.UserName;

    //variable value names
    private string clipboard_format = String.Empty;

    private string cursor_shape = String.Empty;
    private string difference_equation = String.Empty;
    private string metrics_when = String.Empty;
    /// <summary>
    /// The full path starts with the HKEY_CURRENT_USER root name because the static
    /// Registry.GetValue and SetValue calls take a full key name and choose the hive from it.
    /// </summary>
    private string subkey = String.Empty;

    public RegistryHelper() {
      string temp = Application.ExecutablePath;
      int dot = -1;

      // Example: ...\Palette.exe becomes ...\Palette after cutting from the last dot, then Palette
      // after cutting through the last separator.
      dot = temp.LastIndexOf('.');
      temp = temp.Remove(dot);
      dot = temp.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
      application_name_key = temp.Remove(0, dot + 1);

      //build variable registry container
      subkey = current_user_root_key + @"\" + topmost_name_key + @"\" + company_name_key + @"\" +
                       application_name_key + @"\" + user_name_key + @"\" + saved_data_key;
    }

    private bool get_registry_values(string subkey) {      
      // GetValue returns the empty default when a value name is missing, but null when the key
      // itself does not exist yet, so on a first run these fields can become null.
      clipboard_format = (string) Registry.GetValue(subkey, clipboard_key, String.Empty);     
      cursor_shape = (string) Registry.GetValue(subkey, cursor_shape_key, String.Empty);      
      difference_equation = (string) Registry.GetValue(subkey, difference_key, String.Empty);    
      metrics_when = (string) Registry.GetValue(subkey, metrics_key, String.Empty);      
      return true;
    }

    private bool set_registry_values(string subkey) {      
      Registry.SetValue(subkey, clipboard_key, clipboard_format, RegistryValueKind.String);      
      Registry.SetValue(subkey, cursor_shape_key, cursor_shape, RegistryValueKind.String);      
      Registry.SetValue(subkey, difference_key, difference_equation, RegistryValueKind.String);      
      Registry.SetValue(subkey, metrics_key, metrics_when, RegistryValueKind.String);      
      return true;
    }

    //return values
    public string Clipboard_Format {
      get { return clipboard_format; }
      set {
        clipboard_format = value;
        // SetValue creates any missing keys along the path, so the first save builds the whole
        // tree.
        Registry.SetValue(subkey, clipboard_key, clipboard_format, RegistryValueKind.String);
      }
    }

    public string Difference_Equation {
      get { return difference_equation; }
      set {
        difference_equation = value;
        Registry.SetValue(subkey, difference_key, difference_equation, RegistryValueKind.String);
      }
    }

    public string Metrics_When {
      get { return metrics_when; }
      set {
        metrics_when = value;
        Registry.SetValue(subkey, metrics_key, metrics_when, RegistryValueKind.String);
      }
    }
		
		public string Cursor_Shape { // v3.0
      get { return cursor_shape; }
      set {
        cursor_shape = value;
        Registry.SetValue(subkey, cursor_shape_key, cursor_shape, RegistryValueKind.String);
      }
    }

    //publically available methods
    public void restore_options(ref string clipboard_format, ref string cursor_shape, ref string difference_equation,
                                ref string metrics_when) {
      // The fields are reloaded from the registry first, so the ref arguments receive the stored
      // values rather than whatever the fields held.
      get_registry_values(subkey);
      clipboard_format = Clipboard_Format;
      cursor_shape = Cursor_Shape;
      difference_equation = Difference_Equation;
      metrics_when = Metrics_When;
    }

    public void save_options(string clipboard_format, string cursor_shape, string difference_equation, string metrics_when) {
      // Each assignment goes through a property setter, so this makes four separate registry
      // writes.
      Clipboard_Format = clipboard_format;
			Cursor_Shape = cursor_shape;
      Difference_Equation = difference_equation;
      Metrics_When = metrics_when;
    }
  }
}
