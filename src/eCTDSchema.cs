/*
 * Parses an XML schema embedded as a resource and builds a namespace manager from the prefixes
 * declared on its root element. It then turns each named simple type that has enumerations into a
 * table, kept in one static EnumDictionary shared by all instances. The static EnumDictionary
 * property loads a throwaway instance on first use and afterwards returns the same dictionary.
 * Load must run before nsmgr or the XPath queries are usable, since _nsmgr is null until then.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Data;

namespace eCTDTool
{
    public class eCTDSchema : XmlDocument
    {
        private XmlNamespaceManager _nsmgr = null;
        /// <summary>
        /// Shared across instances; once assigned it is never replaced or cleared.
        /// </summary>
        private static EnumDictionary enumDictionary = null;

        public eCTDSchema()
            : base()
        {
        }

        public static EnumDictionary EnumDictionary
        {
            get
            {
                // If Load fails before LoadEnumTables assigns the dictionary, null is returned
                // here and the next access tries again.
                if (enumDictionary == null)
                {
                    var submDef = new eCTDSchema();
                    submDef.Load();
                }
                return enumDictionary;
            }
        }

        public XmlNamespaceManager nsmgr
        {
            get { return _nsmgr; }
        }

        // load schema file and its enumeration tables
        public bool Load()
        {
            bool ret = false;
            try
            {
                StringReader sr = new StringReader(Properties.Resources.ING_eCTDSchema);
                base.Load(sr);
                _nsmgr = eCTDSchema.GetXmlNamespaceManager(this);
                LoadEnumTables();
                ret = true;
            }
            catch
            {
            }
            return ret;
        }

        private static XmlNamespaceManager GetXmlNamespaceManager(XmlDocument doc)
        {
            XmlNamespaceManager result = new XmlNamespaceManager(doc.NameTable);
            if (doc.DocumentElement != null)
            {
                foreach (XmlAttribute attrib in doc.DocumentElement.Attributes)
                {
                    if (attrib.Name.StartsWith("xmlns:"))
                    {
                        string xmlns = attrib.Name.Substring("xmlns".Length + 1);
                        result.AddNamespace(xmlns, attrib.Value);
                    }
                    else if (attrib.Name == "xmlns")
                    {
                        // The default namespace is registered under the prefix "hl7" so XPath
                        // queries can reach its elements, because XPath has no default namespace.
                        result.AddNamespace("hl7", attrib.Value);
                    }
                }
            }
            return result;
        }

        private void LoadEnumTables()
        {
            try
            {
                // The dictionary is assigned before the types are read, so a later load returns
                // here even if the first one stopped partway through on an exception.
                if (enumDictionary != null)
                {
                    return;
                }

                if (enumDictionary == null)
                {
                    enumDictionary = new EnumDictionary();
                }

                // The "xs" prefix must be declared on the schema root; otherwise this query throws
                // and the catch below leaves the dictionary empty.
                XmlNodeList nodes = this.SelectNodes("/xs:schema/xs:simpleType[@name and xs:restriction/xs:enumeration]", this.nsmgr);
                foreach (XmlNode n in nodes)
                {
                    string simpleTypeName = ((XmlElement)n).GetAttribute("name");
                    DataTable dt = new DataTable(simpleTypeName);
                    dt.Columns.Add("value", typeof(string));
                    dt.Columns.Add("label", typeof(string));
                    dt.Columns.Add("outputPath", typeof(string));
                    XmlNodeList enumNodes = n.SelectNodes("xs:restriction/xs:enumeration[@value]", this.nsmgr);
                    // Each table starts with a fixed placeholder row whose value and outputPath
                    // are empty, so an empty code resolves to that row's label.
                    DataRow nullDr = dt.NewRow();
                    nullDr["label"] = "なし";
                    nullDr["value"] = "";
                    nullDr["outputPath"] = "";
                    dt.Rows.InsertAt(nullDr, 0);
                    foreach (XmlNode nEnum in enumNodes)
                    {
                        string value = ((XmlElement)nEnum).GetAttribute("value");
                        // Japanese documentation is preferred, then the first documentation
                        // element of any language; with neither, the text is empty, giving a label
                        // such as "A : ".
                        XmlNode docNode = nEnum.SelectSingleNode("xs:annotation/xs:documentation[@xml:lang='ja']", this.nsmgr);
                        string documentation = "";
                        if (docNode != null)
                        {
                            documentation = docNode.InnerText;
                        }
                        else
                        {
                            docNode = nEnum.SelectSingleNode("xs:annotation/xs:documentation", this.nsmgr);
                            if (docNode != null)
                            {
                                documentation = docNode.InnerText;
                            }
                        }
                        DataRow dr = dt.NewRow();
                        dr["value"] = value;
                        // For value "A" and documentation "Intro" the label is "A : Intro", the
                        // shape that EnumDictionary.GetDefaultTitle depends on when it cuts at the
                        // first colon.
                        dr["label"] = string.Format("{0} : {1}", value, documentation);
                        XmlNode node = nEnum.SelectSingleNode("xs:annotation/xs:appinfo[@source='outputPath']", this.nsmgr);
                        if (node != null)
                        {
                            dr["outputPath"] = node.InnerText;
                        }
                        dt.Rows.Add(dr);
                    }
                    dt.AcceptChanges();
                    // A second simple type with the same name makes Add throw, which ends the load
                    // and keeps only the tables read so far.
                    enumDictionary.Add(simpleTypeName, dt);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
