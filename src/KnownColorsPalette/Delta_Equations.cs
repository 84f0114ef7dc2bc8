using System;
using System.Drawing;

namespace KnownColorsPalette
{
    /// <summary>
    /// Provides equations to calcuate color differences, including 
    /// CIE 1976 (DELTA_E), CIE 1994 (DELTA_E_1994), 
    /// CIE 2000 (DELTA_E_2000), and RGB Euclidean distance (DELTA_RGB).
    /// </summary>
    public class Delta_Equations
    {
        /// <summary>
        /// Calculates the CIE 2000 difference between two colors which 
        /// are both expressed in the CIE L*a*b* color space.
        /// </summary>
        public static double DELTA_E_2000(CIELab_Color cielab_1, CIELab_Color cielab_2)
        {
            #region Set up variables and constants
            double delta_E_2000;
            double LPrime, CPrime;
            double hPrime;
            double d_LPrime, d_CPrime;
            double d_hPrime;
            double C1, C2;
            double a1Prime, a2Prime;
            double CPow2;
            double C1Pow2, C2Pow2;
            double CPow7;
            double G;
            double T;
            double R;
            double RC, RT;
            double TwohPrime;
            //kL, kC, kH are experimental weights, all set to 1 in our implementation
            double kL = 1d, kC = 1d, kH = 1d;
            double SL, SC, SH;
            double tempD;
            // 25^7, the constant in the chroma weighting G and the rotation term RC; precomputed
            // so both places use the same value.
            const double twentyFivePow7 = 6103515625;
            #endregion
            #region calculate delta_E_2000

            C1Pow2 = cielab_1.CIE_a * cielab_1.CIE_a;
            tempD = cielab_1.CIE_b * cielab_1.CIE_b;
            C1Pow2 += tempD;
            C1 = Math.Sqrt(C1Pow2);

            C2Pow2 = cielab_2.CIE_a * cielab_2.CIE_a;
            tempD = cielab_2.CIE_b * cielab_2.CIE_b;
            C2Pow2 += tempD;
            C2 = Math.Sqrt(C2Pow2);

            // Mean of the original chromas raised to the 7th power: squared, squared again, then
            // times the square and the mean itself.
            tempD = (C1 + C2) / 2.0;
            CPow2 = tempD * tempD;
            CPow7 = CPow2 * CPow2;
            tempD = CPow7 * CPow2 * tempD;
            CPow7 = tempD + twentyFivePow7;

            // G approaches 0 for highly chromatic pairs and 0.5 for neutral ones, so a' is
            // stretched by up to 1.5 times near grey.
            tempD = 1.0 - Math.Sqrt(tempD / CPow7);
            G = tempD / 2.0;
            a1Prime = (1.0 + G) * cielab_1.CIE_a;
            a2Prime = (1.0 + G) * cielab_2.CIE_a;

            C1Pow2 = a1Prime * a1Prime;
            tempD = cielab_1.CIE_b * cielab_1.CIE_b;
            C1 = Math.Sqrt(C1Pow2 + tempD);

            C2Pow2 = a2Prime * a2Prime;
            tempD = cielab_2.CIE_b * cielab_2.CIE_b;
            C2 = Math.Sqrt(C2Pow2 + tempD);
            hPrime = CieLab2Hue(a2Prime, cielab_2.CIE_b);
            tempD = CieLab2Hue(a1Prime, cielab_1.CIE_b);
            d_LPrime = cielab_2.CIE_L - cielab_1.CIE_L;
            d_CPrime = C2 - C1;
            // If either primed chroma is zero the hue is undefined, so the hue difference is
            // forced to 0.
            if (C1 * C2 != 0.0)
            {
                d_hPrime = hPrime - tempD;
                // Rounding to 12 places keeps a difference of exactly 180 from flipping sides
                // through floating point noise.
                TwohPrime = Math.Round(d_hPrime, 12);
                if (Math.Abs(TwohPrime) > 180)
                {
                    if (TwohPrime > 180)
                        d_hPrime = d_hPrime - 360.0;
                    else
                        d_hPrime = d_hPrime + 360.0;
                }
            }
            else
                d_hPrime = 0;

            // Converts the hue angle difference into a metric hue difference scaled by the
            // geometric mean of the chromas.
            d_hPrime = 2.0 * Math.Sqrt(C1 * C2) *
                Math.Sin(MathUtilities.deg2rad(d_hPrime / 2.0));
            LPrime = (cielab_1.CIE_L + cielab_2.CIE_L) / 2.0;
            CPrime = (C1 + C2) / 2.0;

            // At this point tempD still holds the first color's hue and hPrime the second's; the
            // sum is halved below to get the mean hue.
            TwohPrime = Math.Abs(Math.Round(tempD - hPrime, 12));
            hPrime = tempD + hPrime;
            // When either chroma is zero the mean hue is left as the plain sum, matching the usual
            // CIEDE2000 convention.
            if (C1 * C2 != 0.0)
            {
                // Hues more than 180 apart average across the 0/360 seam. For example, 350 and 10
                // sum to 360, which becomes 720 and then 360 after halving.
                if (TwohPrime > 180)
                {
                    if (hPrime < 360)
                        hPrime = hPrime + 360.0;
                    else
                        hPrime = hPrime - 360.0;
                }
                hPrime /= 2.0;
            }

            T = 1.0 - 0.17 * Math.Cos(MathUtilities.deg2rad(hPrime - 30.0))
                + 0.24 * Math.Cos(MathUtilities.deg2rad(2 * hPrime))
                + 0.32 * Math.Cos(MathUtilities.deg2rad(3 * hPrime + 6))
                - 0.2 * Math.Cos(MathUtilities.deg2rad(4 * hPrime - 63));

            // R peaks at 30 degrees when the mean hue is 275 and falls off with a width of 25
            // degrees.
            tempD = (hPrime - 275) / 25;
            R = 30.0 * Math.Exp(-(tempD * tempD));
            tempD = Math.Pow(CPrime, 7.0);
            RC = 2.0 * Math.Sqrt(tempD / (tempD + twentyFivePow7));
            tempD = (LPrime - 50.0);

            SL = 1.0 + 0.015 * (tempD * tempD) /
                Math.Sqrt(20.0 + tempD * tempD);
            SC = 1.0 + 0.045 * CPrime;

            SH = 1.0 + 0.015 * CPrime * T;

            // The rotation term couples chroma and hue differences, which matters only in the blue
            // region where R is large.
            RT = -(Math.Sin(MathUtilities.deg2rad(2 * R))) * RC;

            d_LPrime /= kL * SL;

            d_CPrime /= kC * SC;
            d_hPrime /= kH * SH;

            // RT multiplies the already weighted chroma and hue differences, so the division steps
            // above must come first.
            delta_E_2000 = Math.Sqrt(d_LPrime * d_LPrime
                + d_CPrime * d_CPrime
                + d_hPrime * d_hPrime
                + RT * d_CPrime * d_hPrime);

            #endregion
            return delta_E_2000;
        }

        /// <summary>
        /// Determines the hue angle of a point in the L*a*b* color space.
        /// </summary>
        private static double CieLab2Hue(double a, double b)
        {
            double f = 0;
            // Axis cases are handled first so the Atan call below never divides by zero a.
            if (a >= 0 && b == 0) return 0;
            if (a < 0 && b == 0) return 180;
            if (a == 0 && b > 0) return 90;
            if (a == 0 && b < 0) return 270;
            if (a > 0 && b > 0) f = 0;
            // Atan returns -90..90 degrees; adding 180 for negative a, or 360 for the fourth
            // quadrant, maps the result to 0..360.
            if (a < 0) f = 180;
            if (a > 0 && b < 0) f = 360;
            return MathUtilities.rad2deg(Math.Atan(b / a)) + f;
        }

        /// <summary>
        /// The Delta_E first official color museurable difference equation.  
        /// Input colors must be expressed in the CIE L*a*b* color space.
        /// </summary>
        public static double DELTA_E(CIELab_Color cielab_1, CIELab_Color cielab_2)
        {
            double a, b, l;
            // CIE 1976 is plain Euclidean distance in L*a*b*, so the argument order does not
            // matter.
            a = cielab_1.CIE_a - cielab_2.CIE_a;
            b = cielab_1.CIE_b - cielab_2.CIE_b;
            l = cielab_1.CIE_L - cielab_2.CIE_L;
            return Math.Sqrt(l * l + a * a + b * b);
        }

        /// <summary>
        /// Determines the Euclidian distance between two colors expressed in RGB space.
        /// Accepts input as .NET Framework standards Color structures.
        /// </summary>
        public static double DELTA_RGB(Color color_1, Color color_2)
        {
            // The byte channels are promoted to int before subtraction, so the differences stay
            // within -255..255 and cannot overflow.
            checked
            {
                double r_comparison = color_1.R - color_2.R;
                double g_comparison = color_1.G - color_2.G;
                double b_comparison = color_1.B - color_2.B;
                return Math.Sqrt(r_comparison * r_comparison + g_comparison * g_comparison +
                    b_comparison * b_comparison);
            }
        }

        /// <summary>
        /// Determines Delta_E between two colors expressed in CIELab color space, using the
        /// deprecated CIE 1994 equation.
        /// </summary>
        public static double DELTA_E_1994(CIELab_Color cielab_1, CIELab_Color cielab_2)
        {
            double C1, C2;
            double SC, dH, SH;
            double a1_2 = cielab_1.CIE_a * cielab_1.CIE_a;
            double b1_2 = cielab_1.CIE_b * cielab_1.CIE_b;
            double a2_2 = cielab_2.CIE_a * cielab_2.CIE_a;
            double b2_2 = cielab_2.CIE_b * cielab_2.CIE_b;
            double dL, da, db, dC, dL_2, da_2, db_2, dC_2;
            double K1 = 0.045, K2 = 0.015;
            dL = cielab_1.CIE_L - cielab_2.CIE_L;
            dL_2 = dL * dL;
            da = cielab_1.CIE_a - cielab_2.CIE_a;
            da_2 = da * da;
            db = cielab_1.CIE_b - cielab_2.CIE_b;
            db_2 = db * db;
            C1 = Math.Sqrt(a1_2 + b1_2);
            C2 = Math.Sqrt(a2_2 + b2_2);
            // Chroma difference; hue difference is then derived as sqrt(da^2 + db^2 - dC^2).
            dC = C1 - C2;
            dC_2 = dC * dC;
            // Rounding can make da^2 + db^2 slightly smaller than dC^2; clamping to 0 avoids
            // taking the square root of a negative.
            if (da_2 + db_2 >= dC_2)
                dH = Math.Sqrt(da_2 + db_2 - dC_2);
            else
                dH = 0;
            // Weights use only the first color's chroma, so this measure is not symmetric:
            // swapping the arguments can change the result.
            SC = 1 + K1 * C1;
            SH = 1 + K2 * C1;
            dC /= SC;
            dH /= SH;
            return Math.Sqrt(dL_2 + dC * dC + dH * dH);
        }
    }
}
