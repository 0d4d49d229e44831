/*
 * Reads a submission unit message into an HL7Document and writes its unit into a new or stored
 * eCTDDocument. ImportHL7 refuses the message on a load failure, a failed UUID check or an
 * undefined keyword. Otherwise it copies, in order, the header codes, related applications,
 * reviews, keyword definitions, contexts of use and title changes, then saves. LiveDocument places
 * contexts of use that act on earlier ones, and ImportTarget with ImportSet places new ones.
 * FindKeyword resolves their keyword codes. SetKeywords tells ImportSet which vfolder attributes
 * set apart the sets of a repeated section. Problems short of refusal are collected and shown
 * after saving.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// Import of a submission unit message (as DeployFiles writes it) into the program's own
    /// submission.
    /// </summary>
    public partial class eCTDDocument
    {
        /// <summary>
        /// Repeated sections: the vfolder attributes (short keyword names) of their sets.
        /// </summary>
        static readonly Dictionary<string, string[]> SetKeywords = new Dictionary<string, string[]>
        {
            { "ich 2.3.s.parent", new[] { "substance", "manufacturer" } },
            { "ich 3.2.s.parent", new[] { "substance", "manufacturer" } },
            { "ich 2.3.p.parent", new[] { "product", "manufacturer", "dosageform" } },
            { "ich 3.2.p.parent", new[] { "product", "manufacturer", "dosageform" } },
            { "ich 2.7.3.parent", new[] { "indication" } },
            { "ich 5.3.5", new[] { "indication" } },
            { "ich 3.2.a.3.parent", new[] { "excipient" } },
            { "ich 3.2.p.4.parent", new[] { "excipient" } },
            { "ich 3.2.s.7.3.parent", new[] { "stability" } },
            { "ich 3.2.p.8.3.parent", new[] { "stability" } },
            { "ich 3.2.p.7.parent", new[] { "container" } },
        };

        /// <summary>
        /// Reads one attribute of the first node that path selects under node, with the hl7 prefix
        /// resolved through the message's namespace manager.
        /// </summary>
        private static string Attr(HL7Document hl7, XmlNode node, string path, string name)
        {
            string value = node.SelectSingleNode(path, hl7.nsmgr).GetAttribute(name);
            // A null result becomes the empty string, so callers can compare and store it without
            // null checks.
            return value == null ? string.Empty : value;
        }

        /// <summary>
        /// Loads the message, runs its checks, and adds its unit to the stored submission (or makes
        /// the submission from its first unit), then saves it. Files that are missing or whose hash
        /// differs from the message, and items that cannot be placed, are warnings shown at the
        /// end. Returns null when the message is refused.
        /// </summary>
        public static eCTDDocument ImportHL7(IWin32Window parent, string xmlPath, string ichCV, string regionalCV, string userCV, bool createUserCV, ref bool hasWarning)
        {
            // The sequence number is read inside the try as well, so a failure reading it is
            // reported like a load failure: an error box and a null return.
            HL7Document hl7 = new HL7Document();
            string seq;
            try
            {
                hl7.Load(xmlPath);
                seq = hl7.SequenceNumber;
            }
            catch (System.Exception ex)
            {
                Utilities.MessageBox.Show(parent, string.Format("Not a submission unit message.\n\n{0}\n{1}", xmlPath, ex.Message), "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return null;
            }

            // Runs before anything is created or loaded, so a refused message changes no stored
            // data.
            if (!hl7.CheckUUIDDuplication(parent))
            {
                return null;
            }

            // A later unit goes on in the stored submission and its code sets.
            Submission stored = DataPool.LatestSubmissions().FirstOrDefault(r => r.ApplicationUUID == hl7.ApplicationUUID && r.SubmissionUUID == hl7.SubmissionUUID);
            // Starts as a fresh document for a first unit. The else branch replaces it with the
            // latest stored sequence of the same application and submission.
            eCTDDocument ectdDoc = new eCTDDocument();
            if (stored == null)
            {
                // A first unit creates sequence one from the template and keeps the code set names
                // the caller chose.
                ectdDoc.CreateFirstSequence();
                ectdDoc.ApplicationUUID.innerText = hl7.ApplicationUUID;
                ectdDoc.SubmissionUUID.innerText = hl7.SubmissionUUID;
                ectdDoc.ICHCV.innerText = ichCV;
                ectdDoc.RegionalCV.innerText = regionalCV;
                ectdDoc.UserCV.innerText = userCV;
            }
            else
            {
                // A later unit continues the stored submission. Its stored code set names replace
                // the parameters, so keywords resolve against the same sets as earlier units.
                ectdDoc = DataPool.GetSubmission(stored.ApplicationUUID, stored.SubmissionUUID, stored.Sequence.ToString());
                if (ectdDoc == null)
                {
                    return null;
                }
                ichCV = ectdDoc.ICHCV.innerText;
                regionalCV = ectdDoc.RegionalCV.innerText;
                userCV = ectdDoc.UserCV.innerText;
            }

            // The message needs the code set names before CheckKeywordDefinitionExistence can look
            // its keywords up.
            hl7.ICHCV = ichCV;
            hl7.RegionalCV = regionalCV;
            hl7.UserCV = userCV;
            if (!hl7.CheckKeywordDefinitionExistence())
            {
                Utilities.MessageBox.Show(parent, string.Format("A keyword is not defined in the message or in the User CV(={0}).", userCV), "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return null;
            }

            // Only a stored submission needs a new sequence. For a first unit, CreateFirstSequence
            // has already made it.
            if (stored != null)
            {
                ectdDoc.AddSequence(hl7.SubmissionUnitExtension);
            }
            // The header values are written after AddSequence, so they land on the current
            // sequence.
            ectdDoc.sequence.innerText = seq;
            ectdDoc.SubmissionUnitUUID.innerText = hl7.SubmissionUnitUUID;
            ectdDoc.SubmissionUnitExtension.innerText = hl7.SubmissionUnitExtension;
            ectdDoc.ApplicationExtension.innerText = hl7.ApplicationExtension;
            ectdDoc.SubmissionExtension.innerText = hl7.SubmissionExtension;
            ectdDoc.ApplicationCode.innerText = hl7.ApplicationCode;
            ectdDoc.ApplicationCodeOID.innerText = hl7.ApplicationCodeOID;
            ectdDoc.SubmissionCode.innerText = hl7.SubmissionCode;
            ectdDoc.SubmissionCodeOID.innerText = hl7.SubmissionCodeOID;
            ectdDoc.SubmissionUnitCode.innerText = hl7.SubmissionUnitCode;
            ectdDoc.SubmissionUnitCodeOID.innerText = hl7.SubmissionUnitCodeOID;
            ectdDoc.CategoryEvent.innerText = hl7.CategoryEvent;
            ectdDoc.CategoryEventOID.innerText = hl7.CategoryEventOID;

            // sequence[last()] is the sequence just added, or the only one for a first unit. Every
            // related application of the message is appended as a new element.
            XmlNode nodeRelated = ectdDoc.SelectSingleNode("/eCTD/sequences/sequence[last()]/RelatedApplications");
            foreach (XmlNode node in hl7.RelatedApplications)
            {
                var related = new RelatedApplication(nodeRelated.AppendChild(ectdDoc.CreateElement("RelatedApplication")));
                related.UUID = Attr(hl7, node, "hl7:id", "root");
                related.ReferenceReasonCode = Attr(hl7, node, "hl7:reasonCode/hl7:item", "code");
                related.ReferenceReasonCodeOID = Attr(hl7, node, "hl7:reasonCode/hl7:item", "codeSystem");
            }

            // A review sent again is changed in place; a suspended one keeps its content.
            foreach (XmlNode node in hl7.Reviews)
            {
                // Reviews are matched by the root of their id. A uuid not yet stored adds a new
                // review through frmReview.AddReview.
                string uuid = Attr(hl7, node, "hl7:id", "root");
                XmlNode nodeReview = ectdDoc.Reviews.FirstOrDefault(r => r.GetAttribute("uuid") == uuid);
                Review review = nodeReview == null ? frmReview.AddReview(ectdDoc) : new Review(nodeReview);
                review.uuid = uuid;
                review.StatusCode = Attr(hl7, node, "hl7:statusCode", "code");
                if (nodeReview != null)
                {
                    // An existing review is stamped with this sequence whatever its status. A
                    // status other than active ends here, keeping the stored names, ingredients
                    // and categories.
                    nodeReview.SetAttribute("sequence", seq);
                    if (review.StatusCode != "active") continue;
                    // RemoveAll clears the children and attributes of both lists before the
                    // message's entries are added again, so resent ingredients and categories are
                    // not doubled.
                    foreach (XmlNode list in nodeReview.SelectNodes("Ingredients|ProductCategories")) list.RemoveAll();
                }
                // Only the first name part is read, because Attr takes the first match.
                review.ManufacturedProduct = Attr(hl7, node, "hl7:subject1/hl7:manufacturedProduct/hl7:manufacturedProduct/hl7:name/hl7:part", "value");
                review.Applicant = Attr(hl7, node, "hl7:holder/hl7:applicant/hl7:sponsorOrganization/hl7:name/hl7:part", "value");
                foreach (XmlNode part in node.SelectNodes("hl7:subject1/hl7:manufacturedProduct/hl7:manufacturedProduct/hl7:ingredient/hl7:ingredientSubstance/hl7:name/hl7:part", hl7.nsmgr))
                    review.AddIngredient(part.GetAttribute("value"), part.GetAttribute("code"), part.GetAttribute("codeSystem"));
                foreach (XmlNode code in node.SelectNodes("hl7:subject2/hl7:productCategory/hl7:code", hl7.nsmgr))
                    review.AddProductCategory(code.GetAttribute("code"), code.GetAttribute("codeSystem"));
            }

            // Keyword definitions: into the application's lifecycles, and into the new user code
            // set when one is made.
            var definitions = new List<UserDefinedCV>();
            foreach (XmlNode node in hl7.UserDefinedCVs)
            {
                string kwCode = Attr(hl7, node, "hl7:code", "code");
                // A code listed among the ICH definition types takes that type's code and
                // description. Otherwise the code text is parsed as a decimal and the description
                // stays null.
                var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefCodeStr == kwCode);
                var cv = new UserDefinedCV()
                {
                    CodesetName = userCV,
                    KWDefCode = defType != null ? defType.KWDefCode : decimal.Parse(kwCode),
                    KWDefDescription = defType != null ? defType.KWDefDescription : null,
                    KWDefCodeSystemOID = Attr(hl7, node, "hl7:code", "codeSystem"),
                    Code = Attr(hl7, node, "hl7:value/hl7:item", "code"),
                    CodeSystemOID = Attr(hl7, node, "hl7:value/hl7:item", "codeSystem"),
                    Description = Attr(hl7, node, "hl7:value/hl7:item/hl7:displayName", "value")
                };
                definitions.Add(cv);
                string status = Attr(hl7, node, "hl7:statusCode", "code");
                // A null from AddDefinition is treated as the definition already existing. The
                // lookup below then finds it by KWDefCode, Code and CodeSystemOID, and First
                // requires that it exists.
                XmlNode nodeDef = frmKeywordDefinition.AddDefinition(ectdDoc, cv);
                if (nodeDef == null || status != "active")
                {
                    if (nodeDef == null)
                    {
                        // KWDefCode is stored as an integer string, so a decimal 13.0 is compared
                        // as "13".
                        nodeDef = ectdDoc.SelectNodes("/eCTD/UserDefinedCVs/UserDefinedCV").AsEnumerable().First(n =>
                            n.GetAttribute("KWDefCode") == decimal.ToInt32(cv.KWDefCode).ToString() && n.GetAttribute("Code") == cv.Code && n.GetAttribute("CodeSystemOID") == cv.CodeSystemOID);
                    }
                    // Applies the message's description and status to an existing definition, or
                    // to a new one that is not active. A new active definition needs no change.
                    frmKeywordDefinition.ChangeDefinition(ectdDoc, nodeDef, cv.Description, status);
                }
                if (createUserCV)
                {
                    // Adds to or updates the user code set, matching on code set name, KWDefCode
                    // and Code. Changes are saved after each definition.
                    var row = staticData.cv.UserDefinedCVs.FirstOrDefault(r => r.CodesetName == cv.CodesetName && r.KWDefCode == cv.KWDefCode && r.Code == cv.Code);
                    if (row == null) staticData.cv.UserDefinedCVs.Add(cv);
                    else row.Description = cv.Description;
                    staticData.cv.SaveChanges();
                }
            }

            var warnings = new List<string>();
            // The folder of the message. Document references are resolved against it.
            string folder = Path.GetDirectoryName(Path.GetFullPath(xmlPath));
            foreach (XmlNode nodeCoU in hl7.CoUs)
            {
                string couID = Attr(hl7, nodeCoU, "hl7:id", "root");
                // The priority number sits on the parent element of the context of use.
                string priorityNumber = Attr(hl7, nodeCoU.ParentNode, "hl7:priorityNumber", "value");
                XmlNode node;

                // Without a code: a suspension, or a new priority number, of an earlier one.
                if (nodeCoU.SelectSingleNode("hl7:code", hl7.nsmgr) == null)
                {
                    // The target is the live document of this CoU id. A suspended or replaced one
                    // is not found.
                    node = ectdDoc.LiveDocument(couID);
                    if (node == null)
                    {
                        warnings.Add(string.Format("Context of use {0} is not found.", couID));
                    }
                    else if (Attr(hl7, nodeCoU, "hl7:statusCode", "code") == "suspended")
                    {
                        node.SuspendDocument();
                    }
                    else
                    {
                        // No suspended status means only the priority number changes. The new
                        // value is given first and the old value second.
                        node.ChangeProperty("priorityNumber", priorityNumber, node.GetAttribute("priorityNumber"));
                    }
                    // A context of use without a code has no file or keywords of its own.
                    continue;
                }

                var keywords = new List<KeywordDefinition>();
                foreach (XmlNode code in nodeCoU.SelectNodes("hl7:referencedBy/hl7:keyword/hl7:code", hl7.nsmgr))
                {
                    KeywordDefinition keyword = FindKeyword(code.GetAttribute("code"), code.GetAttribute("codeSystem"), ichCV, regionalCV, userCV, definitions);
                    // An unresolved keyword is only a warning. The document is still placed, with
                    // the keywords that were resolved.
                    if (keyword == null) warnings.Add(string.Format("Keyword {0} ({1}) is not defined.", code.GetAttribute("code"), code.GetAttribute("codeSystem")));
                    else keywords.Add(keyword);
                }

                // The file: a document already pooled is reused; a reference out of this unit's
                // folder to a pooled file of the same hash is a file reuse; else it is copied.
                string docid = Attr(hl7, nodeCoU, "hl7:derivedFrom/hl7:documentReference/hl7:id", "root");
                // The message's document entry for this docid that carries a file reference.
                // Title-only entries, which have no hl7:text, are passed over.
                XmlNode nodeDocument = hl7.Documents.FirstOrDefault(d => Attr(hl7, d, "hl7:id", "root") == docid && d.SelectSingleNode("hl7:text", hl7.nsmgr) != null);
                // A docid already in the pool is reused as is, with no file read.
                Document pooled = staticData.db.Documents.FirstOrDefault(r => r.DocumentID == docid);
                ReuseMode mode = pooled != null ? ReuseMode.DocumentReuse : ReuseMode.Unknown;
                string filePath = null;
                if (pooled == null)
                {
                    if (nodeDocument == null)
                    {
                        warnings.Add(string.Format("Document {0} is not found.", docid));
                        continue;
                    }
                    string reference = Attr(hl7, nodeDocument, "hl7:text/hl7:reference", "value");
                    string hash = nodeDocument.SelectSingleNode("hl7:text/hl7:integrityCheck", hl7.nsmgr).InnerText;
                    // Resolves the reference against the message folder. With folder
                    // C:\out\s\0002, "../0002/m1/a.pdf" becomes C:\out\s\0002\m1\a.pdf.
                    filePath = Path.GetFullPath(Path.Combine(folder, reference));
                    // A reference outside this sequence's folder, such as "../0001/..." in
                    // sequence 0002, points at an earlier output. A pooled file with the same hash
                    // makes it a file reuse.
                    if (!reference.StartsWith("../" + seq + "/"))
                    {
                        pooled = staticData.db.Documents.FirstOrDefault(r => r.Hash == hash);
                        if (pooled != null) mode = ReuseMode.FileReuse;
                    }
                    // A file that cannot be found and cannot be matched by hash skips this context
                    // of use.
                    if (pooled == null && !File.Exists(filePath))
                    {
                        warnings.Add(string.Format("File {0} is not found.", filePath));
                        continue;
                    }
                    // A hash mismatch is only a warning, and the file is still imported.
                    if (pooled == null && getSHA256String(filePath) != hash)
                    {
                        warnings.Add(string.Format("The hash of {0} does not match.", filePath));
                    }
                }

                // Each replaced id is resolved to its live document, so a null entry means one of
                // them was not found.
                var targets = nodeCoU.SelectNodes("hl7:replacementOf/hl7:relatedContextOfUse/hl7:id", hl7.nsmgr).AsEnumerable()
                    .Select(id => ectdDoc.LiveDocument(id.GetAttribute("root"))).ToList();
                if (targets.Contains(null))
                {
                    warnings.Add(string.Format("A context of use replaced by {0} is not found.", couID));
                    continue;
                }
                // A single replacement copies the new file when mode is Unknown, and otherwise
                // reuses the pooled document with its mode.
                if (targets.Count == 1)
                {
                    node = mode == ReuseMode.Unknown ? targets[0].ReplaceDocument(filePath, couID, docid) : targets[0].ReplaceDocument(pooled, mode, couID, docid);
                }
                else if (targets.Count > 1)
                {
                    // Several targets are replaced together under the first target's parent CoU.
                    // Each target then gets ope Replace and a refid naming the new document, which
                    // removes it from LiveDocument's results.
                    node = targets[0].GetParentCoU().ReplaceMultiDocument(targets, filePath != null ? filePath : Path.Combine(DocumentPool.FolderPath, pooled.FileName), couID, docid, mode);
                    foreach (XmlNode target in targets)
                    {
                        target.SetAttribute("ope", "Replace");
                        target.SetAttribute("refid", node.GetAttribute("docid"));
                    }
                }
                else
                {
                    string coUCode = nodeCoU.SelectSingleNode("hl7:code", hl7.nsmgr).GetAttribute("code");
                    // With nothing replaced, the document is new. ImportTarget picks its place
                    // from the CoU code and the keywords.
                    XmlNode target = ectdDoc.ImportTarget(coUCode, keywords);
                    if (target == null)
                    {
                        warnings.Add(string.Format("Context of use code {0} is unknown.", coUCode));
                        continue;
                    }
                    // The group title is the code of the first keyword with KWDefCode 13, or empty
                    // if there is none.
                    string groupTitle = keywords.Where(k => k.KWDefCode == 13).Select(k => k.Code).DefaultIfEmpty(string.Empty).First();
                    node = mode == ReuseMode.Unknown ? target.AddDocument(filePath, groupTitle, couID, docid) : target.AddReuseDocument(pooled, groupTitle, mode, couID, docid);
                    foreach (var keyword in keywords)
                    {
                        // Keywords are set after the document is added, one ChangeKeyword per
                        // resolved keyword.
                        node.ChangeKeyword(decimal.ToInt32(keyword.KWDefCode), keyword.Code, keyword.Description);
                    }
                }

                // A document reused from the pool keeps its own title. Any other document takes
                // the message's title when it differs.
                if (mode != ReuseMode.DocumentReuse && node.DocumentTitle() != Attr(hl7, nodeDocument, "hl7:title", "value"))
                {
                    node.ChangeProperty("title", Attr(hl7, nodeDocument, "hl7:title", "value"), node.DocumentTitle());
                }
                if (node.GetAttribute("priorityNumber") != priorityNumber)
                {
                    node.ChangeProperty("priorityNumber", priorityNumber, node.GetAttribute("priorityNumber"));
                }
            }

            // New titles of earlier documents.
            foreach (XmlNode nodeDocument in hl7.Documents.Where(d => Attr(hl7, d, "hl7:title", "updateMode") == "R"))
            {
                string docid = Attr(hl7, nodeDocument, "hl7:id", "root");
                // The last document of the docid in document order is the one retitled.
                XmlNode node = ectdDoc.SelectNodes(string.Format("//group/document[@docid='{0}']", docid)).AsEnumerable().LastOrDefault();
                if (node == null)
                {
                    warnings.Add(string.Format("Document {0} is not found.", docid));
                    continue;
                }
                node.ChangeProperty("title", Attr(hl7, nodeDocument, "hl7:title", "value"), node.DocumentTitle());
            }

            // The submission is saved even when warnings were collected.
            DataPool.SaveSubmission(parent, ectdDoc);

            if (warnings.Count > 0)
            {
                // hasWarning is only ever set to true here, so a caller can carry it across
                // several imports.
                hasWarning = true;
                Utilities.MessageBox.Show(parent, string.Format("{0} has been imported with warnings.\n\n{1}", xmlPath, string.Join("\n", warnings)), "Import", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            return ectdDoc;
        }

        /// <summary>
        /// The keyword of a code and code system: an entry of the ICH, the regional or the user
        /// code set (or a definition of the message), with the value and display name
        /// ChangeKeyword stores.
        /// </summary>
        private static KeywordDefinition FindKeyword(string code, string oid, string ichCV, string regionalCV, string userCV, List<UserDefinedCV> definitions)
        {
            // Search order is ICH, then regional, then definitions from this message, then the
            // stored user set. The first match wins. An ICH match shows its OID after the
            // description, so "X" with OID "O" becomes "X (O)".
            var ich = staticData.cv.ICHCVs.FirstOrDefault(r => r.CodesetName == ichCV && r.Code == code && r.CodeSystemOID == oid);
            if (ich != null) return new KeywordDefinition(ich) { Description = string.Format("{0} ({1})", ich.Description, ich.CodeSystemOID) };
            var regional = staticData.cv.RegionalCVs.FirstOrDefault(r => r.CodesetName == regionalCV && r.Code == code && r.CodeSystemOID == oid);
            if (regional != null) return new KeywordDefinition(regional);
            // Definitions from this message are searched before the stored user set, so one sent
            // in this unit is found even without createUserCV.
            var user = definitions.FirstOrDefault(r => r.Code == code && r.CodeSystemOID == oid);
            if (user == null)
            {
                user = staticData.cv.UserDefinedCVs.FirstOrDefault(r => r.CodesetName == userCV && r.Code == code && r.CodeSystemOID == oid);
            }
            return user == null ? null : new KeywordDefinition(user) { Description = user.GetDescription() };
        }

        /// <summary>
        /// The document of a CoU id that is neither replaced nor a suspend record.
        /// </summary>
        private XmlNode LiveDocument(string couID)
        {
            // The first document in document order with this couID that is neither a suspend
            // record nor carries a refid.
            return SelectNodes(string.Format("//group/document[@couID='{0}']", couID)).AsEnumerable()
                .FirstOrDefault(n => n.GetAttribute("ope") != "Suspend" && string.IsNullOrEmpty(n.GetAttribute("refid")));
        }

        /// <summary>
        /// Where a new document of the CoU code goes: in repeated sections, into the set whose
        /// keywords the document has, made from the section's template vfolder when missing.
        /// Null for a code the template does not have.
        /// </summary>
        private XmlNode ImportTarget(string code, List<KeywordDefinition> keywords)
        {
            // The first element in document order below the root's children whose code matches. It
            // may sit inside any set of a repeated section.
            XmlNode node = SelectSingleNode(string.Format("/eCTD/*//*[@code='{0}']", code));
            if (node == null) return null;

            XmlNode target = DocumentElement;
            // Walks the found node's path again from the root, skipping the root itself. Each
            // vfolder step is swapped for the set whose attributes match the keywords, so the path
            // continues inside that set.
            foreach (XmlNode step in node.SelectNodes("ancestor-or-self::*").AsEnumerable().Skip(1))
            {
                string stepCode = step.GetAttribute("code");
                target = step.Name == "vfolder" ? ImportSet(target, keywords)
                    : target.SelectSingleNode(string.IsNullOrEmpty(stepCode) ? step.Name : string.Format("*[@code='{0}']", stepCode));
            }
            // A section whose documents sit in its sets.
            return target.SelectSingleNode("vfolder") != null ? ImportSet(target, keywords) : target;
        }

        private static XmlNode ImportSet(XmlNode section, List<KeywordDefinition> keywords)
        {
            // The section's code must be a key of SetKeywords, because the indexer throws for any
            // other.
            string[] names = SetKeywords[section.GetAttribute("code")];
            // One value per name: the code of the first keyword whose short definition name equals
            // that name, or empty. For example, names substance and manufacturer with only a
            // substance keyword A give A and an empty string.
            string[] values = names.Select(name => keywords.Where(k => k.KWDefDescription != null && staticData.GetShortKeywordName(k.KWDefDescription) == name)
                .Select(k => k.Code).DefaultIfEmpty(string.Empty).First()).ToArray();
            // A set matches only when all of its named attributes equal the values, in the order
            // of names.
            XmlNode set = section.vfolders().FirstOrDefault(v => names.Select(n => v.GetAttribute(n)).SequenceEqual(values));
            if (set == null)
            {
                // The section's first vfolder serves as the template. Its named attributes are
                // overwritten before the new set is appended at the end of the section.
                set = section.SelectSingleNode("vfolder").Clone();
                for (int i = 0; i < names.Length; i++)
                {
                    set.SetAttribute(names[i], values[i]);
                }
                section.AppendChild(set);
            }
            return set;
        }
    }
}
