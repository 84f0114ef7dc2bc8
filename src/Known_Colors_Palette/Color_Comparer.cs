/*
 * Orders Extended_Color objects by a caller-chosen list of field names, for use wherever an
 * IComparer<Extended_Color> is accepted, such as List.Sort. The constructor and the
 * FieldsToCompare setter both check each name against a fixed set, ignoring case, so Compare only
 * ever sees names it knows. Compare walks the list in order and stops at the first field that
 * tells the two colors apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using KnownColorsPalette;

namespace Known_Colors_Palette {
  public class Color_Comparer: IComparer<Extended_Color> {
    private string[] fields_to_compare;

    /// <summary>
    /// Entries are upper case because each name is upper-cased before lookup. The empty entry lets
    /// an empty name pass, and Compare then matches no case for it and skips it.
    /// </summary>
    private ArrayList allowed_fields = new ArrayList() {
      "NAME", "RED", "GREEN", "BLUE", "HUE", "SATURATION", "LIGHTNESS", "X", "Y", "Z", "CIE_L", "CIE_A", "CIE_B", String.Empty
    };

    private void validate_fields(string[] fields, string argument) {
      foreach ( string field in fields ) {
        if ( !allowed_fields.Contains(field.ToUpper()) ) {
          // The second argument becomes ParamName, naming the parameter that held the bad field.
          throw new ArgumentException(String.Format("{0} is an unrecognized field", field), argument);
        }
      }
    }

    public Color_Comparer(string[] fields) {
      validate_fields(fields, "fields");
      fields_to_compare = fields;
    }

    public string[] FieldsToCompare {
      get { return fields_to_compare; }
      set {
        validate_fields(value, "value");
        fields_to_compare = value;
      }
    }

    public int Compare(Extended_Color color_1, Extended_Color color_2) {
      int result = 0;

      // Nulls sort after every color: null against a color gives 1, a color against null gives -1,
      // and two nulls are equal.
      if ( color_1 == null ) {
        result = (color_2 == null) ? 0 : 1;
      }
      else {
        if ( color_2 == null ) {
          result = -1;
        }
        else {
          // Example with {"Hue","Name"}: two colors of equal hue give 0 on HUE, so the loop goes
          // on and NAME decides by comparing the name strings. An empty list returns 0.
          foreach ( string field in fields_to_compare ) {
            switch ( field.ToUpper() ) {
              case "NAME":
                result = color_1.color.Name.CompareTo(color_2.color.Name);
                break;

              case "RED":
                result = color_1.RGB_color.r.CompareTo(color_2.RGB_color.r);
                break;

              case "GREEN":
                result = color_1.RGB_color.g.CompareTo(color_2.RGB_color.g);
                break;

              case "BLUE":
                result = color_1.RGB_color.b.CompareTo(color_2.RGB_color.b);
                break;

              case "HUE":
                result = color_1.HSL_color.Hue.CompareTo(color_2.HSL_color.Hue);
                break;

              case "SATURATION":
                result = color_1.HSL_color.Saturation.CompareTo(color_2.HSL_color.Saturation);
                break;

              case "LIGHTNESS":
                result = color_1.HSL_color.Lightness.CompareTo(color_2.HSL_color.Lightness);
                break;

              case "X":
                result = color_1.XYZ_color.X.CompareTo(color_2.XYZ_color.X);
                break;

              case "Y":
                result = color_1.XYZ_color.Y.CompareTo(color_2.XYZ_color.Y);
                break;

              case "Z":
                result = color_1.XYZ_color.Z.CompareTo(color_2.XYZ_color.Z);
                break;

              case "CIE_L":
                result = color_1.CIELab_color.CIE_L.CompareTo(color_2.CIELab_color.CIE_L);
                break;

              case "CIE_A":
                result = color_1.CIELab_color.CIE_a.CompareTo(color_2.CIELab_color.CIE_a);
                break;

              case "CIE_B":
                result = color_1.CIELab_color.CIE_b.CompareTo(color_2.CIELab_color.CIE_b);
                break;
            }

            // The first nonzero result ends the loop, so later fields only break ties.
            if ( result != 0 ) {
              break;
            }
          }
        }
      }

      return result;
    }
  }
}
