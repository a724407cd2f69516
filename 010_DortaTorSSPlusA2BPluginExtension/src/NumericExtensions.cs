/*
 * Converts values to uint, returning 0 instead of throwing when the input is null, empty,
 * negative, out of range or unparsable. Also clamps a uint to an upper bound.
 */
using System;

namespace DortaTor.SSPlus.A2BPluginExtensions
{
    public static class NumericExtensions
    {
        public static uint ToUInt32(this object number)
        {
            uint convertedNumber = 0;

            try
            {
                if (number != null)
                {
                    // Any conversion exception is swallowed, so both -1 and "abc" give 0. A boxed
                    // double such as 2.5 is rounded by Convert to the nearest even number, giving
                    // 2.
                    convertedNumber = Convert.ToUInt32(number);
                }
            }
            catch (Exception)
            {
            }

            return convertedNumber;
        }

        public static uint ToUInt32(this string number)
        {
            uint convertedNumber = 0;

            try
            {
                if (!string.IsNullOrEmpty(number))
                {
                    convertedNumber = Convert.ToUInt32(number);
                }
            }
            catch (Exception)
            {
            }

            return convertedNumber;
        }

        public static uint ToUInt32(this int number)
        {
            uint convertedNumber = 0;

            try
            {
                convertedNumber = Convert.ToUInt32(number);
            }
            catch (Exception)
            {
            }

            return convertedNumber;
        }

        public static uint ValidateAgainstMaximumIncluding(this uint number, uint max)
        {
            // The clamp includes the bound: 300 with max 255 gives 255, and 255 stays 255.
            return (number <= max) ? number : max;
        }
    }
}
