/*
 * A snapshot of a media check that holds the counts of total, valid and defect files, the current
 * filename, messages, and flags that mark the end and whether it ended with errors.
 */
namespace Models
{
    public class MediaCheckProgress
    {
        public int TotalFiles { get; set; }
        public int ValidFiles { get; set; }
        public int DefectFiles { get; set; }
        public string Filename { get; set; }
        public bool End { get; set; }
        public bool EndedWithErrors { get; set; }
        public string Messages { get; set; }
        
        public bool TotalFilesPresent { get; set; }

        /// <summary>
        /// Every property is an int, a bool or an immutable string. Because of that, this
        /// member-by-member copy is fully independent, and later changes to the original don't show
        /// in the clone.
        /// </summary>
        public MediaCheckProgress Clone()
        {
            return new MediaCheckProgress()
            {
                TotalFiles = TotalFiles,
                ValidFiles = ValidFiles,
                DefectFiles = DefectFiles,
                Filename = Filename,
                End = End,
                EndedWithErrors = EndedWithErrors,
                Messages = Messages,
                TotalFilesPresent = TotalFilesPresent
            };
        }
    }
}
