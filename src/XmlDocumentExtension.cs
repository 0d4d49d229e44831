/*
 * Reads sequence numbers from the value attributes of /eCTD/sequences/sequence elements.
 */
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace eCTDTool
{
    public static class XmlDocumentExtension
    {
        /// <summary>
        /// Returns the last sequence in document order, or null when there is none.
        /// </summary>
        public static string sequence(this XmlDocument doc)
        {
            var attr = doc.SelectSingleNode("/eCTD/sequences/sequence[last()]/@value");
            if (attr == null) return null;
            return ((XmlAttribute)attr).Value;
        }

        /// <summary>
        /// Yields every value lazily, in document order.
        /// </summary>
        public static IEnumerable<string> Sequences(this XmlDocument doc)
        {
            foreach (XmlNode seq in doc.SelectNodes("/eCTD/sequences/sequence"))
            {
                yield return seq.GetAttribute("value");
            }
        }
    }

}
