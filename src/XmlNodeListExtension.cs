/*
 * Adapts the non-generic XmlNodeList into typed XmlNode sequences for generic or LINQ-style code.
 * AsEnumerable yields nodes lazily in list order, while Reverse copies every node first and
 * returns them last to first.
 */
namespace eCTDTool
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml;

    public static class XmlNodeListExtension
    {
        public static IEnumerable<XmlNode> AsEnumerable(this XmlNodeList nodeList)
        {
            foreach (XmlNode node in nodeList)
            {
                yield return node;
            }
        }

        public static IEnumerable<XmlNode> Reverse(this XmlNodeList nodeList)
        {
            // Copying is eager, so the returned order is fixed when the method is called, and
            // List.Reverse then flips that copy in place.
            List<XmlNode> list = new List<XmlNode>();
            foreach (XmlNode node in nodeList)
            {
                list.Add(node);
            }
            list.Reverse();
            return list;
        }
    }
}
