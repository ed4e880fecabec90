/*
 * Builds one log text block from a heading and list entries, writing a placeholder line instead of
 * entries when the list is empty.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DomainLogic
{
    class FileListManager
    {
        public static string SerializeFileList(List<string> fileList, string heading)
        {
            StringBuilder output = new StringBuilder();
            output.Append(heading + "\n");
            if (fileList.Any())
            {
                foreach (var file in fileList)
                {
                    // Entries are appended without a separator, so each must bring its own line
                    // ending, as the messages from SaveToMedium do.
                    output.Append(file);
                }
            }
            else
            {
                output.Append("- keine");
            }
            return output.ToString();
        }
    }
}
