/*
 * Turns a byte count into text in 1024-based units, choosing the largest unit that the value
 * reaches.
 */
namespace Models
{
    class FileSizeFormatter
    {
        /// <summary>
        /// These are 2^30, 2^20 and 2^10 bytes.
        /// </summary>
        private const long GigabyteThreshold = 1073741824L;
        private const long MegabyteThreshold = 1048576L;
        private const long KilobyteThreshold = 1024L;

        /// <summary>
        /// These are decimal copies, so the division keeps its fraction instead of truncating as
        /// long division would.
        /// </summary>
        private const decimal GigabyteDecimal = 1073741824m;
        private const decimal MegabyteDecimal = 1048576m;
        private const decimal KilobyteDecimal = 1024m;

        public static string Format(long value, int decimals)
        {
            // The "N" format adds group separators in the current culture. For example,
            // Format(1536, 1) passes the kB check, gives 1.5, and returns "1.5 kB". Any value
            // below 1024, negatives included, ends in "Bytes".
            string mask = "N" + decimals.ToString();

            if (value >= GigabyteThreshold)
                return (value / GigabyteDecimal).ToString(mask) + " GB";
            else if (value >= MegabyteThreshold)
                return (value / MegabyteDecimal).ToString(mask) + " MB";
            else if (value >= KilobyteThreshold)
                return (value / KilobyteDecimal).ToString(mask) + " kB";
            else
                return value.ToString(mask) + " Bytes";
        }
    }
}
