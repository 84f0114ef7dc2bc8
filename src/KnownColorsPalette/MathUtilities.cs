/*
 * Rounds a double to a fixed number of decimal places using a lookup table of powers of ten, and
 * converts between radians and degrees.
 */
using System;
namespace KnownColorsPalette {
    public class MathUtilities {
        private static int[] powers = {
			1,
			10,
			100,
			1000,
			10000,
			100000,
			1000000,
			10000000,
			100000000,
			1000000000
		};
        /// <summary>
        /// Example: 0.6667 at 3 places gives 666.7 + 0.5 = 667.2, rounded down to 667, so 0.667.
        /// </summary>
        public static double round(double number, int decimal_places) {
            if (decimal_places < 0 || decimal_places > 9) {
                throw new ArgumentException("Precision out of range [0,9]", "decimal_places");
            }
            int power = powers[decimal_places];
            // Adding 0.5 before Floor rounds halves upward, so -0.5 at 0 places becomes 0; the
            // checked cast throws OverflowException when the scaled value exceeds the int range.
            int num = checked((int)Math.Floor(number * power + 0.5));
            return (double)num / power;
        }
        public static double rad2deg(double radians) {
            return radians / Math.PI * 180.0;
        }
        public static double deg2rad(double degrees) {
            return degrees * Math.PI / 180.0;
        }
    }
}
