/*
 * Wraps one review element of an XML document and exposes it for reading and editing. The string
 * properties read and write attributes on that element, and the two list properties wrap each
 * Ingredient or ProductCategory child in an XmlBindModel. Reads and changes all go straight to the
 * held node, so edits land in its owner document. The add methods create elements through that
 * document and append them under the existing container child. The remove methods find a match
 * through the list properties and detach it from its parent.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;

namespace eCTDTool
{
    public class Review
    {
        /// <summary>
        /// The wrapped element; every member reads or changes it in place.
        /// </summary>
        XmlNode nodeReview;
        public Review(XmlNode nodeReview)
        {
            this.nodeReview = nodeReview;
        }
        public string ManufacturedProduct
        {
            get { return nodeReview.GetAttribute("ManufacturedProduct"); }
            set { nodeReview.SetAttribute("ManufacturedProduct", value); }
        }
        public string uuid {
            get { return nodeReview.GetAttribute("uuid"); }
            set { nodeReview.SetAttribute("uuid", value); }
        }

        public string Applicant
        {
            get { return nodeReview.GetAttribute("Applicant"); }
            set { nodeReview.SetAttribute("Applicant", value); }
        }
        
        public string StatusCode
        {
            get { return nodeReview.GetAttribute("StatusCode"); }
            set { nodeReview.SetAttribute("StatusCode", value); }
        }
        
        /// <summary>
        /// Runs a fresh XPath query each time it is enumerated, so it reflects adds and removes
        /// made since.
        /// </summary>
        public IEnumerable<XmlBindModel> Ingredients
        {
            get
            {
                foreach (XmlNode nodeIngredient in nodeReview.SelectNodes("Ingredients/Ingredient"))
                    yield return new XmlBindModel(nodeIngredient);

            }
            
        }

        public IEnumerable<XmlBindModel> ProductCategories
        {
            get
            {
                foreach (XmlNode nodeProductCategory in nodeReview.SelectNodes("ProductCategories/ProductCategory"))
                    yield return new XmlBindModel(nodeProductCategory);

            }
        }

        /// <summary>
        /// The name becomes the element text, and the code and OID become attributes; the new
        /// element goes after any existing Ingredient children.
        /// </summary>
        public void AddIngredient(string ingredient, string code,string oid)
        {
            XmlNode nodes = nodeReview.SelectSingleNode("Ingredients");
            XmlNode node = nodeReview.OwnerDocument.CreateElement("Ingredient");
            node.InnerText = ingredient;
            node.SetAttribute("Code",code);
            node.SetAttribute("CodeSystemOID",oid);
            nodes.AppendChild(node);
        }
        public void RemoveIngredient(string ingredient, string code)
        {
            // Matches on both text and Code. With duplicates only the first match is removed, and
            // no match leaves the document unchanged.
            XmlBindModel node = this.Ingredients.FirstOrDefault(n =>n.innerText== ingredient && n.GetAttribute("Code") == code);
            if (node != null)
            {
                node.Node.ParentNode.RemoveChild(node.Node);
            }
        }

        /// <summary>
        /// Unlike an ingredient, a category stores no Code attribute, only its text and
        /// CodeSystemOID.
        /// </summary>
        public void AddProductCategory(string s,string oid)
        {
            XmlNode nodes = nodeReview.SelectSingleNode("ProductCategories");
            XmlNode node = nodeReview.OwnerDocument.CreateElement("ProductCategory");
            node.InnerText = s;
            node.SetAttribute("CodeSystemOID", oid);
            nodes.AppendChild(node);
        }
        public void RemoveProductCategory(string s)
        {
            // Matches by text alone, ignoring the OID, so the first category with that text is
            // removed.
            XmlBindModel node = this.ProductCategories.FirstOrDefault(n => n.innerText == s);
            if (node != null)
            {
                node.Node.ParentNode.RemoveChild(node.Node);
            }
        }
        
    }
    
}
