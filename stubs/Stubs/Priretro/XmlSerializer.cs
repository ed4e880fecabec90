// Stand-in for Priretro.Serialization.XmlSerializer<T> of the Priretro library, which no registry
// serves. It hands on to System.Xml.Serialization.
using System.IO;

namespace Priretro.Serialization
{
    /// <summary>
    /// Reads and writes one object of type T as XML in the given file.
    /// </summary>
    public class XmlSerializer<T> where T : new()
    {
        private readonly string _filename;

        public XmlSerializer(string filename)
        {
            _filename = filename;
        }

        /// <summary>
        /// A file that does not exist yet (first start) gives a new T.
        /// </summary>
        public T Load()
        {
            if (!File.Exists(_filename))
            {
                return new T();
            }
            using (var stream = File.OpenRead(_filename))
            {
                return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public void Save(T data)
        {
            using (var stream = File.Create(_filename))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(stream, data);
            }
        }
    }
}
