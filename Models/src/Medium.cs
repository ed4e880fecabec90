namespace Models
{
    /// <summary>
    /// A medium is a container for one or more Archives, each of them containing Sessions
    /// </summary>
    public class Medium
    {
        /// <summary>
        /// Name to identify an archive
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Notes about the Archive that are not covered by other Metadata fields
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Location where the Archive is stored
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// Default constructor
        /// </summary>
        public Medium()
        {
        }

        /// <summary>
        /// Sets only the name; notes and location stay null until assigned.
        /// </summary>
        public Medium(string name)
        {
            Name = name;
        }


    }
}
