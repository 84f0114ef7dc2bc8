/*
 * Converts RGB colours, given as a Color, as bytes or as 0–1 doubles, into hue, saturation and
 * lightness. FromColor passes its channels to FromRGB, which scales each byte into 0–1 and hands
 * the fractions to Fromrgb. Fromrgb computes the three values, and the constructor rounds each of
 * them to three decimal places through MathUtilities.round.
 */
using System;
using System.Drawing;

namespace KnownColorsPalette {
    public class HSL_Color {
        public double Hue;

        public double Saturation;

        public double Lightness;

        public HSL_Color(double H, double S, double L) {
            this.Hue = MathUtilities.round(H, 3);
            this.Saturation = MathUtilities.round(S, 3);
            this.Lightness = MathUtilities.round(L, 3);
        }


        /// <summary>
        /// Convert RGB to an HSL object.
        /// </summary>
        public static HSL_Color Fromrgb(double r, double g, double b) {
            double H = 0;
            double S = 0;
            double L;

            var varMin = Math.Min(Math.Min(r, g), b);
            var varMax = Math.Max(Math.Max(r, g), b);
            var delMax = varMax - varMin;

            L = (varMax + varMin) / 2;

            // Lightness is the midpoint of the extreme channels; when those channels are equal the
            // colour is grey, and hue and saturation stay 0.
            if (delMax != 0) {
                if (L < 0.5) {
                    S = delMax / (varMax + varMin);
                }
                else {
                    S = delMax / (2 - (varMax + varMin));
                }

                // Hue is measured in sixths of the circle, from 0 up to below 6, not in degrees: a
                // red maximum gives about 0, green about 2 and blue about 4.
                if (r == varMax) {
                    if (g == varMax) {
                        H = 2 + (b - r) / delMax;
                    }
                    else {
                        H = (g - b) / delMax;
                    }
                }
                else if (g == varMax) {
                    H = 2 + (b - r) / delMax;
                }
                else if (b == varMax) {
                    H = 4 + (r - g) / delMax;
                }

                // Example: (1, 0, 0.5) gives H = -0.5, which wraps to 5.5.
                if (H < 0) {
                    H += 6;
                }
            }

            return new HSL_Color(H, S, L);
        }


        /// <summary>
        /// Convert a 255 based RGB value into an HSL object.
        /// </summary>
        public static HSL_Color FromRGB(byte R, byte G, byte B) {
            var newR = R / 255.0;
            var newG = G / 255.0;
            var newB = B / 255.0;

            return Fromrgb(newR, newG, newB);
        }

        public static HSL_Color FromColor(Color color) {
            return FromRGB(color.R, color.G, color.B);
        }

        public static HSL_Color Empty {
            get {
                return new HSL_Color(0, 0, 0);
            }
        }
    }
}
