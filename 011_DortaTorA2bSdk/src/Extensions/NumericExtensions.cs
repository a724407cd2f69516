using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Extensions
{
    public static class NumericExtensions
    {
        /// <summary>
        /// Validates whether the elements of the specified list are in ascending order.
        /// </summary>
        /// <param name="numberList">The list of numbers to be checked.</param>
        /// <returns>True if the elements are ascending; otherwise, false.</returns>
        public static bool IsAscending(this List<int> numberList)
        {
            // A null or empty list counts as not ascending. A single element counts as ascending.
            if(numberList == null || numberList.Count <=0) return false;

            var isAscending = true;
            for(var i=0; i<numberList.Count-1; i++)
            {
                // Equal neighbours are allowed, so the check is non-decreasing. For example, [1,
                // 1, 2] returns true.
                if(numberList[i] > numberList[i+1])
                {
                    isAscending = false;
                    break;
                }
            }

            return isAscending;
        }

        /// <summary>
        /// Converts the object to a unsigned 32-bit integer (uint).
        /// </summary>
        /// <param name="number">The object to be converted.</param>
        /// <returns>
        /// The converted value if the operation is successful; otherwise, 0.
        /// </returns>
        public static uint ToUInt32(this object number)
        {
            var convertedNumber = (uint) 0;

            try
            {
                // A null input yields 0. Conversion errors such as a negative number, overflow or
                // a bad format are swallowed and also yield 0, so a result of 0 does not
                // distinguish a failure from a real zero.
                if(number != null) convertedNumber = Convert.ToUInt32(number);
            }
            catch(Exception){}

            return convertedNumber;
        }

        /// <summary>
        /// Converts the object to a unsigned 32-bit integer (uint).
        /// </summary>
        /// <param name="number">The object to be converted.</param>
        /// <returns>
        /// The converted value if the operation is successful; otherwise, 0.
        /// </returns>
        public static uint ToUInt32(this string number)
        {
            var convertedNumber = (uint)0;

            try
            {
                // Parsing uses the current culture and accepts decimal only. Text such as "-1" or
                // "4294967296" returns 0.
                if(!string.IsNullOrEmpty(number)) convertedNumber = Convert.ToUInt32(number);
            }
            catch (Exception) { }

            return convertedNumber;
        }

        /// <summary>
        /// Converts the object to a unsigned 32-bit integer (uint).
        /// </summary>
        /// <param name="number">The object to be converted.</param>
        /// <returns>
        /// The converted value if the operation is successful; otherwise, 0.
        /// </returns>
        public static uint ToUInt32(this int number)
        {
            var convertedNumber = (uint)0;

            try
            {
                // Negative input throws OverflowException, which is caught, so -5 returns 0
                // instead of wrapping around.
                convertedNumber = Convert.ToUInt32(number);
            }
            catch (Exception) { }

            return convertedNumber;
        }

        /// <summary>
        /// Validate the numeric value against the specified maximum number.
        /// </summary>
        /// <param name="number">Number to be validated.</param>
        /// <param name="max">The maximum number to be validated against.</param>
        /// <returns>
        /// The specified number if within the maximun range; otherwise, the maximum number.
        /// </returns>
        public static uint ValidateAgainstMaximumIncluding(this uint number, uint max)
        {
            // The max itself is kept, so (7, 7) returns 7 and (9, 7) returns 7.
            return number <= max ? number : max;
        }
    }
}
