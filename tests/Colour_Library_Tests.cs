/*
 * Checks the colour library against fixed values: conversions between RGB, HSL, XYZ and CIELab,
 * the difference equations, both Color_Comparer classes, and MathUtilities rounding and angle
 * conversion. Arrays built by values are compared element by element with exact equality, so the
 * conversions must produce these numbers exactly, with no tolerance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using KnownColorsPalette;
using Xunit;

namespace Known_Colors_Palette.Tests {
  public class Colour_Library_Tests {
    private static double[] values(params double[] values) {
      return values;
    }

    [Fact]
    public void colour_models_convert_between_each_other() {
      Extended_Color white = new Extended_Color(Color.White);
      // White gives the XYZ of the D65 white point with Y scaled to 100, and L* 100 with a* and b*
      // both 0.
      Assert.Equal(values(95.047, 100, 108.883), values(white.XYZ_color.X, white.XYZ_color.Y, white.XYZ_color.Z));
      Assert.Equal(values(100, 0, 0), values(white.CIELab_color.CIE_L, white.CIELab_color.CIE_a, white.CIELab_color.CIE_b));

      XYZ_Color xyz = XYZ_Color.FromCIELab(white.CIELab_color);
      Assert.Equal(values(95.047, 100, 108.883), values(xyz.X, xyz.Y, xyz.Z));
      // The round trip from CIELab through XYZ back to RGB returns channels on a 0 to 1 scale.
      RGB_Color rgb = RGB_Color.FromXYZColor(xyz);
      Assert.Equal(values(1, 1, 1), values(rgb.r, rgb.g, rgb.b));

      HSL_Color red = HSL_Color.FromColor(Color.Red);
      Assert.Equal(values(0, 1, 0.5), values(red.Hue, red.Saturation, red.Lightness));
      rgb = RGB_Color.FromHSLColor(red);
      Assert.Equal(values(1, 0, 0), values(rgb.r, rgb.g, rgb.b));
      rgb = RGB_Color.FromHSLColor(HSL_Color.FromColor(Color.Orchid));
      // Orchid is (218, 112, 214), and 218/255 ≈ 0.855, 112/255 ≈ 0.439, 214/255 ≈ 0.839.
      Assert.Equal(values(0.855, 0.439, 0.839), values(rgb.r, rgb.g, rgb.b));
    }

    [Fact]
    public void differences_match_known_values() {
      // The last argument is the number of decimal places Assert.Equal compares.
      Assert.Equal(27.1492, Delta_Equations.DELTA_E_2000(new CIELab_Color(50, 2.5, 0), new CIELab_Color(73, 25, -18)), 4);
      Assert.Equal(2.3669, Delta_Equations.DELTA_E_2000(new CIELab_Color(50, 0, 0), new CIELab_Color(50, -1, 2)), 4);
      // The two Lab colours differ by 3, 4 and 12, and √(9 + 16 + 144) = 13.
      Assert.Equal(13, Delta_Equations.DELTA_E(new CIELab_Color(0, 0, 0), new CIELab_Color(3, 4, 12)));
      Assert.Equal(441.673, Delta_Equations.DELTA_RGB(Color.Black, Color.White), 3);
    }

    [Fact]
    public void delta_e_1994_depends_on_which_colour_comes_first() {
      CIELab_Color reference = new CIELab_Color(50, 2.5, 0);
      CIELab_Color sample = new CIELab_Color(73, 25, -18);
      // Swapping reference and sample changes the result, so callers must keep the order; Palette
      // passes the selected colour first.
      Assert.Equal(34.689, Delta_Equations.DELTA_E_1994(reference, sample), 3);
      Assert.Equal(26.140, Delta_Equations.DELTA_E_1994(sample, reference), 3);
    }

    /// <summary>
    /// The comparer stands in both namespaces; each is checked.
    /// </summary>
    private static IComparer<Extended_Color>[] comparers(params string[] fields) {
      return new IComparer<Extended_Color>[] { new Color_Comparer(fields), new KnownColorsPalette.Color_Comparer(fields) };
    }

    [Fact]
    public void comparer_breaks_ties_by_a_later_field() {
      // Fuchsia and Magenta have the same RGB, so comparing on hue alone gives 0, and adding Name
      // puts Magenta after Fuchsia. Field names are matched regardless of case.
      Extended_Color fuchsia = new Extended_Color(Color.Fuchsia);
      Extended_Color magenta = new Extended_Color(Color.Magenta);
      foreach ( IComparer<Extended_Color> comparer in comparers("HUE") ) {
        Assert.Equal(0, comparer.Compare(magenta, fuchsia));
      }
      foreach ( IComparer<Extended_Color> comparer in comparers("hue", "Name") ) {
        Assert.True(comparer.Compare(magenta, fuchsia) > 0);
      }
    }

    [Fact]
    public void comparer_sorts_nulls_after_colours() {
      Extended_Color red = new Extended_Color(Color.Red);
      Extended_Color blue = new Extended_Color(Color.Blue);
      foreach ( IComparer<Extended_Color> comparer in comparers("BLUE") ) {
        // Sorting on blue puts Red (blue 0) before Blue (blue 255), and both nulls go last.
        List<Extended_Color> colors = new List<Extended_Color> { null, blue, null, red };
        colors.Sort(comparer);
        Assert.Equal(new Extended_Color[] { red, blue, null, null }, colors);
      }
    }

    [Fact]
    public void unknown_field_names_and_precisions_throw() {
      // An unknown field name throws at construction, even when it follows a valid one. round
      // rejects both precision 10 and precision -1.
      Assert.Throws<ArgumentException>(() => new Color_Comparer(new string[] { "HUE", "ALPHA" }));
      Assert.Throws<ArgumentException>(() => new KnownColorsPalette.Color_Comparer(new string[] { "ALPHA" }));
      Assert.Throws<ArgumentException>(() => MathUtilities.round(1, 10));
      Assert.Throws<ArgumentException>(() => MathUtilities.round(1, -1));
    }

    [Fact]
    public void math_utilities_round_and_convert_angles() {
      Assert.Equal(0.667, MathUtilities.round(0.6667, 3));
      Assert.Equal(-1, MathUtilities.round(-1.0, 3));
      // -0.6667 rounds to -0.667, mirroring the positive case.
      Assert.Equal(-0.667, MathUtilities.round(-0.6667, 3));
      Assert.Equal(180, MathUtilities.rad2deg(Math.PI), 9);
      Assert.Equal(Math.PI, MathUtilities.deg2rad(180), 9);
    }
  }
}
