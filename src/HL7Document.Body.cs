/*
 * Wraps a loaded HL7 message tree as a typed model: string properties read and write attributes at
 * fixed paths, and list properties rebuild repeated sections from template elements. Every path is
 * an XPath query under the root PORP_IN000001UV, resolved through the lazily built namespace
 * manager, so the message has to be loaded before the first query. Each list setter takes a
 * prototype element, deep-clones it once per input item, fills the clone, inserts it where the
 * prototype sat and then removes the prototype, so one setter can run only once per loaded
 * message. The Documents and CoUs setters also depend on indexPath, basePath, outputMode and the
 * three vocabulary names being set first. The last three methods check a filled message before
 * import: identifiers against the database, and keyword codes against local definitions and the
 * selected vocabularies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Data.Entity;
using eCTDTool.Utility;

namespace eCTDTool
{
	/// <summary>
	/// All queries use the prefix hl7, which GetXmlNamespaceManager binds to the root's default
	/// namespace. A message whose root has no default xmlns declaration leaves hl7 unbound, and
	/// every query below then throws an XPathException.
	/// </summary>
	public class HL7Document : XmlDocument
	{
		/// <summary>
		/// Cache behind nsmgr. It is built once, on first use, and never rebuilt, so a read before
		/// the document is loaded caches a manager that lacks the hl7 prefix.
		/// </summary>
		private XmlNamespaceManager _nsmgr;


		public HL7Document():base()
		{
			
		}

		/// <summary>
		/// Folder prefix for document reference paths in the Documents setter. It is combined with
		/// computed output paths, and when a relative path climbs exactly one level its parent
		/// directory is used instead.
		/// </summary>
		public string indexPath { get; set; }

		/// <summary>
		/// Absolute location against which stored output file paths are made relative in the
		/// Documents setter. It must parse as an absolute Uri. Uri.MakeRelativeUri treats a last
		/// segment without a trailing separator as a file name, so the trailing separator changes
		/// the result.
		/// </summary>
		public string basePath { get; set; }

		/// <summary>
		/// Chooses how documents with status FileReuse are referenced. ReusedDocuments builds a
		/// fresh path under indexPath; any other mode points at the file's earlier output location
		/// found in the database.
		/// </summary>
		public HL7OutputMode outputMode{ get; set; }
		
		/// <summary>
		/// Lazily created so that it sees the root's namespace declarations as they stand when it
		/// is first read.
		/// </summary>
		public XmlNamespaceManager nsmgr { 
		    get 
		    {
		        if (_nsmgr == null)
		        {
		            _nsmgr = HL7Document.GetXmlNamespaceManager(this);
		        }
		        return _nsmgr;
		    }
		}

		/// <summary>
		/// Copies the root element's namespace declarations into a manager over the document's name
		/// table. Declarations on descendant elements are not seen.
		/// </summary>
		private static XmlNamespaceManager GetXmlNamespaceManager(XmlDocument doc)
	    {
	        XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);

	        XmlElement root = doc.DocumentElement;
	        if (root != null)
	        {
	            foreach (XmlAttribute attr in doc.DocumentElement.Attributes)
	            {
	                if (attr.Name.StartsWith("xmlns:"))
	                {
	                    // The prefix is what follows the colon: "xmlns".Length + 1 is 6, so an
	                    // attribute named xmlns:xsi gives the key xsi.
	                    string key = attr.Name.Substring("xmlns".Length + 1);
	                    nsmgr.AddNamespace(key, attr.Value);
	                }
	                else if (attr.Name == "xmlns")
	                {
	                    // XPath 1.0 has no default namespace, so unprefixed elements in the
	                    // default namespace can only be matched through a prefix; that prefix is
	                    // hl7.
	                    nsmgr.AddNamespace("hl7", attr.Value);
	                }
	            }
	        }

	        return nsmgr;
	    }

		#region application node

		/// <summary>
		/// Root identifier of the application. The setter writes the value as given, with no empty
		/// check. CheckUUIDDuplication uses it to look for conflicts.
		/// </summary>
		public string ApplicationUUID {
            get {
                XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:id/hl7:item", nsmgr);
	            return nodeApplication.GetAttribute("root");
            }
            set{
                XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:id/hl7:item", nsmgr);
	            nodeApplication.SetAttribute("root", value);
            }
        }

        /// <summary>
        /// Extension part of the application identifier. Setting null or empty removes the
        /// attribute instead of writing an empty one.
        /// </summary>
        public string ApplicationExtension
        {
            get {
	            XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:id/hl7:item", nsmgr);
	            return nodeApplication.GetAttribute("extension");
            }
            set{
	            XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:id/hl7:item", nsmgr);

                if (!string.IsNullOrEmpty(value))
                {
                    nodeApplication.SetAttribute("extension", value);
                }
                else
                {
                    ((XmlElement)nodeApplication).RemoveAttribute("extension");
                }
            }
        }

        /// <summary>
        /// Setting null or empty removes the whole application code element, not just its
        /// attribute. ApplicationCodeOID then finds no element, and its setter does nothing.
        /// </summary>
        public string ApplicationCode {
            get {
                XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:code", nsmgr);
	            return nodeApplication.GetAttribute("code");
            }
            set
            {
                XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:code", nsmgr);

                if (!string.IsNullOrEmpty(value))
                {
                    nodeApplication.SetAttribute("code", value);
                }
                else
                {
                    nodeApplication.ParentNode.RemoveChild(nodeApplication);
                }
            }
        }

        /// <summary>
        /// The setter checks for a missing code element first, so it is silently ignored after
        /// ApplicationCode has removed that element.
        /// </summary>
        public string ApplicationCodeOID
        {
            get
            {
                XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:code", nsmgr);
	            return nodeApplication.GetAttribute("codeSystem");
            }
            set
            {
                XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:code", nsmgr);
                if (nodeApplication != null)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        nodeApplication.SetAttribute("codeSystem", value);
                    }
                    else
                    {
                        ((XmlElement)nodeApplication).RemoveAttribute("codeSystem");
                    }
                }
            }
        }
		
		/// <summary>
		/// Related application references. The setter reads the UUID, ReferenceReasonCode and
		/// ReferenceReasonCodeOID attributes of each input node and expands the reference element
		/// marked template='true' into one reference per input node.
		/// </summary>
		public IEnumerable<XmlNode> RelatedApplications
		{
			get{
				return this.SelectNodes("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:reference/hl7:applicationReference",nsmgr).AsEnumerable();
			}
			
			set
			{
				// Count() enumerates the input once here, and the loop below enumerates it again,
				// so the sequence must give the same items both times.
				if(value.Count() == 0)
				{
                    // With no input the template is removed, so the output has no reference
                    // element at all.
                    XmlNode nodeReference = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:reference[@template='true'][hl7:applicationReference]", nsmgr);
                    nodeReference.ParentNode.RemoveChild(nodeReference);
				}
                else
                {
                    XmlNode nodeReference = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:reference[@template='true'][hl7:applicationReference]", nsmgr);
                    // The nearest following sibling is captured before any clone goes in. Each
                    // clone is inserted before it, which keeps input order. For template T
                    // followed by S and inputs A and B, the parent reads T, A, B, S, and then T is
                    // removed. If T is the last child, the sibling is null and InsertBefore
                    // appends at the end.
                    XmlNode nodeReferenceFollowingSibling = nodeReference.SelectSingleNode("following-sibling::*",nsmgr);

                    foreach (XmlNode node in value)
                    {
                        // The deep clone copies the id and reasonCode children, which the steps
                        // below fill or remove.
                        XmlNode nodeNewReference = nodeReference.CloneNode(true);

                        ((XmlElement)nodeNewReference).RemoveAttribute("template");

                        // An input without a UUID gets no id element at all, rather than an empty
                        // root.
                        string UUID = node.GetAttribute("UUID");
                        if (!string.IsNullOrEmpty(UUID))
                        {
                            nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:id", nsmgr).SetAttribute("root", UUID);
                        }
                        else
                        {
                            XmlNode nodeIDToBeRemoved = nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:id", nsmgr);
                            nodeIDToBeRemoved.ParentNode.RemoveChild(nodeIDToBeRemoved);
                        }

                        string ReferenceReasonCode = node.GetAttribute("ReferenceReasonCode");
                        string ReferenceReasonCodeOID = node.GetAttribute("ReferenceReasonCodeOID");

                        // Only when both reason values are empty is the reasonCode element
                        // dropped. It is removed only if it has an item child.
                        if (string.IsNullOrEmpty(ReferenceReasonCode) && string.IsNullOrEmpty(ReferenceReasonCodeOID))
                        {
                            XmlNode nodeReasonCodeToBeRemoved = nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:reasonCode[hl7:item]", nsmgr);
                            if (nodeReasonCodeToBeRemoved != null)
                            {
                                nodeReasonCodeToBeRemoved.ParentNode.RemoveChild(nodeReasonCodeToBeRemoved);
                            }
                        }
                        else
                        {
                            // If at least one reason value exists, reasonCode stays, and each of
                            // code and codeSystem is set or removed on its own.
                            if (!string.IsNullOrEmpty(ReferenceReasonCode))
                            {
                                nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:reasonCode/hl7:item", nsmgr).SetAttribute("code", ReferenceReasonCode);
                            }
                            else
                            {
                                nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:reasonCode/hl7:item", nsmgr).RemoveAttribute("code");
                            }

                            if (!string.IsNullOrEmpty(ReferenceReasonCodeOID))
                            {
                                nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:reasonCode/hl7:item", nsmgr).SetAttribute("codeSystem", ReferenceReasonCodeOID);
                            }
                            else
                            {
                                nodeNewReference.SelectSingleNode("hl7:applicationReference/hl7:reasonCode/hl7:item", nsmgr).RemoveAttribute("codeSystem");
                            }
                        }

                        nodeReference.ParentNode.InsertBefore(nodeNewReference, nodeReferenceFollowingSibling);
                    }
                    // The template goes last. A second call of this setter finds no template and
                    // cannot rebuild the list.
                    nodeReference.ParentNode.RemoveChild(nodeReference);
                }
			}
		}
		
		#endregion 
		
		#region submission node

        /// <summary>
        /// Extension of the submission identifier. An empty value removes the attribute.
        /// </summary>
        public string SubmissionExtension
        {
            get
            {
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:id/hl7:item", nsmgr);
                return nodeSubmission.GetAttribute("extension");
            }
            set
            {
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:id/hl7:item", nsmgr);

                if (!string.IsNullOrEmpty(value))
                {
                    nodeSubmission.SetAttribute("extension", value);
                }
                else
                {
                    ((XmlElement)nodeSubmission).RemoveAttribute("extension");
                }
            }
        }

        /// <summary>
        /// Root identifier of the submission, written without an empty check. It is paired with
        /// ApplicationUUID in every duplicate check.
        /// </summary>
        public string SubmissionUUID
        {
            get
            {
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:id/hl7:item", nsmgr);
                return nodeSubmission.GetAttribute("root");
            }
            set
            {
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:id/hl7:item", nsmgr);
                nodeSubmission.SetAttribute("root", value);
            }
        }

		/// <summary>
		/// An empty value removes the submission code element itself. SubmissionCodeOID then finds
		/// nothing to change.
		/// </summary>
		public string SubmissionCode
		{
			get
			{
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:code", nsmgr);
                return nodeSubmission.GetAttribute("code");
			}
            set
            {
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:code", nsmgr);
                if (!string.IsNullOrEmpty(value))
                {
                    nodeSubmission.SetAttribute("code", value);
                }
                else
                {
                    nodeSubmission.ParentNode.RemoveChild(nodeSubmission);
                }
            }
		}
		
		/// <summary>
		/// Guarded against a missing code element, which SubmissionCode removes when it is given an
		/// empty value.
		/// </summary>
		public string SubmissionCodeOID
		{
			get
			{
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:code", nsmgr);
                return nodeSubmission.GetAttribute("codeSystem");
			}
			set
			{
                XmlNode nodeSubmission = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:code", nsmgr);
                if (nodeSubmission != null)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        nodeSubmission.SetAttribute("codeSystem", value);
                    }
                    else
                    {
                        ((XmlElement)nodeSubmission).RemoveAttribute("codeSystem");
                    }
                }
			}
		}
		#endregion 
		
		#region submissionUnit node
		/// <summary>
		/// Sequence number as text. The Reviews setter compares it as a string with each review's
		/// sequence attribute, and CheckUUIDDuplication parses it as a long.
		/// </summary>
		public string SequenceNumber
		{
			get
			{
                XmlNode nodeSequenceNumber = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:sequenceNumber", nsmgr);
                return nodeSequenceNumber.GetAttribute("value");
			}
			set
			{
                XmlNode nodeSequenceNumber = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:sequenceNumber", nsmgr);
                nodeSequenceNumber.SetAttribute("value", value);
			}
		}

		/// <summary>
		/// All three submissionUnit id properties go through _submissionUnit, which runs its query
		/// again on every access.
		/// </summary>
		public string SubmissionUnitExtension
		{
			get
			{
				XmlNode nodeId = _submissionUnit.SelectSingleNode("hl7:id", nsmgr);
                return nodeId.GetAttribute("extension");
			}
			set
			{
				XmlNode nodeId = _submissionUnit.SelectSingleNode("hl7:id", nsmgr);
                if (!string.IsNullOrEmpty(value))
                {
                    nodeId.SetAttribute("extension", value);
                }
                else
                {
                    ((XmlElement)nodeId).RemoveAttribute("extension");
                }
			}
		}

		public string SubmissionUnitUUID
		{
			get
			{
				XmlNode nodeId = _submissionUnit.SelectSingleNode("hl7:id", nsmgr);
                return nodeId.GetAttribute("root");
			}
			set
			{
				XmlNode nodeId = _submissionUnit.SelectSingleNode("hl7:id", nsmgr);
                nodeId.SetAttribute("root", value);
			}
		}

		/// <summary>
		/// An empty value removes updateMode instead of writing it empty.
		/// </summary>
		public string SubmissionUnitUpdateMode
		{
			get
			{
				XmlNode nodeId = _submissionUnit.SelectSingleNode("hl7:id", nsmgr);
                return nodeId.GetAttribute("updateMode");
			}
			set
			{
				XmlNode nodeId = _submissionUnit.SelectSingleNode("hl7:id", nsmgr);
                if (!string.IsNullOrEmpty(value))
                {
                    nodeId.SetAttribute("updateMode", value);
                }
                else
                {
                    ((XmlElement)nodeId).RemoveAttribute("updateMode");
                }
			}
		}
		
		/// <summary>
		/// Not cached. Each access runs the query again, so it always reflects the current tree,
		/// including any removals.
		/// </summary>
		private XmlNode _submissionUnit{
            get {
                return this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit", nsmgr);
            }
		}

        /// <summary>
        /// Also a fresh query on each access. After SubmissionUnitCode removes the element it
        /// returns no node.
        /// </summary>
        private XmlNode _submissionUnitCode
        {
            get
            {
                return _submissionUnit.SelectSingleNode("hl7:code", nsmgr);
            }
        }

		/// <summary>
		/// An empty value removes the code element, not just the code attribute.
		/// </summary>
		public string SubmissionUnitCode
		{
			get
			{
                return _submissionUnitCode.GetAttribute("code");
			}
			set
			{
                if (!string.IsNullOrEmpty(value))
                {
                    _submissionUnitCode.SetAttribute("code", value);
                }
                else
                {
                    // Both calls to _submissionUnitCode run before the removal, so they find the
                    // same element.
                    _submissionUnitCode.ParentNode.RemoveChild(_submissionUnitCode);
                }
			}
		}
		
		/// <summary>
		/// The null test makes this setter do nothing once SubmissionUnitCode has removed the code
		/// element.
		/// </summary>
		public string SubmissionUnitCodeOID
		{
			get
			{
                return _submissionUnitCode.GetAttribute("codeSystem");
			}
            set
            {
                if (_submissionUnitCode != null)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        _submissionUnitCode.SetAttribute("codeSystem", value);
                    }
                    else
                    {
                        ((XmlElement)_submissionUnitCode).RemoveAttribute("codeSystem");
                    }
                }
            }
		}
		
		/// <summary>
		/// The only getter here that returns null when its element is missing; the others read from
		/// the found node without a check.
		/// </summary>
		public string CategoryEvent
		{
			get
			{
                XmlNode nodeCode = _submissionUnit.SelectSingleNode("hl7:componentOf2/hl7:categoryEvent/hl7:code", nsmgr);
                return nodeCode != null ? nodeCode.GetAttribute("code") : null;
			}
			set
			{
                XmlNode nodeCode = _submissionUnit.SelectSingleNode("hl7:componentOf2/hl7:categoryEvent/hl7:code", nsmgr);
                if (!string.IsNullOrEmpty(value))
                {
                    nodeCode.SetAttribute("code", value);
                }
                else
				{
					// An empty value removes the enclosing componentOf2, found by climbing the
					// ancestor axis from the code element. After that, both category properties
					// find no code element.
					XmlNode nodeComponentOf2 = nodeCode.SelectSingleNode("ancestor::hl7:componentOf2", nsmgr);
					nodeComponentOf2.ParentNode.RemoveChild(nodeComponentOf2);
				}
			}
		}
		
		/// <summary>
		/// The setter is guarded against the missing element left after CategoryEvent is cleared.
		/// The getter has no such check.
		/// </summary>
		public string CategoryEventOID
		{
			get
			{
                XmlNode nodeCode = _submissionUnit.SelectSingleNode("hl7:componentOf2/hl7:categoryEvent/hl7:code", nsmgr);
                return nodeCode.GetAttribute("codeSystem");
			}
			set
			{
                XmlNode nodeCode = _submissionUnit.SelectSingleNode("hl7:componentOf2/hl7:categoryEvent/hl7:code", nsmgr);
                if (nodeCode != null)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        nodeCode.SetAttribute("codeSystem", value);
                    }
                    else
                    {
                        ((XmlElement)nodeCode).RemoveAttribute("codeSystem");
                    }
                }
			}
		}
		
		/// <summary>
		/// Review entries of the submission. The setter expands the subject2 element marked
		/// template='true' and holding a review, once for each input whose sequence matches this
		/// message's sequence.
		/// </summary>
		public IEnumerable<XmlNode> Reviews
		{
			get{
				return this.SelectNodes("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:subject2/hl7:review",nsmgr).AsEnumerable();
			}
			set
			{
				// With empty input the template is removed. Non-empty input in which no item
				// matches the sequence gives the same result, because the template is also removed
				// after the loop.
				if(value.Count() == 0)
				{
                    XmlNode nodeReview = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:subject2[@template='true'][hl7:review]", nsmgr);
                    nodeReview.ParentNode.RemoveChild(nodeReview);
				}
                else
                {
                    XmlNode nodeReview = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:subject2[@template='true'][hl7:review]", nsmgr);
                    // Captured before any insertion, as in RelatedApplications, so that reviews
                    // keep input order in the template's place.
                    XmlNode nodeReviewFollowingSibling = nodeReview.SelectSingleNode("following-sibling::*");

                    foreach (XmlNode node in value)
                    {
                        // The comparison is on exact strings: "3" and "03" do not match.
                        // SequenceNumber is queried again on every pass.
                        if (node.GetAttribute("sequence") == this.SequenceNumber)
                        {
                            XmlNode nodeNewReview = nodeReview.CloneNode(true);

                            XmlNode nodeInnerReview = nodeNewReview.SelectSingleNode("hl7:review", nsmgr);

                            ((XmlElement)nodeNewReview).RemoveAttribute("template");

                            // The Review object built from the input node supplies every value
                            // written below.
                            Review review = new Review(node);

                            nodeInnerReview.SelectSingleNode("hl7:id", nsmgr).SetAttribute("root", review.uuid);

                            // Only the status text active produces a full review with product,
                            // holder, ingredients and categories. Any other status produces a
                            // suspended one.
                            if (review.StatusCode == "active")
                            {
                                //<statusCode code="active"/>
                                nodeInnerReview.SelectSingleNode("hl7:statusCode", nsmgr).SetAttribute("code", "active");

                                // The product name is written as given, even if it is empty.
                                nodeInnerReview.SelectSingleNode("hl7:subject1/hl7:manufacturedProduct/hl7:manufacturedProduct/hl7:name/hl7:part", nsmgr).SetAttribute("value", review.ManufacturedProduct);


                                // With no applicant, the whole holder element is removed instead
                                // of keeping an empty name.
                                if (!string.IsNullOrEmpty(review.Applicant))
                                {
                                    nodeInnerReview.SelectSingleNode("hl7:holder/hl7:applicant/hl7:sponsorOrganization/hl7:name/hl7:part", nsmgr).SetAttribute("value", review.Applicant);
                                }
                                else
                                {
                                    XmlNode nodeHolder = nodeInnerReview.SelectSingleNode("hl7:holder", nsmgr);
                                    nodeHolder.ParentNode.RemoveChild(nodeHolder);
                                }

                                // The single ingredient element in the fresh clone is the
                                // prototype. Each ingredient is appended to the end of the same
                                // parent, and then the prototype is removed. No ingredients means
                                // no ingredient element remains.
                                XmlNode nodeIngredient = nodeInnerReview.SelectSingleNode("hl7:subject1/hl7:manufacturedProduct/hl7:manufacturedProduct/hl7:ingredient", nsmgr);

                                foreach (XmlBindModel ingredient in review.Ingredients)
                                {
                                    XmlNode nodeNewIngredient = nodeIngredient.CloneNode(true);

                                    // For the name value and for the Code and CodeSystemOID
                                    // attributes, each is set when non-empty and removed
                                    // otherwise, so no leftover from the template survives.
                                    if (!string.IsNullOrEmpty(ingredient.innerText))
                                    {
                                        nodeNewIngredient.SelectSingleNode("hl7:ingredientSubstance/hl7:name/hl7:part", nsmgr).SetAttribute("value", ingredient.innerText);
                                    }
                                    else
                                    {
                                        nodeNewIngredient.SelectSingleNode("hl7:ingredientSubstance/hl7:name/hl7:part", nsmgr).RemoveAttribute("value");
                                    }

                                    string Code = ingredient.GetAttribute("Code");
                                    if (!string.IsNullOrEmpty(Code))
                                    {
                                        nodeNewIngredient.SelectSingleNode("hl7:ingredientSubstance/hl7:name/hl7:part", nsmgr).SetAttribute("code", Code);
                                    }
                                    else
                                    {
                                        nodeNewIngredient.SelectSingleNode("hl7:ingredientSubstance/hl7:name/hl7:part", nsmgr).RemoveAttribute("code");
                                    }

                                    string CodeSystemOID = ingredient.GetAttribute("CodeSystemOID");
                                    if (!string.IsNullOrEmpty(CodeSystemOID))
                                    {
                                        nodeNewIngredient.SelectSingleNode("hl7:ingredientSubstance/hl7:name/hl7:part", nsmgr).SetAttribute("codeSystem", CodeSystemOID);
                                    }
                                    else
                                    {
                                        nodeNewIngredient.SelectSingleNode("hl7:ingredientSubstance/hl7:name/hl7:part", nsmgr).RemoveAttribute("codeSystem");
                                    }

                                    nodeIngredient.ParentNode.AppendChild(nodeNewIngredient);
                                }

                                nodeIngredient.ParentNode.RemoveChild(nodeIngredient);

                                // This subject2 is a child of the inner review and is the product
                                // category prototype, not the outer subject2 the review template
                                // sits in.
                                XmlNode nodeProductCategory = nodeInnerReview.SelectSingleNode("hl7:subject2", nsmgr);

                                // Category code comes from the bound text and codeSystem from the
                                // source node's CodeSystemOID attribute. Neither has an empty
                                // check.
                                foreach (XmlBindModel productCat in review.ProductCategories)
                                {
                                    XmlNode nodeNewProductCategory = nodeProductCategory.CloneNode(true);
                                    nodeNewProductCategory.SelectSingleNode("hl7:productCategory/hl7:code", nsmgr).SetAttribute("code", productCat.innerText);
                                    nodeNewProductCategory.SelectSingleNode("hl7:productCategory/hl7:code", nsmgr).SetAttribute("codeSystem", productCat.Node.GetAttribute("CodeSystemOID"));
                                    nodeProductCategory.ParentNode.AppendChild(nodeNewProductCategory);
                                }

                                // The prototype is dropped after all categories are appended, so
                                // zero categories leave none.
                                nodeProductCategory.ParentNode.RemoveChild(nodeProductCategory);
                            }
                            else
                            {
                                //<statusCode code="suspended"/>
                                nodeInnerReview.SelectSingleNode("hl7:statusCode", nsmgr).SetAttribute("code", "suspended");

                                //remove nodes
                                nodeInnerReview.RemoveChild(nodeInnerReview.SelectSingleNode("hl7:subject1", nsmgr));
                                // The holder is still present here, because only the active branch
                                // can remove it from a fresh clone.
                                nodeInnerReview.RemoveChild(nodeInnerReview.SelectSingleNode("hl7:holder", nsmgr));
                                // A suspended review keeps its id and status but loses its
                                // product, holder and category parts.
                                nodeInnerReview.RemoveChild(nodeInnerReview.SelectSingleNode("hl7:subject2", nsmgr));
                            }

                            // Reviews are inserted in place of the template, in input order.
                            nodeReview.ParentNode.InsertBefore(nodeNewReview, nodeReviewFollowingSibling);
                        }
                    }
                    // The template is removed even when no input matched, so the message has no
                    // template left.
                    nodeReview.ParentNode.RemoveChild(nodeReview);
                }
			}
		}
		
		/// <summary>
		/// Document entries of the application. The setter turns each input document node into one
		/// component entry, using the histories and propertyhistory entries recorded for the owner
		/// document's current sequence.
		/// </summary>
		public IEnumerable<XmlNode> Documents
		{
			get{
				return this.SelectNodes("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:component/hl7:document",nsmgr).AsEnumerable();
			}
			set
			{
				if(value.Count() > 0)
				{
					XmlDocument xmlDoc = value.First().OwnerDocument;
				}
				
                // The first component under application is the prototype. Clones go before its
                // following sibling and the prototype is removed at the end.
                XmlNode nodeDocument = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:component", nsmgr);
                XmlNode nodeDocumentFollowingSibling = nodeDocument.SelectSingleNode("following-sibling::*");
                
                foreach (XmlNode node in value)
                {
                    // Both lookups are tied to the owner document's sequence. If that sequence is
                    // 2, the first query is history[@sequence='2'].
                    XmlNode historyNode = node.HistoriesNode().SelectSingleNode(string.Format("history[@sequence='{0}']", node.OwnerDocument.sequence()));
                    XmlNode propertyHistoryNode = node.HistoriesNode().SelectSingleNode(string.Format("propertyhistory[@sequence='{0}'][@propName='title']", node.OwnerDocument.sequence()));

                    // Reused documents never get a full entry. Clearing historyNode leaves only
                    // the title-change branch open to them.
                    if (node.GetAttribute("status") == "DocReuse")
                        historyNode = null;

                    // A non-suspend history at this sequence produces a full entry with id, title,
                    // file reference and integrity check. A suspend history gets no entry here.
                    if (historyNode != null && historyNode.GetAttribute("ope") != "Suspend")
                    {
                        XmlNode nodeNewDocument = nodeDocument.CloneNode(true);
                        nodeNewDocument.SelectSingleNode("hl7:document/hl7:id", nsmgr).SetAttribute("root", node.GetAttribute("docid"));

                        nodeNewDocument.SelectSingleNode("hl7:document/hl7:title", nsmgr).SetAttribute("value", node.DocumentTitle()); ;

                        // New files, and reused files in ReusedDocuments mode, are referenced by a
                        // computed path. With indexPath "m1", an output path "a\b" and source "My
                        // File.pdf", the result is m1/a/b/MyFile.pdf.
                        if (string.IsNullOrEmpty(node.GetAttribute("status")) || (node.GetAttribute("status") == "FileReuse" && outputMode == HL7OutputMode.ReusedDocuments))
                        {
                            string path = node.OutputPath(this.UserCV);
                            path = System.IO.Path.Combine(indexPath, path);

                            string fileName = System.IO.Path.GetFileName(node.SourceFilePath());
                            // All spaces are stripped from the file name, not just leading and
                            // trailing ones.
                            fileName = fileName.Replace(" ", "");

                            string filePath = System.IO.Path.Combine(path, fileName);
                            filePath = filePath.Replace('\\', '/');
                            nodeNewDocument.SelectSingleNode("hl7:document/hl7:text/hl7:reference", nsmgr).SetAttribute("value", filePath);
                        }
                        else if (node.GetAttribute("status") == "FileReuse" && outputMode != HL7OutputMode.ReusedDocuments)
                        {
                            // In other modes a reused file points to where it was written before.
                            // The first OutputDocuments row with the same file name wins.
                            string filename = node.GetAttribute("filename");
                            OutputDocument exitsOutputDocument = staticData.db.OutputDocuments.FirstOrDefault(r => r.FileName == filename);
                            string docRefString = string.Empty;

                            if (exitsOutputDocument != null)
                            {
                                // Relative URI from basePath to the stored path. With base
                                // C:/out/app/0002/ and file C:/out/app/0001/m1/x.pdf, it is
                                // ../0001/m1/x.pdf.
                                Uri baseUri = new Uri(this.basePath);
                                Uri absoluteUri = new Uri(exitsOutputDocument.OutputPath);
                                Uri relativeUri = baseUri.MakeRelativeUri(absoluteUri);

                                docRefString = relativeUri.ToString();
                                // fix for element hl7:text/@value
                                docRefString = System.Uri.UnescapeDataString(docRefString);
                                // A path that stays inside basePath is placed under indexPath.
                                if (!docRefString.StartsWith("../"))
                                {
                                    docRefString = System.IO.Path.Combine(indexPath, docRefString);
                                }
                                else if (docRefString.StartsWith("../") && !docRefString.StartsWith("../../"))
                                {
                                    // A single ../ is replaced by moving up one level from
                                    // indexPath. With indexPath a/b, ../0001/m1/x.pdf becomes
                                    // a/0001/m1/x.pdf. Paths that start with ../../ are kept
                                    // unchanged.
                                    docRefString = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(indexPath), docRefString.Replace("../", ""));
                                }
                                    // Path.Combine adds backslashes on Windows, so the stored
                                    // reference is normalised to forward slashes.
                                    docRefString = docRefString.Replace('\\', '/');

                                nodeNewDocument.SelectSingleNode("hl7:document/hl7:text/hl7:reference", nsmgr).SetAttribute("value", docRefString);
                            }
                            else
                            {
                                // When no output record exists, the original pooled copy is used.
                                // Its path is rebuilt from the XML output root, the submission
                                // extension, the sequence, the folder for its context of use code
                                // and its source file name.
                                DocumentPoolView exitsDocumentPoolView = staticData.db.DocumentPoolViews.FirstOrDefault(r => r.FileName == filename && r.IsOriginal == true );

                                if (exitsDocumentPoolView != null)

                                {
                                    Uri baseUri = new Uri(this.basePath);

                                    string exitsDocumentPoolViewPath = Path.Combine(AppSettings.XMLOutputPath, exitsDocumentPoolView.SubmissionExtension, exitsDocumentPoolView.Sequence.ToString(), eCTDSchema.EnumDictionary.GetOutputPath(exitsDocumentPoolView.CoUCode));
                                    exitsDocumentPoolViewPath = Path.Combine(exitsDocumentPoolViewPath, Path.GetFileName(exitsDocumentPoolView.SourceFileName));

                                    Uri absoluteUri = new Uri(exitsDocumentPoolViewPath);
                                    Uri relativeUri = baseUri.MakeRelativeUri(absoluteUri);

                                    docRefString = relativeUri.ToString();
                                    // Unescaped and based on indexPath as in the branch above.
                                    docRefString = System.Uri.UnescapeDataString(docRefString);
                                    // Same placement rule as the OutputDocuments branch above.
                                    if (!docRefString.StartsWith("../"))
                                    {
                                        docRefString = System.IO.Path.Combine(indexPath, docRefString);
                                    }
                                    else if (!docRefString.StartsWith("../../"))
                                    {
                                        docRefString = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(indexPath), docRefString.Replace("../", ""));
                                    }
                                }
                                 // If neither record was found, docRefString is still
                                 // string.Empty, and the reference value is written as an empty
                                 // string.
                                 docRefString = docRefString.Replace('\\', '/');
                                    nodeNewDocument.SelectSingleNode("hl7:document/hl7:text/hl7:reference", nsmgr).SetAttribute("value", docRefString);
                            }
                        }

                        // Every full entry, reused or not, gets the hash of its input node as
                        // integrity check text.
                        nodeNewDocument.SelectSingleNode("hl7:document/hl7:text/hl7:integrityCheck", nsmgr).InnerText = node.Hash();

                        // Full entries are inserted in place of the prototype, in input order.
                        nodeDocument.ParentNode.InsertBefore(nodeNewDocument, nodeDocumentFollowingSibling);
                    }
                    else if (propertyHistoryNode != null)
                    {
                        // Title-only change: the entry carries the new title with updateMode R,
                        // and its text element is removed so that no file reference is sent.
                        bool IsExisting = false;

                        XmlNode nodeNewDocument = null;
                        // Documents runs again here, so it also sees entries already inserted
                        // earlier in this loop. An entry with the same docid is updated in place
                        // rather than added a second time.
                        nodeNewDocument = this.Documents.FirstOrDefault(nd => nd.SelectSingleNode("hl7:id", nsmgr).GetAttribute("root") == node.GetAttribute("docid"));

                        if (nodeNewDocument == null)
                        {
                            nodeNewDocument = nodeDocument.CloneNode(true);
                        }
                        else
                        {
                            // Documents returns document elements, so the parent component is
                            // taken to match the level of a cloned prototype.
                            nodeNewDocument = nodeNewDocument.ParentNode;
                            IsExisting = true;
                        }

                        nodeNewDocument.SelectSingleNode("hl7:document/hl7:id", nsmgr).SetAttribute("root", node.GetAttribute("docid"));
                        nodeNewDocument.SelectSingleNode("hl7:document/hl7:title", nsmgr).SetAttribute("value", node.DocumentTitle());
                        nodeNewDocument.SelectSingleNode("hl7:document/hl7:title", nsmgr).SetAttribute("updateMode", "R");

						XmlNode nodeText = nodeNewDocument.SelectSingleNode("hl7:document/hl7:text",nsmgr);
						if(nodeText != null){nodeText.ParentNode.RemoveChild(nodeText);}
						
						// Reused entries are already in the tree, so only new clones are inserted.
						if(IsExisting == false)
						{
							nodeDocument.ParentNode.InsertBefore(nodeNewDocument, nodeDocumentFollowingSibling);
						}
                    }
                }

                // The prototype component is removed even when no input produced an entry.
                nodeDocument.ParentNode.RemoveChild(nodeDocument);
				
			}
		}

		/// <summary>
		/// The getter is an iterator, so its query runs only when the result is enumerated, not
		/// when the property is read. The setter writes one keyword definition per input node.
		/// </summary>
		public IEnumerable<XmlNode> UserDefinedCVs
		{
			get{
				XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application",nsmgr);
				foreach(XmlNode nodeReferencedBy in nodeApplication.SelectNodes("hl7:referencedBy/hl7:keywordDefinition",nsmgr))
				{
					yield return nodeReferencedBy;
				}
			}
			set
			{
				XmlNode nodeApplication = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application",nsmgr);
				XmlNode nodeReferencedBy = nodeApplication.SelectSingleNode("hl7:referencedBy",nsmgr);
				XmlNode nodeReferencedByFollowingSibling = nodeReferencedBy.SelectSingleNode("following-sibling::*");
                
                foreach (XmlNode node in value)
                {
                    XmlNode newNode = nodeReferencedBy.CloneNode(true);
                    string KWDefCode = node.GetAttribute("KWDefCode");
                    // KWDefCode must be an integer string. Any other text makes int.Parse throw,
                    // and nothing from that node is written.
                    int iKWDefCode = int.Parse(KWDefCode);
                    var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefCode == iKWDefCode);
                    // If the definition types list this number, its string code replaces it.
                    // Otherwise the input text is written unchanged, for example 112 stays "112".
                    if (defType != null) KWDefCode = defType.KWDefCodeStr;
                    newNode.SelectSingleNode("hl7:keywordDefinition/hl7:code", nsmgr).SetAttribute("code", KWDefCode);
                    newNode.SelectSingleNode("hl7:keywordDefinition/hl7:code", nsmgr).SetAttribute("codeSystem", node.GetAttribute("KWDefCodeSystemOID"));
                    // status may be null
                    var status = node.GetAttribute("status");
                    // A missing status is written as active.
                    if (string.IsNullOrEmpty(status)) status = "active";
                    newNode.SelectSingleNode("hl7:keywordDefinition/hl7:statusCode", nsmgr).SetAttribute("code", status);
                    newNode.SelectSingleNode("hl7:keywordDefinition/hl7:value/hl7:item", nsmgr).SetAttribute("code", node.GetAttribute("Code"));
                    newNode.SelectSingleNode("hl7:keywordDefinition/hl7:value/hl7:item", nsmgr).SetAttribute("codeSystem", node.GetAttribute("CodeSystemOID"));
                    newNode.SelectSingleNode("hl7:keywordDefinition/hl7:value/hl7:item/hl7:displayName", nsmgr).SetAttribute("value", node.GetAttribute("Description"));
                    XmlElement displayName= (XmlElement)newNode.SelectSingleNode("hl7:keywordDefinition/hl7:value/hl7:item/hl7:displayName", nsmgr);
                    string updateMode = node.GetAttribute("updateMode");
                    // Only the exact value R marks the display name as replaced. Anything else
                    // removes the attribute left by the template.
                    if (updateMode == "R")
                    {
                        displayName.SetAttribute("updateMode","R");
                    }
                    else
                    {
                        displayName.RemoveAttribute("updateMode");
                    }
                    // Clones are appended at the end of application rather than placed where the
                    // prototype was.
                    nodeApplication.AppendChild(newNode);
                }
                // The prototype referencedBy is removed after the loop, even when the input was
                // empty.
                nodeApplication.RemoveChild(nodeReferencedBy);
			}
		}
		
		/// <summary>
		/// Contexts of use of the submission unit. The setter chooses an output shape for each
		/// input node from the histories at the owner document's sequence.
		/// </summary>
		public IEnumerable<XmlNode> CoUs
		{
			get{
				return this.SelectNodes("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:component/hl7:contextOfUse",nsmgr).AsEnumerable();
			}
			set
			{
				// The first component under submissionUnit is the prototype for each of the three
				// entry shapes.
				XmlNode nodeSubmissionUnit = this.SelectSingleNode("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:component",nsmgr);
				XmlNode nodeSubmissionUnitFollowingSibling = nodeSubmissionUnit.SelectSingleNode("following-sibling::*");
                
                foreach (XmlNode node in value)
                {
                    XmlNode historyNewNode = node.HistoriesNode().SelectSingleNode(string.Format("history[@ope='New'][@sequence='{0}']", node.OwnerDocument.sequence()));
                    XmlNode historyReplaceNode = node.HistoriesNode().SelectSingleNode(string.Format("history[@ope='Replace'][@sequence='{0}']", node.OwnerDocument.sequence()));
                    XmlNode historySuspendNode = node.HistoriesNode().SelectSingleNode(string.Format("history[@ope='Suspend'][@sequence='{0}']", node.OwnerDocument.sequence()));
                    XmlNode propertyHistoryNode = node.HistoriesNode().SelectSingleNode(string.Format("propertyhistory[@propName='priorityNumber'][@sequence='{0}']", node.OwnerDocument.sequence()));

                    // New or Replace gives a full entry. Suspend is checked only if neither is
                    // present, and a priority-only change only if none of the three is.
                    if (historyNewNode != null || historyReplaceNode != null)
                    {
                        XmlNode nodeNewSubmissionUnit = nodeSubmissionUnit.CloneNode(true);
                        string contextOfUseCode = node.GetParentCoU().GetAttribute("code");
                        nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:code", nsmgr).SetAttribute("code", contextOfUseCode);
                        // Codes that start with jp get the jp-context-of-use code system. Every
                        // other code gets the fixed OID on the next branch.
                        if (contextOfUseCode.StartsWith("jp"))
                        {
                            nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:code", nsmgr).SetAttribute("codeSystem", "jp-context-of-use");
                        }
                        else
                        {
                            nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:code", nsmgr).SetAttribute("codeSystem", "2.16.840.1.113883.3.989.2.2.4.1.1");
                        }
                        nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:statusCode", nsmgr).SetAttribute("code", "active");

                        // Replace adds one replacementOf per document listed in the node's last
                        // history element. That element is chosen by position, not by sequence.
                        if (historyReplaceNode != null)
                        {
                            XmlNode lastHistoryWithDocuments = node.SelectSingleNode("histories/history[last()]");
                            foreach (XmlNode historyDocument in lastHistoryWithDocuments.SelectNodes("document"))
                            {
                                XmlNode nodeDerivedFrom = nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:derivedFrom", nsmgr);
                                // The new elements are created in the namespace bound to hl7, the
                                // root's default namespace, so they sit in the same namespace as
                                // the cloned siblings.
                                XmlNode newNode = CreateElement("replacementOf", nsmgr.LookupNamespace("hl7"));
                                newNode.SetAttribute("typeCode", "RPLC");

                                XmlNode relatedContextOfUse = CreateElement("relatedContextOfUse", nsmgr.LookupNamespace("hl7"));

                                newNode.AppendChild(relatedContextOfUse);

                                XmlNode idElement = CreateElement("id", nsmgr.LookupNamespace("hl7"));
                                idElement.SetAttribute("root", historyDocument.GetAttribute("couID"));
                                relatedContextOfUse.AppendChild(idElement);

                                // Each replacementOf is inserted just before derivedFrom, so they
                                // come in history order, all ahead of it.
                                nodeDerivedFrom.ParentNode.InsertBefore(newNode,nodeDerivedFrom);
                            }

                        }

                        nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:derivedFrom/hl7:documentReference/hl7:id", nsmgr).SetAttribute("root", node.GetAttribute("docid"));
                        nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:id", nsmgr).SetAttribute("root", node.GetAttribute("couID"));
                        nodeNewSubmissionUnit.SelectSingleNode("hl7:priorityNumber", nsmgr).SetAttribute("value", node.GetAttribute("priorityNumber"));
                        // updateMode on the priority is adjusted only when the node's own sequence
                        // is the current one. New or Replace removes it, and any other ope sets R.
                        // Otherwise the template's attribute is left unchanged.
                        if (node.sequence() == node.OwnerDocument.sequence())
                        {
                            if (node.GetAttribute("ope") == "New" || node.GetAttribute("ope") == "Replace")
                            {
                                ((XmlElement)nodeNewSubmissionUnit.SelectSingleNode("hl7:priorityNumber", nsmgr)).RemoveAttribute("updateMode");
                            }
                            else
                            {
                                nodeNewSubmissionUnit.SelectSingleNode("hl7:priorityNumber", nsmgr).SetAttribute("updateMode", "R");
                            }
                        }

                        // The referencedBy in the clone is the keyword prototype. One copy is made
                        // per keyword that resolves to a code system.
                        XmlNode nodeReferenceBy = nodeNewSubmissionUnit.SelectSingleNode("hl7:contextOfUse/hl7:referencedBy", nsmgr);
                        XmlNode nodeReferenceByFollowingSibling = nodeReferenceBy.SelectSingleNode("following::*");

                        var keywordNodes = node.SelectNodes("keywords/keyword");
                        foreach (XmlNode keywordNode in keywordNodes)
                        {
                            string code = keywordNode.GetAttribute("code");
                            string keywordValue = keywordNode.GetAttribute("value");
                            string KWDefCodeSystemOID = string.Empty;
                            
                            // A value in the form code|oid carries its own code system:
                            // "ABC|1.2.3" gives code ABC and OID 1.2.3. A value with three or more
                            // parts leaves the OID empty, and the keyword is skipped.
                            if (keywordValue.Contains('|'))
                            {
                                var values = keywordValue.Split("|".ToCharArray());
                                if (values.Count() == 2)
                                {
                                    keywordValue = values[0];
                                    KWDefCodeSystemOID = values[1];
                                }
                            }
                            else
                            {
                                // Without a pipe, the OID is looked up in the vocabularies that
                                // match the keyword's definition code.
                                KWDefCodeSystemOID = this.GetKeywordOID(code, keywordValue);
                            }

                            // Keywords with no code system are left out silently.
                            if (!string.IsNullOrEmpty(KWDefCodeSystemOID))
                            {
                                XmlNode nodeNewReferenceBy = nodeReferenceBy.CloneNode(true);

                                nodeNewReferenceBy.SelectSingleNode("hl7:keyword/hl7:code", nsmgr).SetAttribute("code", keywordValue);
                                nodeNewReferenceBy.SelectSingleNode("hl7:keyword/hl7:code", nsmgr).SetAttribute("codeSystem", KWDefCodeSystemOID);

                                nodeReferenceBy.ParentNode.InsertBefore(nodeNewReferenceBy, nodeReferenceByFollowingSibling);
                            }
                        }

                        // The keyword prototype is removed even if no keyword was added.
                        nodeReferenceBy.ParentNode.RemoveChild(nodeReferenceBy);

                        nodeSubmissionUnit.ParentNode.InsertBefore(nodeNewSubmissionUnit, nodeSubmissionUnitFollowingSibling);
                    }
                    else if (historySuspendNode != null)
                    {
                        // A suspended context of use keeps only the priority, with no updateMode,
                        // its id and the suspended status. The code, derivedFrom and referencedBy
                        // elements are removed.
                        XmlNode nodeNewSubmissionUnitSuspend = nodeSubmissionUnit.CloneNode(true);
                        nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:priorityNumber", nsmgr).SetAttribute("value", node.GetAttribute("priorityNumber"));
                        ((XmlElement)nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:priorityNumber", nsmgr)).RemoveAttribute("updateMode");
                        nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:contextOfUse/hl7:id", nsmgr).SetAttribute("root", node.GetAttribute("couID"));
                        XmlNode codeNode = nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:contextOfUse/hl7:code", nsmgr);
                        codeNode.ParentNode.RemoveChild(codeNode);
                        nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:contextOfUse/hl7:statusCode", nsmgr).SetAttribute("code", "suspended");
                        XmlNode derivedFromNode = nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:contextOfUse/hl7:derivedFrom", nsmgr);
                        derivedFromNode.ParentNode.RemoveChild(derivedFromNode);
                        XmlNode referenceByNode = nodeNewSubmissionUnitSuspend.SelectSingleNode("hl7:contextOfUse/hl7:referencedBy", nsmgr);
                        referenceByNode.ParentNode.RemoveChild(referenceByNode);

                        nodeSubmissionUnit.ParentNode.InsertBefore(nodeNewSubmissionUnitSuspend, nodeSubmissionUnitFollowingSibling);
                    }
                    else if (propertyHistoryNode != null)
                    {
                        // A priority change keeps the id and active status, marks the priority R
                        // and removes the code and derivedFrom.
                        XmlNode nodeNewSubmissionUnitUpdateProperty = nodeSubmissionUnit.CloneNode(true);
                        nodeNewSubmissionUnitUpdateProperty.SelectSingleNode("hl7:priorityNumber", nsmgr).SetAttribute("value", node.GetAttribute("priorityNumber"));
                        nodeNewSubmissionUnitUpdateProperty.SelectSingleNode("hl7:priorityNumber", nsmgr).SetAttribute("updateMode", "R");
                        string contextOfUseCode = node.GetParentCoU().GetAttribute("code");
                        nodeNewSubmissionUnitUpdateProperty.SelectSingleNode("hl7:contextOfUse/hl7:id", nsmgr).SetAttribute("root", node.GetAttribute("couID"));
                        nodeNewSubmissionUnitUpdateProperty.SelectSingleNode("hl7:contextOfUse/hl7:statusCode", nsmgr).SetAttribute("code", "active");

                        XmlNode contextOfUseNode = nodeNewSubmissionUnitUpdateProperty.SelectSingleNode("hl7:contextOfUse", nsmgr);
                        XmlNode codeNode = contextOfUseNode.SelectSingleNode("hl7:code", nsmgr);
                        contextOfUseNode.RemoveChild(codeNode);

                        XmlNode derivedFromNode = contextOfUseNode.SelectSingleNode("hl7:derivedFrom", nsmgr);
                        contextOfUseNode.RemoveChild(derivedFromNode);


                        XmlNode referenceByNode = nodeNewSubmissionUnitUpdateProperty.SelectSingleNode("hl7:contextOfUse/hl7:referencedBy", nsmgr);
                        // A clean copy of the keyword prototype is kept so that the optional
                        // reason keyword starts from the template values.
                        XmlNode referenceByNodeClone = referenceByNode.CloneNode(true);
                        XmlNode referenceByNodeFollowingSibling = referenceByNode.SelectSingleNode("following::*");


                        // Only a keyword whose code is 17 and that was recorded at the current
                        // sequence is carried into a priority-change entry.
                        XmlNode referenceReasonKWDef = node.SelectSingleNode(string.Format("keywords/keyword[@code='17'][@sequence='{0}']", node.OwnerDocument.sequence()));

                        if (referenceReasonKWDef != null)
                        {
                            XmlNode nodeNewReferenceBy = referenceByNodeClone.CloneNode(true);

                            nodeNewReferenceBy.SelectSingleNode("hl7:keyword/hl7:code", nsmgr).SetAttribute("code", referenceReasonKWDef.GetAttribute("value"));

                            // Code 17 is outside both the ICH and regional cases in GetKeywordOID.
                            // Unless the value holds a pipe, the OID therefore comes from the
                            // user-defined vocabulary.
                            string KWDefCodeSystemOID = GetKeywordOID(referenceReasonKWDef.GetAttribute("code"), referenceReasonKWDef.GetAttribute("value"));
                            nodeNewReferenceBy.SelectSingleNode("hl7:keyword/hl7:code", nsmgr).SetAttribute("codeSystem", KWDefCodeSystemOID);

                            referenceByNode.ParentNode.InsertBefore(nodeNewReferenceBy, referenceByNodeFollowingSibling);
                        }

                        // The prototype referencedBy is removed, leaving at most the one reason
                        // keyword.
                        referenceByNode.ParentNode.RemoveChild(referenceByNode);

                        nodeSubmissionUnit.ParentNode.InsertBefore(nodeNewSubmissionUnitUpdateProperty, nodeSubmissionUnitFollowingSibling);
                        
                    }
                }

                // The context of use prototype is removed after every input node has been handled.
                nodeSubmissionUnit.ParentNode.RemoveChild(nodeSubmissionUnit);
			}
		}
		
		/// <summary>
		/// Codeset name used to match user-defined vocabulary rows. It is also passed to OutputPath
		/// when document references are built.
		/// </summary>
		public string UserCV
		{
			get;
			set;
		}
		
		/// <summary>
		/// Codeset name used to match ICH vocabulary rows in keyword lookups and checks.
		/// </summary>
		public string ICHCV
		{
			get;
			set;
		}
		
		/// <summary>
		/// Codeset name used to match regional vocabulary rows in keyword lookups and checks.
		/// </summary>
		public string RegionalCV
		{
			get;
			set;
		}
		
		/// <summary>
		/// Returns the code system OID for a keyword value, or an empty string when no vocabulary
		/// row matches. A code|oid value returns its own OID without any lookup.
		/// </summary>
		private string GetKeywordOID(string KWDefCode, string Code){
			string KWDefCodeSystemOID = string.Empty;

			// A value with three or more parts skips this shortcut and is looked up with the pipes
			// still in it, which no vocabulary lookup below can match unless a row's code has the
			// same pipes.
			if(Code.Contains('|'))
			{
				var values = Code.Split("|".ToCharArray());
				if(values.Count() == 2)
				{
					Code = values[0];
					KWDefCodeSystemOID = values[1];
					return KWDefCodeSystemOID;
				}
			}

			// The definition code picks the vocabulary: 112 to 116 use the ICH codeset, 207 uses
			// the regional one, and every other code uses the user-defined one.
			switch(KWDefCode)
			{
				//ICH
				case "112":
				case "113":
				case "114":
				case "115":
				case "116":
					// The numeric definition code is compared as text, so "112" matches 112 but
					// "0112" does not.
					var objICH = staticData.cv.ICHCVs.FirstOrDefault(r=>r.CodesetName == this.ICHCV && r.KWDefCode.ToString() == KWDefCode && r.Code == Code);
					if(objICH != null) KWDefCodeSystemOID = objICH.CodeSystemOID;
					break;
				//Regional
				case "207":
					var deftype = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r=>r.KWDefCode.ToString() == KWDefCode);
					// Regional rows are matched by the description of the definition type, not by
					// a definition code.
					var objRegional = staticData.cv.RegionalCVs.FirstOrDefault(r=>r.CodesetName == this.RegionalCV && r.CodeSystemName == deftype.KWDefDescription && r.Code == Code);
					if(objRegional != null) KWDefCodeSystemOID = objRegional.CodeSystemOID;
					break;
				default:
					// Both the codeset name in UserCV and the definition code must match.
					var objUser = staticData.cv.UserDefinedCVs.FirstOrDefault(r=>r.CodesetName == this.UserCV && r.KWDefCode.ToString() == KWDefCode && r.Code  == Code);
					if(objUser != null) KWDefCodeSystemOID = objUser.CodeSystemOID;
					break;
			}

			return KWDefCodeSystemOID;

		}

        /// <summary>
        /// Runs the import checks in a fixed order. The first failure shows an error box owned by
        /// parent and returns false; true is returned only when every check passes.
        /// </summary>
        public bool CheckUUIDDuplication(IWin32Window parent)
        {
            bool Result = false;



            // An existing row with the same value is accepted only if its type is Application Root
            // ID, so an application's root can be reused by later submissions.
            if (staticData.db.UUIDs.Count(r => r.UUIDValue == this.ApplicationUUID && r.Type != "Application Root ID") > 0)
            {
                Utilities.MessageBox.Show(parent, string.Format("Application Root ID(={0}) already exists", this.ApplicationUUID), "Import Error", MessageBoxButtons.OK,
                       MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                return Result;
            }

            // Same rule for the submission root: only rows typed Submission Root ID may share it.
            if (staticData.db.UUIDs.Count(r => r.UUIDValue == this.SubmissionUUID && r.Type != "Submission Root ID") > 0)
            {
                Utilities.MessageBox.Show(parent, string.Format("Submission Root ID(={0}) already exists", this.SubmissionUUID), "Import Error", MessageBoxButtons.OK,
                       MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return Result;
            }

            Submission existingSubmission = DataPool.LatestSubmissions().FirstOrDefault(r => r.ApplicationUUID == this.ApplicationUUID && r.SubmissionUUID == this.SubmissionUUID);

            if (existingSubmission != null)
            {
                // A sequence that is not greater than the stored latest one is rejected: with 3
                // stored, "3" fails and "4" passes. long.Parse throws if SequenceNumber is not
                // numeric.
                if (existingSubmission.Sequence >= long.Parse(this.SequenceNumber))
                {
                    Utilities.MessageBox.Show(parent, string.Format("A bigger sequence number submissionUnit already exists"), "Import Error", MessageBoxButtons.OK,
                             MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return Result;
                }
            }

            // A submission root may belong to only one application.
            if (DataPool.LatestSubmissions().Count(r => r.ApplicationUUID != this.ApplicationUUID && r.SubmissionUUID == this.SubmissionUUID) > 0)
            {
                Utilities.MessageBox.Show(parent, string.Format("A Submission that has same Submission Root ID and different Application Root ID exists"), "Import Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return Result;
            }


            // A submission unit id must be unused, whatever the type of the existing row.
            if (staticData.db.UUIDs.Count(r => r.UUIDValue == this.SubmissionUnitUUID) > 0)
            {
                Utilities.MessageBox.Show(parent, string.Format("SubmissionUnit Root ID(={0}) already exists", this.SubmissionUnitUUID), "Import Error", MessageBoxButtons.OK,
                       MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return Result;
            }

            foreach (XmlNode node in this.Reviews)
            {
                // Reviews returns review elements, so hl7:id is their direct child.
                string uuid = node.SelectSingleNode("hl7:id", nsmgr).GetAttribute("root");
                // Identifiers already recorded under this same application and submission pair are
                // allowed; only use elsewhere is rejected.
                if (staticData.db.UUIDs.Count(r => r.UUIDValue == uuid && !(r.ApplicationUUID == this.ApplicationUUID && r.SubmissionUUID == this.SubmissionUUID)) > 0)
                {
                    Utilities.MessageBox.Show(parent, string.Format("Reivew Root ID(={0}) already exists", uuid), "Import Error", MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return Result;
                }
            }

            foreach (XmlNode node in this.CoUs)
            {
                // CoUs returns contextOfUse elements, whose direct id child is checked.
                string uuid = node.SelectSingleNode("hl7:id", nsmgr).GetAttribute("root");
                if (staticData.db.UUIDs.Count(r => r.UUIDValue == uuid && !(r.ApplicationUUID == this.ApplicationUUID && r.SubmissionUUID == this.SubmissionUUID)) > 0)
                {
                    Utilities.MessageBox.Show(parent, string.Format("CoU Root ID(={0}) already exists", uuid), "Import Error", MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return Result;
                }
            }

            foreach (XmlNode node in this.Documents)
            {
                // Documents returns document elements, whose direct id child is checked.
                string uuid = node.SelectSingleNode("hl7:id", nsmgr).GetAttribute("root");
                if (staticData.db.UUIDs.Count(r => r.UUIDValue == uuid && !(r.ApplicationUUID == this.ApplicationUUID && r.SubmissionUUID == this.SubmissionUUID)) > 0)
                {
                    Utilities.MessageBox.Show(parent, string.Format("Document Root ID(={0}) already exists", uuid), "Import Error", MessageBoxButtons.OK,
                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return Result;
                }
            }

            // Reached only after every check has passed.
            Result = true;

            return Result;
        }

        /// <summary>
        /// Every keyword code used by a context of use must be defined either in this message's
        /// keyword definitions or in the selected ICH, regional or user vocabulary. The method
        /// returns false at the first missing one it finds.
        /// </summary>
        public bool CheckKeywordDefinitionExistence()
        {
            bool Result = true;


            // CoUs returns contextOfUse elements, so the keyword path below is relative to each of
            // them.
            foreach (XmlNode nodeContextOfUse in this.CoUs)
            {

                // The path is evaluated relative to each contextOfUse element, whose keywords the
                // CoUs setter writes under referencedBy.
                foreach (XmlNode nodeKeyword in nodeContextOfUse.SelectNodes("hl7:referencedBy/hl7:keyword/hl7:code", nsmgr))
                {
                    // Only the keyword code is checked, not its code system.
                    string code = nodeKeyword.GetAttribute("code");
                    // A code counts as defined locally when any keyword definition under the
                    // application, written by the UserDefinedCVs setter, has an item with that
                    // code.
                    XmlNode nodeReferenced = this.SelectSingleNode(string.Format("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:referencedBy/hl7:keywordDefinition/hl7:value/hl7:item[@code='{0}']", code), nsmgr);
                    if (nodeReferenced == null)
                    {
                        // The vocabulary fallback matches on codeset name and code only. A code
                        // from any of the three selected codesets passes, whatever its definition
                        // code.
                        if (staticData.cv.UserDefinedCVs.Count(r => r.CodesetName == this.UserCV && r.Code == code) == 0
                            && staticData.cv.ICHCVs.Count(r => r.CodesetName == this.ICHCV && r.Code == code) == 0
                            && staticData.cv.RegionalCVs.Count(r => r.CodesetName == this.RegionalCV && r.Code == code) == 0)
                        {
                            Result = false;
                            // break leaves only the inner loop. Later contexts are still scanned,
                            // but nothing sets Result back to true.
                            break;
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns how many keyword definition items under the application carry a code attribute,
        /// or 0 when there are none.
        /// </summary>
        public int CheckKeywordDefinitionCount()
        {
            XmlNodeList theNodes = this.SelectNodes("/hl7:PORP_IN000001UV/hl7:controlActProcess/hl7:subject/hl7:submissionUnit/hl7:componentOf1/hl7:submission/hl7:componentOf/hl7:application/hl7:referencedBy/hl7:keywordDefinition/hl7:value/hl7:item[@code]", nsmgr);
            return theNodes.Count;
        }
		#endregion
	}
}
