using System;

namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// The A2B transceiver parts the SDK handles, by part number in ascending order, as searches
    /// over the table expect.
    /// </summary>
    internal static class Chip
    {
        private static readonly int[] PartNumbers =
        {
            2320, 2322, 2327, 2328, 2401, 2402, 2403, 2410, 2420, 2421, 2422, 2423, 2425, 2426,
            2427, 2428, 2429, 2430, 2431, 2432, 2433, 2435, 2437, 2438
        };

        /// <summary>
        /// Throws when the part table is out of order.
        /// </summary>
        internal static void EnforceTableIsSorted()
        {
            for (int i = 1; i < PartNumbers.Length; i++)
            {
                if (PartNumbers[i - 1] >= PartNumbers[i])
                {
                    throw new InvalidOperationException("Chip table is not sorted at part " + PartNumbers[i].ToString());
                }
            }
        }
    }
}
