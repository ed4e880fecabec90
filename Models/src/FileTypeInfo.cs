/*
 * Describes one file extension: its description, vendor, whether it will be readable in 50 years,
 * and a recommendation, all held as strings.
 */
namespace Models
{
    public class FileTypeInfo
    {
        public string Extension { get; set; }
        public string FileTypeDescription { get; set; }
        public string Vendor { get; set; }
        public string In50YearsReadable { get; set; }
        public string Recommendation { get; set; }

        public FileTypeInfo()
        {
        }

        /// <summary>
        /// The arguments are stored in the given order without any checks, so null or empty values
        /// pass through unchanged.
        /// </summary>
        public FileTypeInfo(string extension, string fileTypeDescription, string vendor, string in50YearsReadable, string recommendation)
        {
            Extension = extension;
            FileTypeDescription = fileTypeDescription;
            Vendor = vendor;
            In50YearsReadable = in50YearsReadable;
            Recommendation = recommendation;
        }
    }
}
