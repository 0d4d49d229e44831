/*
 * Extension methods over XmlNode that read and edit the tree an eCTDDocument holds. In that tree,
 * document elements sit under group elements, groups sit under elements with a code attribute, and
 * vfolder levels may come in between. Read helpers build labels and collect documents, keywords
 * and history records. They also resolve titles, hashes and file data from staticData database
 * rows matched on docid and filename. Edit helpers add, reuse, replace and suspend documents:
 * eCTDDocument creates the node, DocumentPool registers it, a history record goes under the
 * document's histories child, and only then is the node placed in the tree. The sequence attribute
 * ties nodes and records to a sequence, and most edits compare it with the owner document's
 * current sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Data.Entity;

namespace eCTDTool
{
    /// <summary>
    /// XmlNodeのextensionメソッドを定義したクラス。
    /// </summary>
    /// <remarks>
    /// 主としてeCTDDocumentクラスで使われる。
    /// </remarks>
    public static class XmlNodeExtension
    {
        /// <summary>
        /// Nodeのラベル値を返す。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ectdDoc"></param>
        /// <returns></returns>
        public static string GetLabel(this XmlNode node, eCTDDocument ectdDoc)
        {
            // Picks the label by element name. A document uses its database title, a group its
            // title looked up in the user CV, a vfolder its attribute values, and any other
            // element a context-of-use label. Whatever branch yields null or empty falls back to
            // the element name at the end.
            string label = null;

            if (node.Name == "document")
            {
                label = node.DocumentTitle();
            }
            else if (node.Name == "group")
            {
                label = node.GetAttribute("title");

                // An empty or missing title skips the lookup, so the element name becomes the
                // label. A title that is set but has no user CV entry yields the fixed message,
                // not the raw title.
                if (!string.IsNullOrEmpty(label))
                {
                    UserDefinedCV ucv = UserCVUtil.GetUserCV("group title", label, ectdDoc);
                    if (ucv != null)
                    {
                        label = ucv.Description;
                    }
                    else
                    {                        
                        label = "No Definition found in User Defined CV";
                    }
                }
            }
            else if (node.Name == "vfolder")
            {
                label = node.VFolderLabel(ectdDoc);
            }
            else
            {
                label = node.CouLabel();
            }

            // Catches a document without a matching DocumentUses row (DocumentTitle returns null),
            // an untitled group, and a vfolder whose parent code matches no case and has no
            // study_id.
            if (string.IsNullOrEmpty(label))
            {
                label = node.Name;
            }

            return label;
        }

        /// <summary>
        /// CoUのラベルを返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static string CouLabel(this XmlNode node)
        {
            // An explicit label attribute wins. Otherwise the code attribute becomes a label
            // through EnumDictionary, and an element with neither returns its own name.
            string label = node.GetAttribute("label");
            if (string.IsNullOrEmpty(label))
            {
                string code = node.GetAttribute("code");
                if (string.IsNullOrEmpty(code))
                {
                    return node.Name;
                }

                label = code;

                string cvName = "ich-cou";

                // Codes with the "jp" prefix are looked up in the "jp-context-of-use" codeset and
                // all others in "ich-cou"; for example "ich 3.2.s.parent" is looked up in
                // "ich-cou".
                if (code.StartsWith("jp"))
                {
                    cvName = "jp-context-of-use";
                }

                label = eCTDSchema.EnumDictionary.GetLabel(cvName, code);
            }

            return label;
        }

        /// <summary>
        /// 親ノードで最も近くにあるCoUを返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static XmlNode GetParentCoU(this XmlNode node)
        {
            // The ancestor axis returns nodes in document order, so Last picks the closest
            // ancestor that has a code attribute. The node itself is not considered, and Last
            // throws when no such ancestor exists, so this must only be called below a coded
            // element.
            return node.SelectNodes("ancestor::*[@code]").AsEnumerable().Last();
        }

        /// <summary>
        /// VFolderのノードを返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static string VFolderLabel(this XmlNode node, eCTDDocument ectdDoc)
        {
            // The code of the nearest coded ancestor decides which vfolder attributes form the
            // label, and each raw value is replaced by its user CV description before formatting.
            // For example, a vfolder under "ich 3.2.p.parent" gives "product: P  manufacturer: M
            // dosageform: D" with the descriptions put in.
            string strLabel = string.Empty;

            string strCom = node.GetParentCoU().GetAttribute("code");
            // The drug substance parents of sections 2.3 and 3.2 share one format built from
            // substance and manufacturer.
            if (strCom == "ich 2.3.s.parent" || strCom == "ich 3.2.s.parent")
            {
                string substance = node.GetAttribute("substance");
                string manufacturer = node.GetAttribute("manufacturer");

                substance = UserCVUtil.GetDescription("substance", substance, ectdDoc);
                manufacturer = UserCVUtil.GetDescription("manufacturer", manufacturer, ectdDoc);

                strLabel = string.Format("substance: {0}  manufacturer: {1}", substance, manufacturer);
            }
            else if (strCom == "ich 2.3.p.parent" || strCom == "ich 3.2.p.parent")
            {
                string product = node.GetAttribute("product");
                string manufacturer = node.GetAttribute("manufacturer");
                string dosageform = node.GetAttribute("dosageform");

                product = UserCVUtil.GetDescription("product name", product, ectdDoc);
                manufacturer = UserCVUtil.GetDescription("manufacturer", manufacturer, ectdDoc);
                dosageform = UserCVUtil.GetDescription("dosage form", dosageform, ectdDoc);

                strLabel = string.Format("product: {0}  manufacturer: {1} dosageform: {2}", product, manufacturer, dosageform);
            }
            else if (strCom == "ich 2.7.3.parent" || strCom == "ich 5.3.5")
            {
                string indication = node.GetAttribute("indication");

                indication = UserCVUtil.GetDescription("indication", indication, ectdDoc);

                strLabel = string.Format("indication: {0}", indication);
            }
            else if (strCom == "ich 3.2.a.3.parent")
            {
                string excipient = node.GetAttribute("excipient");

                excipient = UserCVUtil.GetDescription("excipient", excipient, ectdDoc);

                strLabel = string.Format("excipient: {0}", excipient);
            }
            else if (strCom == "ich 3.2.s.7.3.parent")
            {
                // The remaining branches share one pattern: the attribute name is both the CV name
                // and the label prefix, giving "name: description".
                string keyName = "stability";
                string value = node.GetAttribute(keyName);

                value = UserCVUtil.GetDescription(keyName, value, ectdDoc);

                strLabel = string.Format("{0}: {1}", keyName, value);
            }
            else if (strCom == "ich 3.2.p.4.parent")
            {
                string keyName = "excipient";
                string value = node.GetAttribute(keyName);

                value = UserCVUtil.GetDescription(keyName, value, ectdDoc);

                strLabel = string.Format("{0}: {1}", keyName, value);
            }
            else if (strCom == "ich 3.2.p.7.parent")
            {
                string keyName = "container";
                string value = node.GetAttribute(keyName);

                value = UserCVUtil.GetDescription(keyName, value, ectdDoc);

                strLabel = string.Format("{0}: {1}", keyName, value);
            }
            else if (strCom == "ich 3.2.p.8.3.parent")
            {
                string keyName = "stability";
                string value = node.GetAttribute(keyName);

                value = UserCVUtil.GetDescription(keyName, value, ectdDoc);

                strLabel = string.Format("{0}: {1}", keyName, value);
            }

            // Every matched branch yields a non-empty formatted string, so this runs only when the
            // parent code matched no case. A study_id attribute then gives "study id:
            // description"; otherwise the empty string is returned and GetLabel falls back to the
            // element name.
            if (string.IsNullOrEmpty(strLabel))
            {
                if (!string.IsNullOrEmpty(node.GetAttribute("study_id")))
                {
                    string keyName = "study id";

                    string value = node.GetAttribute("study_id");
                    if (!string.IsNullOrEmpty(value))
                    {
                        value = UserCVUtil.GetDescription(keyName, value, ectdDoc);

                        strLabel = string.Format("{0}: {1}", keyName, value);
                    }
                }
            }

            return strLabel;
        }

        /// <summary>
        /// ファイル単位での編集履歴を追加する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        /// <remarks>
        /// 現在の属性をコピーしているが、documentにはfilenameとdocidか
        /// ないので注意。
        /// </remarks>
        public static void AddFileHistory(this XmlNode nodeDocument)
        {
            // Finds or creates the histories container, marked visible="false" when created. It
            // then appends a history snapshot that copies every current attribute of the document
            // and sets title from DocumentTitle(), the database title. Callers set attributes such
            // as priorityNumber before calling, so the snapshot holds their final values.
            XmlElement nodeHist = (XmlElement)nodeDocument.SelectSingleNode("histories");
            if (nodeHist == null)
            {
                nodeHist = nodeDocument.OwnerDocument.CreateElement("histories");
                nodeHist.SetAttribute("visible", "false");
                nodeDocument.AppendChild(nodeHist);
            }

            XmlElement nodeHistory = nodeDocument.OwnerDocument.CreateElement("history");

            foreach (XmlAttribute attr in nodeDocument.Attributes)
            {
                nodeHistory.SetAttribute(attr.Name, attr.Value);
            }

            nodeHistory.SetAttribute("title", nodeDocument.DocumentTitle());

            nodeHist.AppendChild(nodeHistory);
        }

        public static XmlNode HistoriesNode(this XmlNode nodeDocument)
        {
            // Same find-or-create step as in AddFileHistory and ChangeProperty. The returned
            // container is always a child of nodeDocument, so callers can append records to it
            // directly.
            XmlElement nodeHist = (XmlElement)nodeDocument.SelectSingleNode("histories");
            if (nodeHist == null)
            {
                nodeHist = nodeDocument.OwnerDocument.CreateElement("histories");
                nodeHist.SetAttribute("visible", "false");
                nodeDocument.AppendChild(nodeHist);
            }

            return nodeHist;
        }
        
        /// <summary>
        /// 履歴を追加する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <param name="fromFiles"></param>
        /// <remarks>
        /// 現在の属性をコピーしているが、documentにはfilenameとdocidか
        /// ないので注意。
        /// </remarks>
        public static void AddReplaceHistory(this XmlNode nodeDocument, IEnumerable<XmlNode> fromFiles)
        {
            // Builds one history snapshot of the new document the way AddFileHistory does, then
            // nests a shallow copy of each replaced document inside it.
            XmlNode nodeHist = nodeDocument.HistoriesNode();

            XmlElement nodeHistory = nodeDocument.OwnerDocument.CreateElement("history");

            foreach (XmlAttribute attr in nodeDocument.Attributes)
            {
                nodeHistory.SetAttribute(attr.Name, attr.Value);
            }

            nodeHistory.SetAttribute("title", nodeDocument.DocumentTitle());

            foreach (var f in fromFiles)
            {
                // CloneNode(false) copies the element and its attributes but not its children, so
                // the nested copy keeps the replaced document's attributes without its keywords or
                // histories. The delete flag is stripped from the copy and set on the passed node
                // itself, so whatever nodes callers pass get flagged. AllDocuments later skips
                // these copies because their parent is a history element.
                var nodeF = f.CloneNode(false);
                ((XmlElement)nodeF).RemoveAttribute("delete");
                f.SetAttribute("delete", "true");

                nodeHistory.AppendChild(nodeF);
            }

            nodeHist.AppendChild(nodeHistory);
        }

        /// <summary>
        /// Documentのプロパティを変更する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <remarks>
        /// 直近でStatus=NewあるいはStatus=Replaceであればそのhistoryの値を編集する。
        /// その他の場合は、ope属性ごと書き換える。
        /// </remarks>
        public static void ChangeProperty(this XmlNode nodeDocument, string propertyName, string value, string previousValue)
        {
            string strope = nodeDocument.GetAttribute("ope");
            string strstatus = nodeDocument.GetAttribute("status");

            // Title changes go to the database row for the document's docid, which is where
            // DocumentTitle reads titles from. Any other property is written onto the element as
            // an attribute of the same name. SaveChanges runs even when no title row matched.
            switch (propertyName)
            {
                case "title":
                    //titleプロパティの変更
                    string strDocid = nodeDocument.GetAttribute("docid");
                    string strFilename = nodeDocument.GetAttribute("filename");

                    var title = staticData.db.DocumentTitles.FirstOrDefault(r => r.DocumentID == strDocid);

                    if (title != null)
                    {
                        title.Title = value;
                    }

                    staticData.db.SaveChanges();
                    break;
                default:
                    //Title以外のプロパティ変更
                    nodeDocument.SetAttribute(propertyName, value);
                    break;
            }

            eCTDDocument ectdDoc = (eCTDDocument)nodeDocument.OwnerDocument;

            // A history snapshot for the current sequence with ope New or Replace takes the change
            // directly and no propertyhistory is recorded. For example, renaming a document added
            // in this sequence only updates the title in its New snapshot.
            XmlNode targetHistory = nodeDocument.fileHistories().FirstOrDefault(r => r.sequence() == ectdDoc.sequence() && (r.GetAttribute("ope") == "New" || r.GetAttribute("ope") == "Replace"));
            if (targetHistory != null)
            {
                //直近にNewかReplaceがあればそちらを書き換える
                //ただしDocReuseの場合かつ別ファイルをNew・Replaceしている場合は変更不可
                if (nodeDocument.GetAttribute("status") == "DocReuse" && propertyName == "title")
                {
                    // For a DocReuse document, a title edit goes into the snapshot only when the
                    // source document (same docid, current sequence, no status) was itself New or
                    // Replace. Otherwise control falls through to recording a propertyhistory.
                    string originalOperation = string.Empty;
                    // Called on the owner document, AllDocuments takes its coded-element branch
                    // and covers the whole tree, leaving out suspended documents.
                    XmlNode sourceNode = ectdDoc.AllDocuments(true).FirstOrDefault(nd => (nd.GetAttribute("docid") == nodeDocument.GetAttribute("docid")
                        && nd.GetAttribute("sequence") == ectdDoc.sequence.innerText
                        && string.IsNullOrEmpty(nd.GetAttribute("status"))));
                    if (sourceNode != null)
                    {
                        originalOperation = sourceNode.GetAttribute("ope");
                    }
                    switch (originalOperation)
                    {
                        case "New":
                        case "Replace":
                            targetHistory.SetAttribute(propertyName, value);
                            return;
                        default:
                            break;
                    }
                }
                else
                {
                    targetHistory.SetAttribute(propertyName, value);
                    return;
                }
            }

            //直近でない場合、PropertyHistoryを追加
            XmlElement nodeHist = (XmlElement)nodeDocument.SelectSingleNode("histories");
            // Same find-or-create of the histories container as HistoriesNode.
            if (nodeHist == null)
            {
                nodeHist = nodeDocument.OwnerDocument.CreateElement("histories");
                nodeHist.SetAttribute("visible", "false");
                nodeDocument.AppendChild(nodeHist);
            }

            // At most one propertyhistory is kept per sequence and property name: from holds the
            // value before the first change in that sequence, to holds the latest value. Trace:
            // title A→B creates from=A to=B; B→C updates to=C; C→A removes the record because
            // nothing net changed.
            XmlElement nodeProp = (XmlElement)nodeHist.SelectSingleNode(string.Format("propertyhistory[@sequence='{0}' and @propName='{1}']", nodeDocument.OwnerDocument.sequence(), propertyName));

            //既存のPropertyHistoryが無ければPropertyHistoryを新規に追加
            if (nodeProp == null)
            {
                nodeProp = nodeDocument.OwnerDocument.CreateElement("propertyhistory");
                nodeProp.SetAttribute("sequence", nodeDocument.OwnerDocument.sequence());
                nodeProp.SetAttribute("propName", propertyName);

                // Only title and priorityNumber get an ope label; other properties are recorded
                // without an ope attribute.
                switch (propertyName)
                {
                    case "title":
                        nodeProp.SetAttribute("ope", "Title update");
                        break;
                    case "priorityNumber":
                        nodeProp.SetAttribute("ope", "PN update");
                        break;
                    default:
                        break;
                }

                nodeProp.SetAttribute("from", previousValue);
                nodeHist.AppendChild(nodeProp);
                nodeProp.SetAttribute("to", value);
            }
            else
            {
                //「元に戻す」などで元の値と同じであれば、履歴から削除
                if (nodeProp.GetAttribute("from") == value)
                {
                    nodeHist.RemoveChild(nodeProp);
                    return;
                }
                nodeProp.SetAttribute("to", value);
            }
        }
        
        /// <summary>
        /// Documentに登録されているキーワードを取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <param name="KWDefCode"></param>
        /// <returns></returns>
        public static XmlNode GetKeywordNode(this XmlNode nodeDocument, int KWDefCode)
        {
            // KWDefCode is formatted as decimal text, so 9 matches code="9" but not code="09".
            return nodeDocument.SelectSingleNode(string.Format("keywords/keyword[@code='{0}']", KWDefCode));
        }

        public static string GetKeywordValue(this XmlNode nodeDocument, int KWDefCode)
        {
            // Returns an empty string, not null, when the document has no keyword with that code.
            string strKeywordValue = string.Empty;

            var keyNode = nodeDocument.GetKeywordNode(KWDefCode);
            if (keyNode != null)
            {
                strKeywordValue = keyNode.GetAttribute("value");
            }

            return strKeywordValue;
        }

        public static string GetKeywordDisplayName(this XmlNode nodeDocument, int KWDefCode)
        {
            // Empty string when the keyword is absent. Otherwise the display name is looked up
            // again from the CV tables, not read from the stored displayName attribute.
            string displayName = string.Empty;

            var node = nodeDocument.GetKeywordNode(KWDefCode);
            if (node != null)
            {
                displayName = node.GetKeywordDisplayName();
            }

            return displayName;
        }

        /// <summary>
        /// keyword要素のdisplayNameの値を返す。
        /// </summary>
        /// <param name="nodeKeyword"></param>
        /// <returns>keyword要素に対しては、属性の値が要素の値となる。
        /// keyword以外の場合はRDESIGNデータベースから検索して取得することになる。</returns>
        /// <remarks>nameの場合用途が限定される。通常はKWDefCodeを引数にしたGetKeywordNodeを利用する。</remarks>
        public static string GetKeywordDisplayName(this XmlNode nodeKeyword)
        {
            // Only keyword elements supply a value. For any other element the value stays empty
            // and the method returns an empty string at once. A value of "|" is treated like an
            // empty one.
            string displayName = string.Empty;

            string value = string.Empty;
            string KWDefCode = nodeKeyword.GetAttribute("code");

            if (nodeKeyword.Name == "keyword")
            {
                value = nodeKeyword.GetAttribute("value");
            }

            if (string.IsNullOrEmpty(value))
            {
                return displayName;
            }

            if (value == "|")
            {
                return displayName;
            }

            // The code picks the table: 112–116 the ICH CV codeset named by the document's ICHCV
            // element, 207 the regional codeset whose code system name equals the keyword
            // definition's description, any other code the user CV. The numeric KWDefCode columns
            // are turned into text with ToString before comparing.
            switch (KWDefCode)
            {
                case "112":
                case "113":
                case "114":
                case "115":
                case "116":
                    string CVName = ((eCTDDocument)nodeKeyword.OwnerDocument).ICHCV.innerText;
                    var entry = staticData.cv.ICHCVs.FirstOrDefault(r => r.CodesetName == CVName && r.KWDefCode.ToString() == KWDefCode && r.Code == value);
                    if (entry != null)
                    {
                        displayName = entry.Description;
                    }
                    else
                    {
                        // A missing row gives this fixed text, not an empty string, so callers get
                        // a non-empty result either way.
                        displayName = "No definition found in ICH CV.";
                    }
                    break;
                case "207":
                    string CVName2 = ((eCTDDocument)nodeKeyword.OwnerDocument).RegionalCV.innerText;
                    var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefCode.ToString() == KWDefCode);
                    var entry2 = staticData.cv.RegionalCVs.FirstOrDefault(r => r.CodesetName == CVName2 && r.CodeSystemName == defType.KWDefDescription && r.Code == value);
                    if (entry2 != null)
                    {
                        displayName = entry2.Description;
                    }
                    else
                    {
                        // A code 207 miss returns the same ICH CV message as codes 112–116.
                        displayName = "No definition found in ICH CV.";
                    }
                    break;
                default:
                    displayName = UserCVUtil.GetDescriptionByCode(KWDefCode, value, (eCTDDocument)nodeKeyword.OwnerDocument);
                    break;
            }

            return displayName;
        }

        public static string GetKeywordCode(this XmlNode nodeKeyword)
        {
            // Maps the stored value back to a code through the same tables as
            // GetKeywordDisplayName, with two differences: there are no empty or "|" guards, and
            // there is no regional branch, so code 207 goes to the user CV. Returns empty when no
            // row matches.
            string code = string.Empty;

            string value = string.Empty;
            string KWDefCode = nodeKeyword.GetAttribute("code");

            if (nodeKeyword.Name == "keyword")
            {
                value = nodeKeyword.GetAttribute("value");
            }

            switch (KWDefCode)
            {
                case "112":
                case "113":
                case "114":
                case "115":
                case "116":
                    string CVName = ((eCTDDocument)nodeKeyword.OwnerDocument).ICHCV.innerText;
                    var entry = staticData.cv.ICHCVs.FirstOrDefault(r => r.CodesetName == CVName && r.KWDefCode.ToString() == KWDefCode && r.Code == value);
                    if (entry != null)
                    {
                        code = entry.Code;
                    }
                    break;
                default:
                    string CVName2 = ((eCTDDocument)nodeKeyword.OwnerDocument).UserCV.innerText;
                    var entry2 = UserCVUtil.GetUserCVByCode(KWDefCode, value, (eCTDDocument)nodeKeyword.OwnerDocument);
                    if (entry2 != null)
                    {
                        code = entry2.Code;
                    }
                    break;
            }

            return code;
        }

        public static string GetKeywordCodeSystem(this XmlNode nodeKeyword)
        {
            // Returns the code system OID of the matching CV row. Unlike GetKeywordCode, code 207
            // is looked up in the regional codeset restricted to CodeSystemOID "jp-study-type", so
            // a hit always returns that OID.
            string codeSystem = string.Empty;

            string value = string.Empty;
            string KWDefCode = nodeKeyword.GetAttribute("code");

            if (nodeKeyword.Name == "keyword")
            {
                value = nodeKeyword.GetAttribute("value");
            }

            if (string.IsNullOrEmpty(value))
            {
                return codeSystem;
            }

            if (value == "|")
            {
                return codeSystem;
            }
            
            switch (KWDefCode)
            {
                case "112":
                case "113":
                case "114":
                case "115":
                case "116":
                    //ICH
                    string CVName = ((eCTDDocument)nodeKeyword.OwnerDocument).ICHCV.innerText;
                    var entry = staticData.cv.ICHCVs.FirstOrDefault(r => r.CodesetName == CVName && r.KWDefCode.ToString() == KWDefCode && r.Code == value);
                    if (entry != null)
                    {
                        codeSystem = entry.CodeSystemOID;
                    }
                    break;
                case "207": //study-type
                    var entry2 = staticData.cv.RegionalCVs.FirstOrDefault(r => r.CodesetName == ((eCTDDocument)nodeKeyword.OwnerDocument).RegionalCV.innerText && r.CodeSystemOID == "jp-study-type" && r.Code == value);
                    if (entry2 != null)
                    {
                        codeSystem = entry2.CodeSystemOID;
                    }
                    break;
                default:
                    string CVName2 = ((eCTDDocument)nodeKeyword.OwnerDocument).UserCV.innerText;
                    var entry3 = UserCVUtil.GetUserCVByCode(KWDefCode, value, (eCTDDocument)nodeKeyword.OwnerDocument);
                    if (entry3 != null)
                    {
                        codeSystem = entry3.CodeSystemOID;
                    }
                    break;
            }

            return codeSystem;
        }

        /// <summary>
        /// Documentのキーワードを変更する。
        /// </summary>
        /// <param name="nodeDocument">XmlNode : Document</param>
        /// <param name="KWDefDescription">キーワード定義の説明</param>
        /// <remarks>現在の操作情報とは関係なく、常にDocument要素に登録されているキーワードを
        /// 上書きする。refModificationは使用しない。</remarks>
        public static void ChangeKeyword(this XmlNode nodeDocument, string KWDefDescription, string value)
        {
            // The description is first expanded through GetFullKeywordName and then matched
            // against the keyword definition types. An unknown description leaves the document
            // unchanged. AddDocument relies on this to turn vfolder attribute names and "group
            // title" into keywords.
            KWDefDescription = staticData.GetFullKeywordName(KWDefDescription);

            var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefDescription == KWDefDescription);
            if (defType != null)
            {
                string displayName = string.Empty;
                // KWDefCode is a decimal column. decimal.ToInt32 drops any fraction and throws
                // OverflowException outside the int range.
                int KWDefCode = decimal.ToInt32(defType.KWDefCode);
                eCTDDocument ectdDoc = (eCTDDocument)nodeDocument.OwnerDocument;

                switch (KWDefCode)
                {
                    case 112:
                    case 113:
                    case 114:
                    case 115:
                    case 116:
                        var entry = staticData.cv.ICHCVs.FirstOrDefault(r => r.CodesetName == ectdDoc.ICHCV.innerText && r.KWDefCode == KWDefCode && r.Code == value);
                        if (entry != null)
                        {
                            // The stored display name has the form "Description (OID)"; a row with
                            // Description "Tablet" and CodeSystemOID "x" gives "Tablet (x)".
                            displayName = string.Format("{0} ({1})", entry.Description, entry.CodeSystemOID);
                        }
                        else
                        {
                            displayName = "No definition found in ICH CV.";
                        }
                        break;
                    default:
                        var ucv = UserCVUtil.GetUserCVByCode(KWDefCode.ToString(), value, ectdDoc);

                        if(ucv != null)
                        {
                            displayName = string.Format("{0} ({1})", ucv.Description, ucv.CodeSystemOID);
                        }
                        else
                        {
                            displayName = "No Definition found in User Defined CV";
                        }
                        break;
                }

                nodeDocument.ChangeKeyword(KWDefCode, value, displayName);
            }
        }

        /// <summary>
        /// Documentのキーワードを変更する。
        /// </summary>
        /// <param name="nodeDocument">XmlNode : Document</param>
        /// <param name="KWDefCode">キーワード定義コード</param>
        /// <param name="value"></param>
        /// <param name="displayName"></param>
        /// <remarks>現在の操作情報とは関係なく、常にDocument要素に登録されているキーワードを
        /// 上書きする。refModificationは使用しない。</remarks>
        public static void ChangeKeyword(this XmlNode nodeDocument, int KWDefCode, string value, string displayName)
        {
            // A non-empty value creates or updates the keyword with the current sequence, value
            // and display name. An empty or null value deletes an existing keyword, so passing ""
            // is how a keyword is cleared.
            XmlNode keyNode = nodeDocument.SelectSingleNode(string.Format("keywords/keyword[@code='{0}']", KWDefCode));

            if (!string.IsNullOrEmpty(value))
            {
                if (keyNode == null)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        keyNode = nodeDocument.OwnerDocument.CreateElement("keyword");
                        keyNode.SetAttribute("code", KWDefCode.ToString());
                    }
                }

                // The sequence is stamped on the keyword so it records which sequence last set the
                // value.
                string nowSequence = nodeDocument.OwnerDocument.sequence();

                if (keyNode != null)
                {
                    keyNode.SetAttribute("sequence", nowSequence);
                    keyNode.SetAttribute("value", value);
                    keyNode.SetAttribute("displayName", displayName);

                    XmlNode ndWork = nodeDocument.SelectSingleNode("keywords");
                    if (ndWork == null)
                    {
                        ndWork = nodeDocument.OwnerDocument.CreateElement("keywords");
                        nodeDocument.AppendChild(ndWork);
                    }
                    // AppendChild first detaches a node that is already a child, so an updated
                    // keyword moves to the end of the list; new keywords are appended there too.
                    // The keywords container is created on first use.
                    ndWork.AppendChild(keyNode);
                }
            }
            else
            {
                if (keyNode != null)
                {
                    keyNode.ParentNode.RemoveChild(keyNode);
                }
            }
        }

        /// <summary>
        /// 現在のCoUにdocumentをAddする。
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="groupTitle">groupのタイトル</param>
        /// <returns></returns>
        public static XmlNode AddDocument(this XmlNode nodeCoU, string filePath, string groupTitle, string couID = null, string docid = null)
        {
            // A group target is swapped for its parent, so the document ends up in the group named
            // by groupTitle, which need not be the passed group.
            if (nodeCoU.Name == "group")
            {
                //CoU以外にAddする場合
                nodeCoU = nodeCoU.ParentNode;
            }

            // eCTDDocument creates the node, and it stays detached until the final AppendChild,
            // which keeps it out of the priority count below.
            XmlNode nodeDoc = ((eCTDDocument)nodeCoU.OwnerDocument).CreateDocumentNode(filePath, nodeCoU, couID, docid);

            //group title
            if (!string.IsNullOrEmpty(groupTitle))
            {
                nodeDoc.ChangeKeyword("group title", groupTitle);
            }

            //ドキュメント自体の属性に現在最後の親フォルダの属性値を持たせる
            XmlNodeList vfolders = nodeCoU.SelectNodes("ancestor-or-self::vfolder");
            // ancestor-or-self returns vfolders outermost first, so an inner vfolder's attribute
            // overwrites an outer one that maps to the same keyword. Attribute names that match no
            // keyword definition are ignored, and empty attribute values remove the keyword.
            foreach (XmlNode nd in vfolders)
            {
                foreach (XmlAttribute attr in nd.Attributes)
                {
                    string attrName = attr.Name;
                    nodeDoc.ChangeKeyword(attrName, attr.Value);
                }
            }

            // The file is registered in DocumentPool with its CoU before the node is placed in a
            // group.
            DocumentPool.AddDocument(filePath, nodeDoc, nodeCoU);

            // The group is matched by exact title; an empty groupTitle finds or creates a group
            // with an empty title.
            XmlElement nodeDocGroup = (XmlElement)nodeCoU.SelectSingleNode(string.Format("group[@title='{0}']", groupTitle));
            //groupが見つからなければ、生成
            if (nodeDocGroup == null)
            {
                nodeDocGroup = nodeCoU.OwnerDocument.CreateElement("group");
                nodeDocGroup.SetAttribute("title", groupTitle);
                nodeCoU.AppendChild(nodeDocGroup);
            }

            // Count and maximum cover only the target group and leave out suspended documents.
            // Each counted document must carry a priorityNumber that long.Parse accepts. When the
            // group has no documents, the node keeps whatever priorityNumber it was created with.
            int count = nodeDocGroup.AllDocuments(true).Count();

            if (count > 0)
            {
                long maxPN = nodeDocGroup.AllDocuments(true).Max(r => long.Parse(r.GetAttribute("priorityNumber")));
                long workPN = 0;
                // A new document goes 1000 above the current maximum, capped at 9999999999. A
                // maximum of 3000 gives "4000", a maximum of 5 gives "1005", and 9999998999 or
                // more gives 9999999999. The "0000" format only pads to at least four digits.
                if (maxPN < 9999998999)
                {
                    workPN = maxPN + 1000;
                }
                else
                {
                    workPN = 9999999999;
                }
                nodeDoc.SetAttribute("priorityNumber", workPN.ToString("0000"));
            }            

            //History情報をfilehistories属性に入れる操作が必要
            nodeDoc.AddFileHistory();

            // AddFileHistory runs after the priority number is set so the snapshot holds it; only
            // now does the node enter the tree.
            nodeDocGroup.AppendChild(nodeDoc);

            return nodeDoc;
        }

        /// <summary>
        /// 現在のCoUにDocumentをReuseする。
        /// </summary>
        /// <param name="nodeCoU"></param>
        /// <param name="srcDocument"></param>
        /// <param name="groupTitle"></param>
        /// <param name="mode"></param>
        /// <param name="couID"></param>
        /// <param name="docid"></param>
        /// <returns></returns>
        public static XmlNode AddReuseDocument(this XmlNode nodeCoU, Document srcDocument, string groupTitle, ReuseMode mode, string couID = null, string docid = null)
        {
            if (nodeCoU.Name == "group")
            {
                //CoU以外にAddする場合
                nodeCoU = nodeCoU.ParentNode;
            }

            string filePath = Path.Combine(DocumentPool.FolderPath, srcDocument.FileName);
            string originalFileHash = srcDocument.Hash;
            string sourceFileName = srcDocument.SourceFileName;

            // eCTDDocument builds the reused node from the pool Document record, and vfolder
            // attributes then become keywords as in AddDocument.
            XmlNode nodeDoc = ((eCTDDocument)nodeCoU.OwnerDocument).CreateReuseDocumentNode(srcDocument, nodeCoU, couID, docid);
            //ドキュメント自体の属性に現在最後の親フォルダの属性値を持たせる。

            XmlNodeList vfolders = nodeCoU.SelectNodes("ancestor-or-self::vfolder");
            foreach (XmlNode nd in vfolders)
            {
                foreach (XmlAttribute attr in nd.Attributes)
                {
                    string attrName = attr.Name;
                    nodeDoc.ChangeKeyword(attrName, attr.Value);
                }
            }

            // The mode becomes the status attribute DocReuse or FileReuse, which StateIndex and
            // ChangeProperty read. Any other mode shows an error box, but the node is still
            // placed, without a status and without pool registration.
            switch (mode)
            {
                case ReuseMode.DocumentReuse:
                    nodeDoc.SetAttribute("status", "DocReuse");
                    DocumentPool.AddDocumentReuse(nodeDoc, nodeCoU, mode);
                    break;
                case ReuseMode.FileReuse:
                    nodeDoc.SetAttribute("status", "FileReuse");
                    DocumentPool.AddDocumentReuse(nodeDoc, nodeCoU, mode);
                    break;
                default:
                    System.Windows.Forms.MessageBox.Show("AddReuseDocumentにReuseMode.Unknown", "Error");
                    break;
            }

            XmlElement nodeDocGroup = (XmlElement)nodeCoU.SelectSingleNode(string.Format("group[@title='{0}']", groupTitle));
            //groupが見つからなければ、生成
            if (nodeDocGroup == null)
            {
                nodeDocGroup = nodeCoU.OwnerDocument.CreateElement("group");
                nodeDocGroup.SetAttribute("title", groupTitle);
                nodeCoU.AppendChild(nodeDocGroup);
            }

            // Unlike AddDocument, count and maximum span the whole CoU, not only the target group,
            // and the result has no cap. Documents numbered 1000 and 2000 anywhere under the CoU
            // give "3000".
            int count = nodeCoU.AllDocuments(true).Count();

            if (count > 0)
            {
                long maxPN = nodeCoU.AllDocuments(true).Max(r => long.Parse(r.GetAttribute("priorityNumber")));
                nodeDoc.SetAttribute("priorityNumber", (maxPN + 1000).ToString("0000"));
            }

            //History情報をfilehistories属性に入れる操作が必要
            nodeDoc.AddFileHistory();

            nodeDocGroup.AppendChild(nodeDoc);

            return nodeDoc;
        }

        /// <summary>
        /// 現在のCoUにドキュメント要素をReuseする。
        /// </summary>
        /// <param name="nodeSource"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static XmlNode ReuseDocumentNode(this XmlNode nodeCoU, XmlNode nodeSource, ReuseMode mode)
        {
            // A group target supplies its own title and is swapped for its parent. A CoU target
            // leads to the group with an empty title.
            string groupTitle = string.Empty;

            if (nodeCoU.Name == "group")
            {
                //CoU以外にAddする場合
                groupTitle = nodeCoU.GetAttribute("title");
                nodeCoU = nodeCoU.ParentNode;
            }

            // eCTDDocument.ReuseDocument builds the node from nodeSource, and vfolder attributes
            // then become keywords as in AddDocument.
            XmlElement nodeDoc = (XmlElement)((eCTDDocument)nodeCoU.OwnerDocument).ReuseDocument(nodeSource, nodeCoU, mode);
            //ドキュメント自体の属性に現在最後の親フォルダの属性値を持たせる。

            XmlNodeList vfolders = nodeCoU.SelectNodes("ancestor-or-self::vfolder");
            foreach (XmlNode nd in vfolders)
            {
                foreach (XmlAttribute attr in nd.Attributes)
                {
                    string attrName = attr.Name;
                    nodeDoc.ChangeKeyword(attrName, attr.Value);
                }
            }

            DocumentPool.AddDocumentReuse(nodeDoc, nodeCoU, mode);

            XmlElement nodeDocGroup = (XmlElement)nodeCoU.SelectSingleNode(string.Format("group[@title='{0}']", groupTitle));
            //groupが見つからなければ、生成
            if (nodeDocGroup == null)
            {
                nodeDocGroup = nodeCoU.OwnerDocument.CreateElement("group");
                nodeDocGroup.SetAttribute("title", groupTitle);
                nodeCoU.AppendChild(nodeDocGroup);
            }

            // The priority number here is positional rather than based on the maximum: (count + 1)
            // * 1000 over all non-suspended documents of the CoU. With two documents, the new one
            // gets "3000".
            int count = nodeCoU.AllDocuments(true).Count();

            nodeDoc.SetAttribute("priorityNumber", ((count + 1) * 1000).ToString("0000"));

            //History情報をfilehistories属性に入れる操作が必要
            nodeDoc.AddFileHistory();

            nodeDocGroup.AppendChild(nodeDoc);

            return nodeDoc;
        }

        /// <summary>
        /// XmlNodeをIEnumerableに変更する。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> AsEnumerable(this XmlNode node)
        {
            // Wraps a single node as a one-element sequence, which is how one replaced node is
            // passed to AddReplaceHistory.
            yield return node;
        }

        /// <summary>
        /// CoU上の対象ドキュメントを置き換える
        /// </summary>
        /// <param name="filePath"></param>
        /// <remarks>docidは現docidを引き継ぐ</remarks>
        public static XmlNode ReplaceDocument(this XmlNode nodeRepTarget, string filePath, string couID = null, string docid = null)
        {
            // The parent CoU is taken first so DocumentPool receives the CoU the target lives
            // under.
            XmlNode nodeCoU = nodeRepTarget.GetParentCoU();

            // The title and a deep clone are captured before eCTDDocument.ReplaceDocument runs, so
            // the history holds the target as it was before that call.
            string previousTitle = nodeRepTarget.DocumentTitle();
            XmlNode originalNode = nodeRepTarget.CloneNode(true);

            XmlElement nodeNew = (XmlElement)((eCTDDocument)nodeRepTarget.OwnerDocument).ReplaceDocument((XmlElement)nodeRepTarget, filePath, couID, docid);

            DocumentPool.AddDocument(filePath, nodeNew, nodeCoU);

            //既存のドキュメントからタイトルのみを引き継ぐ
            string newDocId = nodeNew.GetAttribute("docid");

            // The row for the new docid receives the previous title, so the replacement keeps the
            // old name; such a row must exist.
            var title = staticData.db.DocumentTitles.FirstOrDefault(r => r.DocumentID == newDocId);
            title.Title = previousTitle;

            //履歴情報を加筆
            nodeNew.AddReplaceHistory(originalNode.AsEnumerable());

            // The detached clone, not the live target, is nested into the history and flagged. The
            // new node is appended as the last sibling of the target under the same parent, and
            // the target itself stays in the tree.
            return nodeRepTarget.ParentNode.AppendChild(nodeNew);
        }

        /// <summary>
        /// ドキュメント要素をReuseで置き換える。
        /// </summary>
        /// <param name="nodeRepTarget">置換対象</param>
        /// <param name="nodeSource">置換ソース</param>
        /// <param name="mode">Reuseモード</param>
        /// <returns></returns>
        public static XmlNode ReplaceDocument(this XmlNode nodeRepTarget, XmlNode nodeSource, ReuseMode mode)
        {
            // Same steps as the file overload, but with reuse registration and no title
            // carry-over.
            XmlNode nodeCoU = nodeRepTarget.GetParentCoU();

            XmlNode originalNode = nodeRepTarget.CloneNode(true);

            XmlElement nodeNew = (XmlElement)((eCTDDocument)nodeRepTarget.OwnerDocument).ReplaceDocument((XmlElement)nodeRepTarget, nodeSource, mode);

            DocumentPool.AddDocumentReuse(nodeNew, nodeCoU, mode);

            //履歴情報を加筆
            nodeNew.AddReplaceHistory(originalNode.AsEnumerable());

            return nodeRepTarget.ParentNode.AppendChild(nodeNew);
        }

        /// <summary>
        /// ドキュメント要素をReuseで置き換える。
        /// </summary>
        /// <param name="nodeRepTarget">置換対象</param>
        /// <param name="docSource">置換ソース</param>
        /// <param name="mode">Reuseモード</param>
        /// <returns></returns>
        public static XmlNode ReplaceDocument(this XmlNode nodeRepTarget, Document docSource, ReuseMode mode, string couID = null, string docid = null)
        {
            // Same as the overload above, except the source is a pool Document and couID and docid
            // are passed through.
            XmlNode nodeCoU = nodeRepTarget.GetParentCoU();

            XmlNode originalNode = nodeRepTarget.CloneNode(true);

            XmlElement nodeNew = (XmlElement)((eCTDDocument)nodeRepTarget.OwnerDocument).ReplaceDocument((XmlElement)nodeRepTarget, docSource, mode, couID, docid);

            DocumentPool.AddDocumentReuse(nodeNew, nodeCoU, mode);

            //履歴情報を加筆
            nodeNew.AddReplaceHistory(originalNode.AsEnumerable());

            return nodeRepTarget.ParentNode.AppendChild(nodeNew);
        }

        /// <summary>
        /// 複数ドキュメントを置き換え対象とする（Sequence非対応）
        /// </summary>
        /// <param name="ReplaceTarget">置換対象</param>
        /// <param name="filePath">置換ファイルパス</param>
        /// <param name="docid">作成されるドキュメントのID（明示的に指定しなければ自動採番）</param>
        /// <returns></returns>
        public static XmlNode ReplaceMultiDocument(this XmlNode nodeCoU, IEnumerable<XmlNode> ReplaceTarget, string filePath, string couID = null, string docid = null, ReuseMode mode = ReuseMode.Unknown)
        {
            // Builds one Replace document that supersedes every node in ReplaceTarget.
            eCTDDocument ectdDoc = (eCTDDocument)nodeCoU.OwnerDocument;

            XmlElement nodeNewDoc = (XmlElement)ectdDoc.CreateDocumentNode(filePath, nodeCoU, couID, docid);

            nodeNewDoc.SetAttribute("ope", "Replace");

            string filename = Path.GetFileName(filePath);
            // If the file name is not yet in the Documents table, the file gets its own pool
            // entry. Otherwise it is registered as reuse, always with DocumentReuse, while the
            // status follows mode and stays unset for Unknown.
            int existed = staticData.db.Documents.Count(r => r.FileName == filename);

            //同一ファイル名の古いファイルがないなら独立DocumentPool
            if (existed == 0)
            {
                DocumentPool.AddDocument(filePath, nodeNewDoc, nodeCoU);
            }
            else
            {
                switch (mode)
                {
                    case ReuseMode.DocumentReuse:
                        nodeNewDoc.SetAttribute("status", "DocReuse");
                        break;
                    case ReuseMode.FileReuse:
                        nodeNewDoc.SetAttribute("status", "FileReuse");
                        break;
                    default:
                        break;
                }

                DocumentPool.AddDocumentReuse(nodeNewDoc, nodeCoU, ReuseMode.DocumentReuse);
            }

            //履歴情報を加筆
            nodeNewDoc.AddReplaceHistory(ReplaceTarget);

            // Every target gets delete="true" and a shallow copy under the new history. The new
            // node goes under the first target's parent, so ReplaceTarget must not be empty, or
            // First throws.
            return ReplaceTarget.First().ParentNode.AppendChild(nodeNewDoc);
        }

        /// <summary>
        /// ドキュメントを休止する。
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// ドキュメントは削除されない。CoU以外にドキュメントが無ければCoUも削除。
        /// Suspendには参照ID・ファイル名が含まれるが、ファイルは編集対象にされない。
        /// </remarks>
        public static XmlNode SuspendDocument(this XmlNode nodeTarget)
        {
            // Suspending adds a node rather than removing one: eCTDDocument builds the suspend
            // node, a history snapshot is added to it, and it is appended next to the target,
            // which stays in place.
            XmlElement nodeSuspend = (XmlElement)((eCTDDocument)nodeTarget.OwnerDocument).SuspendDocument((XmlElement)nodeTarget);

            //History情報をfilehistories属性に入れる操作が必要
            nodeSuspend.AddFileHistory();
            
            return nodeTarget.ParentNode.AppendChild(nodeSuspend);
        }

        /// <summary>
        /// 現操作での直近のドキュメント変更操作履歴を取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        /// <remarks>New,Replace,DocReuse,FileReuse,属性時でhistoryがない場合がある。
        /// </remarks>
        public static XmlNode LatestActiveDocument(this XmlNode nodeDocument)
        {
            // Returns a history element, not a document. In XPath, != on a missing attribute is
            // false, so records without an ope attribute are excluded too. last() applies after
            // both filters and gives the final remaining record in document order, or null.
            if (nodeDocument == null)
            {
                return null;
            }

            return nodeDocument.SelectSingleNode("histories/history[@ope!='Suspend'][@ope!='Reuse'][last()]");
        }

        /// <summary>
        /// 削除（休止）済みドキュメントであるか確認する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static bool IsDeletedDocument(this XmlNode nodeDocument)
        {
            // Null and non-document nodes give false. Only ope="Suspend" on the element itself
            // counts, not a separate suspend node referring to it, which LiveDocuments and
            // StateIndex check.
            if (nodeDocument == null)
                return false;

            if (nodeDocument.Name != "document")
                return false;

            return (nodeDocument.GetAttribute("ope") == "Suspend");
        }

        /// <summary>
        /// 実体を持たないドキュメント参照要素を除いたセット（休止を含む）。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> Documents(this XmlNode node)
        {
            // Direct document children only. A Replace or Suspend node is skipped when its refid
            // names a sibling document under the same parent, and kept when the referenced
            // document is not a sibling; nodes with other operations are always yielded.
            foreach (XmlNode nodeDocument in node.SelectNodes("document[@docid]"))
            {
                string docid = nodeDocument.GetAttribute("docid");
                string ope = nodeDocument.GetAttribute("ope");
                string refid = string.Empty;

                switch (ope)
                {
                    case "Replace":
                    case "Suspend":
                        refid = nodeDocument.GetAttribute("refid");
                        XmlNode nodeRefferedDoc = node.SelectSingleNode(string.Format("document[@docid='{0}']", refid));
                        if (nodeRefferedDoc != null)
                        {
                            continue;   //参照先があるので実体を持つ先行参照文書のため除外
                        }
                        break;
                    default:
                        break;
                }

                yield return nodeDocument;
            }
        }

        /// <summary>
        /// 自身の下位に存在する参照を含むドキュメントを返す（休止除く）。
        /// </summary>
        /// <param name="nodeCoU"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> CoUDocuments(this XmlNode nodeCoU)
        {
            // A group is swapped for its nearest coded ancestor, so a CoU and any of its groups
            // give the same result. Only documents directly inside groups are seen, not those
            // under vfolders.
            if (nodeCoU.Name == "group")
            {
                nodeCoU = nodeCoU.GetParentCoU();
            }

            foreach (XmlNode nodeDocument in nodeCoU.SelectNodes("group/document[@docid]"))
            {
                string docid = nodeDocument.GetAttribute("docid");
                string ope = nodeDocument.GetAttribute("ope");

                if (ope == "Suspend")
                {
                    continue;
                }

                yield return nodeDocument;
            }
        }

        /// <summary>
        /// ドキュメントであって、子要素が参照でない（実体を持つ）ドキュメント要素のセット。
        /// </summary>
        /// <param name="node">CoU要素</param>
        /// <returns>{セキュエンス}(List)</returns>
        public static IEnumerable<XmlNode> AllDocuments(this XmlNode node, bool RemoveSuspend = true)
        {
            // Builds a list in three shapes: a group gives its direct documents, a vfolder all
            // descendant documents, and any other node walks every coded element at or below it.
            // Documents whose parent is a history element, the shallow copies AddReplaceHistory
            // stores, are dropped.
            var seqList = new List<XmlNode>();

            if (RemoveSuspend)
            {
                if (node.Name == "group")
                {
                    // The three OrderBy calls are not ThenBy: each re-sorts the whole sequence,
                    // and because OrderBy is stable the final order is by sequence, then group
                    // title keyword, then priorityNumber. All three are compared as strings, so
                    // priorityNumber "1000" comes before "2000" only because both are padded to
                    // the same width.
                    foreach (var nd in node.SelectNodes("document[@docid]").AsEnumerable()
                        .Where(nd => nd.GetAttribute("ope") != "Suspend")
                        .Where(nd => nd.ParentNode.Name != "history") //物理的に削除したドキュメント対策
                        .OrderBy(nd => nd.GetAttribute("priorityNumber"))
                        .OrderBy(nd => nd.GroupTitleValue())
                        .OrderBy(nd => nd.GetAttribute("sequence")))
                    {
                        // Contains keeps each node once, at the position where it was first added.
                        if (!seqList.Contains(nd))
                        {
                            seqList.Add(nd);
                        }
                    }
                }
                else if (node.Name == "vfolder")
                {
                    foreach (var nd in node.SelectNodes("descendant::document[@docid]").AsEnumerable()
                        .Where(nd => nd.GetAttribute("ope") != "Suspend")
                        .Where(nd => nd.ParentNode.Name != "history") //物理的に削除したドキュメント対策
                        .OrderBy(nd => nd.GetAttribute("priorityNumber"))
                        .OrderBy(nd => nd.GroupTitleValue())
                        .OrderBy(nd => nd.GetAttribute("sequence")))
                    {
                        if (!seqList.Contains(nd))
                        {
                            seqList.Add(nd);
                        }
                    }
                }
                else
                {
                    //CoU
                    foreach (XmlNode nd in node.SelectNodes("descendant-or-self::*[@code]"))
                    {
                        // When the start node itself has a code, its first pass already collects
                        // every descendant document in sorted order, and later passes over inner
                        // coded elements add nothing new.
                        foreach (var nd2 in nd.SelectNodes("descendant::document[@docid]").AsEnumerable()
                            .Where(nd2 => nd2.GetAttribute("ope") != "Suspend")
                            .Where(nd2 => nd2.ParentNode.Name != "history") //物理的に削除したドキュメント対策
                            .OrderBy(nd2 => nd2.GetAttribute("priorityNumber"))
                            .OrderBy(nd2 => nd2.GroupTitleValue())
                            .OrderBy(nd2 => nd2.GetAttribute("sequence")))
                        {
                            if (!seqList.Contains(nd2))
                            {
                                seqList.Add(nd2);
                            }
                        }
                    }
                }
            }
            else
            {
                //Suspendも含む
                if (node.Name == "group")
                {
                    // Same three branches as above, but suspended documents are kept.
                    foreach (var nd in node.SelectNodes("document[@docid]").AsEnumerable()
                        .Where(nd => nd.ParentNode.Name != "history") //物理的に削除したドキュメント対策
                        .OrderBy(nd => nd.GetAttribute("priorityNumber"))
                        .OrderBy(nd => nd.GroupTitleValue())
                        .OrderBy(nd => nd.GetAttribute("sequence")))
                    {
                        if (!seqList.Contains(nd))
                        {
                            seqList.Add(nd);
                        }
                    }
                }
                else if (node.Name == "vfolder")
                {
                    foreach (var nd in node.SelectNodes("descendant::document[@docid]").AsEnumerable()
                        .Where(nd => nd.ParentNode.Name != "history") //物理的に削除したドキュメント対策
                        .OrderBy(nd => nd.GetAttribute("priorityNumber"))
                        .OrderBy(nd => nd.GroupTitleValue())
                        .OrderBy(nd => nd.GetAttribute("sequence")))
                    {
                        if (!seqList.Contains(nd))
                        {
                            seqList.Add(nd);
                        }
                    }
                }
                else
                {
                    //CoU
                    foreach (XmlNode nd in node.SelectNodes("descendant-or-self::*[@code]"))
                    {
                        foreach (var nd2 in nd.SelectNodes("descendant::document[@docid]").AsEnumerable()
                            .Where(nd2 => nd2.ParentNode.Name != "history") //物理的に削除したドキュメント対策
                            .OrderBy(nd2 => nd2.GetAttribute("priorityNumber"))
                            .OrderBy(nd2 => nd2.GroupTitleValue())
                            .OrderBy(nd2 => nd2.GetAttribute("sequence")))
                        {
                            if (!seqList.Contains(nd2))
                            {
                                seqList.Add(nd2);
                            }
                        }
                    }
                }
            }

            // The result is a finished list, so later changes to the tree do not alter it.
            return seqList;
        }

        /// <summary>
        /// CoU以下の指定されたタイトルのGroupを返す。
        /// </summary>
        /// <param name="nodeCoU"></param>
        /// <param name="groupCode"></param>
        /// <returns></returns>
        public static XmlNode Group(this XmlNode nodeCoU, string groupCode)
        {
            // Exact title match, returning the first group with that title or null.
            return nodeCoU.SelectSingleNode(string.Format("group[@title='{0}']", groupCode));
        }

        /// <summary>
        /// CoU以下のgroupコレクションを返す。
        /// </summary>
        /// <param name="nodeCoU">nodeCoU</param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> Groups(this XmlNode nodeCoU)
        {
            // @title!='' excludes groups with an empty title and, because != on a missing
            // attribute is false, groups with no title attribute at all.
            return nodeCoU.SelectNodes("group[@title!='']").AsEnumerable();
        }

        /// <summary>
        /// CoU以下のgroupコレクションを返す。
        /// </summary>
        /// <param name="nodeCoU">nodeCoU</param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> AllGroups(this XmlNode nodeCoU)
        {
            // Includes groups whose title is empty, such as the one AddDocument creates for an
            // empty groupTitle.
            return nodeCoU.SelectNodes("group[@title]").AsEnumerable();
        }

        /// <summary>
        /// Documentsコレクションを返す。
        /// </summary>
        /// <param name="nodeCoU">CoUであること。</param>
        /// <param name="groupCode"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> GroupDocuments(this XmlNode nodeCoU, string groupCode)
        {
            // Yields nothing when the group is absent. Unlike the other collectors, it applies no
            // docid, suspend or reference filter.
            XmlNode nodeGroup = nodeCoU.Group(groupCode);
            if (nodeGroup != null)
            {
                foreach (XmlNode nodeDocument in nodeGroup.SelectNodes("document").AsEnumerable())
                {
                    yield return nodeDocument;
                }
            }
        }

        /// <summary>
        /// 最新の状態で有効なドキュメント要素のセット。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> LiveDocuments(this XmlNode node)
        {
            // A suspended node is skipped. Any other document is skipped when a sibling Suspend
            // node refers to its docid through refid. Only documents not suspended in either form
            // are yielded.
            foreach (XmlNode nodeDocument in node.SelectNodes("document[@docid]"))
            {
                string id = nodeDocument.GetAttribute("docid");
                string ope = nodeDocument.GetAttribute("ope");

                switch (ope)
                {
                    case "Suspend":
                        continue;
                    default:
                        XmlNode nodeRefferingDoc = node.SelectSingleNode(string.Format("document[@ope='Suspend' and @refid='{0}']", id));
                        if (nodeRefferingDoc == null)
                        {
                            //参照元が無いので実体を持つドキュメント
                            yield return nodeDocument;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Filename属性の値を返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static string filename(this XmlNode node)
        {
            // The cast throws InvalidCastException for a node that is not an element, unlike
            // GetAttribute below.
            return ((XmlElement)node).GetAttribute("filename");
        }

        /// <summary>
        /// 属性値を取得する。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetAttribute(this XmlNode node, string name)
        {
            // Returns null for a null or non-element node, but XmlElement.GetAttribute returns an
            // empty string for a missing attribute. Callers therefore see null and "" in different
            // cases, and string.IsNullOrEmpty covers both.
            if (node == null) { return null; }
            if (node.NodeType != XmlNodeType.Element) { return null; }

            return ((XmlElement)node).GetAttribute(name);
        }

        /// <summary>
        /// 属性値をセットする。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void SetAttribute(this XmlNode node, string name, string value)
        {
            // Non-elements are ignored silently; a null node throws NullReferenceException because
            // NodeType is read first.
            if (node.NodeType != XmlNodeType.Element) { return; }
            ((XmlElement)node).SetAttribute(name, value);
        }

        /// <summary>
        /// 属性を削除する。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        public static void RemoveAttribute(this XmlNode node, string name)
        {
            if (node.NodeType != XmlNodeType.Element) { return; }
            ((XmlElement)node).RemoveAttribute(name);
        }

        /// <summary>
        /// Sequence属性の値を返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static string sequence(this XmlNode node)
        {
            return node.GetAttribute("sequence");
        }

        public static string GetXPath(this XmlNode node)
        {
            // Builds an absolute path one level at a time from the node up. The walk ends when the
            // parent is no longer an element, that is at the XmlDocument above the root element.
            XmlNode wk = node;
            List<string> list = new List<string>();

            while (wk != null)
            {
                //同じ種類の兄弟の数を取得する
                XmlNodeList brothers = wk.SelectNodes("preceding-sibling::" + wk.Name);
                int count = brothers.Count;

                string name = wk.Name;
                //兄弟の数が0以上のときはインデックスの値を付ける
                if (count > 0)
                {
                    name = string.Format("{0}[{1}]", name, count + 1);
                }

                //兄弟の中での自分の位置を記録
                list.Insert(0, name);

                //調べる祖先をひとつ上げる
                wk = wk.ParentNode;

                //エレメントノードでない時
                if (wk.NodeType != XmlNodeType.Element)
                    break;
            }

            //連結して返す
            return "/" + string.Join("/", list.ToArray());
        }

        /// <summary>
        /// 操作・ステータスに従った識別コードを返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns> -1:error, 0:New/, 1:Replace/, 2:Suspend/,
        /// 3:New/DocReuse, 4:New/FileReuse, 5:Replace/DocReuse, 6:Replace/FileReuse, 
        /// 7:DocReuse/-, 8:FileReuse/-</returns>
        public static int StateIndex(this XmlNode node)
        {
            // In the current sequence, ope sets the base (New 0, Replace 1, Suspend 2) and status
            // refines it, e.g. Replace with FileReuse gives 6. In an earlier sequence only status
            // counts: DocReuse 7, FileReuse 8, anything else -1.
            int state = -1;

            string operation = node.GetAttribute("ope");
            string status = node.GetAttribute("status");
            string currentSeq = node.OwnerDocument.sequence();
            string docid = node.GetAttribute("docid");
            string filename = node.GetAttribute("filename");

            var wr = staticData.db.Documents.FirstOrDefault(r => r.FileName == filename);
            
            if (currentSeq == node.sequence())
            {
                switch (operation)
                {
                    case "New":
                        state = 0;
                        switch (status)
                        {
                            case "DocReuse":
                                state = 3;
                                break;
                            case "FileReuse":
                                state = 4;
                                break;
                            default:
                                break;
                        }
                        break;
                    case "Replace":
                        state = 1;
                        switch (status)
                        {
                            case "DocReuse":
                                state = 5;
                                break;
                            case "FileReuse":
                                state = 6;
                                break;
                            default:
                                break;
                        }
                        break;
                    case "Suspend":
                        state = 2;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (status)
                {
                    case "DocReuse":
                        state = 7;
                        break;
                    case "FileReuse":
                        state = 8;
                        break;
                    default:
                        break;
                }
            }

            // A sibling Suspend node referring to this docid overrides everything with 2. An
            // earlier-sequence DocReuse document that such a node references returns 2, not 7.
            var deletedHistory = node.SelectSingleNode(string.Format("parent::*/document[@ope='Suspend' and @refid='{0}']", node.GetAttribute("docid")));
            if (deletedHistory != null)
            {
                state = 2;
            }

            return state;
        }

        /// <summary>
        /// テンプレートでない（droppable以外の属性値を持つ）vfolder要素のセットを返す。
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> vfolders(this XmlNode node)
        {
            // Yields only direct vfolder children that have at least one non-empty attribute
            // besides droppable. <vfolder droppable="true"/> is skipped as a template, while
            // <vfolder substance="x"/> is kept.
            XmlNodeList vfolders = node.SelectNodes("vfolder");

            foreach (XmlNode vfolder in vfolders)
            {
                bool bTemplate = true;
                foreach (XmlAttribute attr in vfolder.Attributes)
                {
                    if (attr.Name != "droppable" && !string.IsNullOrEmpty(attr.Value))
                    {
                        bTemplate = false;
                        break;
                    }
                }

                if (!bTemplate)
                {
                    yield return vfolder;
                }
            }
        }

        /// <summary>
        /// ドキュメント要素上に記載された全ての操作記録を取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> AllHistories(this XmlNode nodeDocument)
        {
            // Any element under histories with a sequence attribute counts (history,
            // propertyhistory, keywordhistory), in document order, copied into a list.
            XmlNodeList histories = nodeDocument.SelectNodes("histories/*[@sequence]");
            List<XmlNode> nodeList = new List<XmlNode>();
            foreach (XmlNode node in histories)
            {
                nodeList.Add(node);
            }

            return nodeList;
        }

        /// <summary>
        /// ドキュメント要素上に記載された全ての操作記録を取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> DistinctHistories(this XmlNode nodeDocument)
        {
            List<XmlNode> historyNodes = new List<XmlNode>();

            if (nodeDocument.Name == "document")
            {
                // Only document elements are scanned; any other node gives an empty sequence. The
                // first record of each sequence wins, and the result is ordered by sequence parsed
                // as a long, so "10" follows "9" and a non-numeric sequence throws when the result
                // is enumerated.
                XmlNodeList nodes = nodeDocument.SelectNodes(".//histories/*[@sequence]");

                foreach (XmlNode node in nodes)
                {
                    string seq = node.GetAttribute("sequence");
                    if(historyNodes.Count(nd => nd.GetAttribute("sequence") == seq) == 0)
                    {
                        historyNodes.Add(node);
                    }
                }
            }
            return historyNodes.OrderBy(nd => long.Parse(nd.GetAttribute("sequence")));
        }

        /// <summary>
        /// ドキュメント要素上に記載された全ての操作記録を取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> fileHistories(this XmlNode nodeDocument)
        {
            // Restricted to history snapshots; ChangeProperty searches these for the New or
            // Replace snapshot of a sequence.
            XmlNodeList histories = nodeDocument.SelectNodes("histories/history[@sequence]");

            foreach(XmlNode node in histories)
            {
                yield return node;
            }
        }

        /// <summary>
        /// HistoryNode以外の付随情報リストを取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> propertyHistories(this XmlNode nodeDocument)
        {
            // Only propertyhistory records after the last history snapshot count, i.e. edits made
            // since the latest snapshot. The document must hold at least one history element.
            XmlNode nodeLastHistory = nodeDocument.SelectSingleNode("histories/history[last()]");

            XmlNodeList histories = nodeLastHistory.SelectNodes("following-sibling::propertyhistory[@sequence]");

            foreach (XmlNode node in histories)
            {
                yield return node;
            }
        }

        /// <summary>
        /// ドキュメント要素上に記載されたkeyword要素をリストを取得する。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static IEnumerable<XmlNode> Keywords(this XmlNode nodeDocument)
        {
            // Direct keyword elements in document order. ChangeKeyword moves updated keywords to
            // the end, so this order follows the last update.
            XmlNodeList keywords = nodeDocument.SelectNodes("keywords/keyword");

            foreach (XmlNode nodeKeyword in keywords)
            {
                yield return nodeKeyword;
            }
        }

        public static IEnumerable<XmlNode> CurrentSequenceHistories(this XmlNode selectedHistory)
        {
            // All records of the enclosing document that share the selected record's sequence, the
            // selected record included.
            string sequence = selectedHistory.GetAttribute("sequence");

            XmlNode selectedDoc = selectedHistory.SelectSingleNode("ancestor::document");

            foreach (XmlNode histories in selectedDoc.AllHistories().Where(n => n.GetAttribute("sequence") == sequence))
            {
                yield return histories;
            }
        }

        public static void RemoveHistory(this XmlNode nodeDocument, XmlNode nodeHistory)
        {
            // A document without a histories container is left unchanged. XmlNode.RemoveChild
            // throws ArgumentException when nodeHistory is not a child of that container.
            XmlNode nodeHist = nodeDocument.SelectSingleNode("histories");
            if (nodeHist != null)
            {
                nodeHist.RemoveChild(nodeHistory);
            }
        }

        /// <summary>
        /// CoUを以下のドキュメント消去状態に合わせて削除する。
        /// </summary>
        public static void RemoveCoU(this XmlNode nodeCoU)
        {
            //自身または祖先がドキュメントであれば対象外
            if(nodeCoU.SelectSingleNode("ancestor-or-self::document") != null)
            {
                return;
            }

            // Removes the node and then each ancestor in turn while the node being checked has no
            // document below it. It stops at the first ancestor that still holds a document, or
            // when it reaches the XmlDocument, whose ParentNode is null. Any document element
            // counts, suspended ones and copies under histories included. An empty vfolder inside
            // a CoU that still holds a document loses only the vfolder.
            XmlNode nodeWork = nodeCoU;
            while (nodeWork != null && nodeWork.ParentNode != null && nodeWork.SelectNodes(".//document").Count == 0)
            {
                XmlNode remove = nodeWork;
                nodeWork = nodeWork.ParentNode;
                nodeWork.RemoveChild(remove);
            }
        }

        /// <summary>
        /// ドキュメント要素が置き換え可能であるか確認する。
        /// </summary>
        /// <param name="nodeDocument">確認対象ノード</param>
        public static bool CanReplace(this XmlNode nodeDocument)
        {
            //ドキュメントでなければfalse
            if (nodeDocument.Name != "document")
            {
                return false;
            }

            //休止中のドキュメントならfalse
            if (nodeDocument.IsDeletedDocument())
            {
                return false;
            }

            //同一Sequenceならfalse
            if (nodeDocument.sequence() == ((eCTDDocument)nodeDocument.OwnerDocument).sequence())
            {
                // Refuses documents from the current sequence, so only non-suspended documents
                // from an earlier sequence can be replaced.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 親ノードであるグループのタイトルを返す。CoUの場合はnull。
        /// </summary>
        /// <returns></returns>
        public static string GroupTitle(this XmlNode nodeDocument)
        {
            if (nodeDocument.Name != "document")
            {
                return null;
            }

            string title = null;

            // Only a direct group parent gives a title; any other parent leaves it null.
            XmlNode parentNode = nodeDocument.ParentNode;
            if (parentNode.Name == "group")
            {
                title = parentNode.GetAttribute("title");
            }

            // The raw title, null for a document outside a group, goes through UserCVUtil.GetCode
            // before it is returned.
            title = UserCVUtil.GetCode(title);

            return title;
        }

        /// <summary>
        /// Documentのタイトルを返す。
        /// </summary>
        /// <returns></returns>
        public static string DocumentTitle(this XmlNode nodeDocument)
        {
            string title = string.Empty;
            string filename = nodeDocument.GetAttribute("filename");
            string status = nodeDocument.GetAttribute("status");
            string docid = nodeDocument.GetAttribute("docid");

            // The title comes from the database: the DocumentUses row matching both docid and
            // filename links to its DocumentTitle. With no matching row the result is null, and
            // GetLabel and TreeLabel fall back to other text.
            var docUse = staticData.db.DocumentUses.FirstOrDefault(r => r.DocumentID == docid && r.FileName == filename);

            if (docUse == null)
            {
                return null;
            }

            return docUse.DocumentTitle.Title;
        }
        
        /// <summary>
        /// Documentのgroup titleキーワードの値を返す。
        /// 設定されていなければ空文字を返す。
        /// </summary>
        /// <param name="nodeDocument"></param>
        /// <returns></returns>
        public static string GroupTitleValue(this XmlNode nodeDocument)
        {
            string value = string.Empty;
            // Keyword code 13 holds the group title value that AllDocuments uses as a sort key;
            // empty string when absent.
            var group = nodeDocument.SelectSingleNode("keywords/keyword[@code='13']");
            if (group != null)
            {
                value = group.GetAttribute("value");
            }
            return value;
        }

        /// <summary>
        /// Documentの元ファイルパスを返す。
        /// </summary>
        /// <returns></returns>
        public static string SourceFilePath(this XmlNode nodeDocument)
        {
            string filename = nodeDocument.GetAttribute("filename");
            string docid = nodeDocument.GetAttribute("docid");

            // Same DocumentUses lookup as DocumentTitle but without a null check, so a matching
            // row must exist. OutputFileName, FileSize and Hash below have the same precondition.
            var docUse = staticData.db.DocumentUses.FirstOrDefault(r => r.DocumentID == docid && r.FileName == filename);

            return docUse.Document.SourceFileName;
        }

        /// <summary>
        /// Documentの出力ファイル名を返す。
        /// </summary>
        /// <returns></returns>
        public static string OutputFileName(this XmlNode nodeDocument)
        {
            string filename = nodeDocument.GetAttribute("filename");
            string docid = nodeDocument.GetAttribute("docid");

            var docUse = staticData.db.DocumentUses.FirstOrDefault(r => r.DocumentID == docid && r.FileName == filename);
            
            return docUse.Document.OutputFileName();
        }

        /// <summary>
        /// Documentのサイズを返す。
        /// </summary>
        /// <returns></returns>
        public static string FileSize(this XmlNode nodeDocument)
        {
            string filename = nodeDocument.GetAttribute("filename");
            string docid = nodeDocument.GetAttribute("docid");

            var docUse = staticData.db.DocumentUses.FirstOrDefault(r => r.DocumentID == docid && r.FileName == filename);

            return docUse.Document.Size.ToString();
        }

        /// <summary>
        /// Documentのハッシュを返す。
        /// </summary>
        /// <returns></returns>
        public static string Hash(this XmlNode nodeDocument)
        {
            string filename = nodeDocument.GetAttribute("filename");
            string docid = nodeDocument.GetAttribute("docid");

            var docUse = staticData.db.DocumentUses.FirstOrDefault(r => r.DocumentID == docid && r.FileName == filename);

            return docUse.Document.Hash;
        }

        /// <summary>
        /// TreeViewに表示する文字列を合成する
        /// </summary>
        /// <param name="node">現在必要なのはDocument要素とvfolder（groupの文字列よみだして付加）、CoUはhtmlで書けばよい</param>
        /// <param name="newTitle">現在のタイトル。新規・Replaceの場合は記録が空。</param>
        /// <returns></returns>
        public static string TreeLabel(this XmlNode node, string newTitle)
        {
            // Holds the node's last active history record, used below for the newTitle check and
            // the current sequence of the update tags.
            XmlNode latestDocument = node.LatestActiveDocument();

            string filename = node.GetAttribute("filename");
            string nowSequence = node.GetAttribute("sequence");

            // The label starts from the database title, or the filename when there is none.
            string title = node.DocumentTitle();
            if (!string.IsNullOrEmpty(title))
            {
                filename = title;
            }

            // newTitle replaces the text only when node is the very same object as latestDocument.
            if (node == latestDocument)
            {
                //最新のドキュメント
                if (!string.IsNullOrEmpty(newTitle))
                {
                    //変更後のタイトルを明示的に表記する
                    filename = newTitle;
                }
            }

            string s = string.Format("{0}", filename);

            string operation = node.GetAttribute("ope");
            // Operation tags are added only for nodes of the current sequence, e.g.
            // "Report[Replace]".
            if (nowSequence == ((eCTDDocument)node.OwnerDocument).sequence.innerText)
            {
                switch (operation)
                {
                    case "New":
                        s += "[New]";
                        break;
                    case "Replace":
                        s += "[Replace]";
                        break;
                    case "Suspend":
                        s += "[Suspended]";
                        break;
                    default:
                        break;
                }
            }

            //タイトルのみを変更した場合でも収支としては[Replace]だが、
            //ここではタイトル変更のケースを別に記述しておく
            if (operation != "New")
            {
                // Title and priority edits recorded after the last snapshot in the current
                // sequence add their own tags, so a replaced and renamed document shows
                // "Report[Replace][Title update]". New documents never get these tags, because
                // ChangeProperty folds their edits into the New snapshot.
                var titles = node.propertyHistories();
                if (titles.Count(n => n.sequence() == latestDocument.OwnerDocument.sequence() && n.GetAttribute("propName") == "title") > 0)
                {
                    s += "[Title update]";
                }
            }

            if (operation != "New")
            {
                var pn = node.propertyHistories();
                if (pn.Count(n => n.sequence() == latestDocument.OwnerDocument.sequence() && n.GetAttribute("propName") == "priorityNumber") > 0)
                {
                    s += "[PN update]";
                }
            }

            return s;
        }

        public static XmlNode GetSequencedDocument(this XmlNode nodeDocument, string sequence)
        {
            // Rebuilds the document's state as of a sequence on a new detached element by
            // replaying records in order until the run of records with that sequence ends.
            XmlNode nodeResult = nodeDocument.OwnerDocument.CreateElement("document");

            bool sequenceExtracted = false;
            foreach (XmlNode n in nodeDocument.AllHistories())
            {
                // Trace: records seq 1 history, seq 2 propertyhistory title→B, seq 3 history.
                // Asking for "2" applies 1 and 2, stops at 3, and returns the history attributes
                // with title="B". An unknown sequence replays every record.
                if (n.sequence() == sequence)
                {
                    sequenceExtracted = true;
                }
                else if(sequenceExtracted)
                {
                    break;
                }

                // Suspend snapshots are skipped. Later snapshots overwrite attributes of the same
                // name, while attributes they lack stay from earlier ones.
                if (n.Name == "history" && n.GetAttribute("ope") != "Suspend")
                {
                    foreach (XmlAttribute attr in ((XmlElement)n).Attributes)
                    {
                        nodeResult.SetAttribute(attr.Name, attr.Value);
                    }
                }
                else if (n.Name == "propertyhistory")
                {
                    nodeResult.SetAttribute(n.GetAttribute("propName"), n.GetAttribute("to"));
                }
                else if (n.Name == "keywordhistory" && n.GetAttribute("code") == "17")
                {
                    // Only keywordhistory records for code 17 are replayed, their toValue becoming
                    // groupTitle.
                    nodeResult.SetAttribute("groupTitle", n.GetAttribute("toValue"));
                }
            }

            return nodeResult;
        }

        public static bool CanEditKeyword(this XmlNode nodeDocument, eCTDDocument ectdDoc)
        {
            // Keywords are editable only on documents added as New in the current sequence.
            return nodeDocument.GetAttribute("ope") == "New" && nodeDocument.sequence() == ectdDoc.sequence.innerText;
        }

        /// <summary>
        /// ドキュメントが格納されるフォルダのパスを返す。
        /// </summary>
        /// <remarks>
        /// パスに[num]が含まれる場合は個数で置き換える。
        /// </remarks>
        /// <returns></returns>
        public static string OutputPath(this XmlNode nodeDocument, string UserCV)
        {
            // Starts from the document's outputPath attribute; a missing attribute gives "" and an
            // empty path comes back.
            string retPath = nodeDocument.GetAttribute("outputPath");

            // [study-id] and [num] exclude each other here: a path containing [study-id] never has
            // [num] replaced. Study id substitution happens only under m4 or m5.
            if (retPath.IndexOf("[study-id]") != -1)
            {
                if (nodeDocument.SelectSingleNode("ancestor::m4") != null || nodeDocument.SelectSingleNode("ancestor::m5") != null)
                {
                    XmlNode keyStudyId = nodeDocument.SelectSingleNode("keywords/keyword[@code='9']");

                    // With no study id keyword, the placeholder is removed together with a
                    // backslash directly before it.
                    if (keyStudyId != null)
                    {
                        string value = keyStudyId.GetAttribute("value");
                        // The study id keyword (code 9) is resolved to its user CV description.
                        // Each of \ : * ? " < > | is then replaced by an underscore, so "A:B"
                        // becomes "A_B". If no CV row matches, the placeholder stays in the path.
                        var ucv = UserCVUtil.GetUserCVByCode("9", value, (eCTDDocument)nodeDocument.OwnerDocument);

                        if (ucv != null)
                        {
                            string repStr = ucv.Description;
                            //置換は半角文字のみとする
                            repStr = repStr.Replace('\\', '_');
                            repStr = repStr.Replace(':', '_');
                            repStr = repStr.Replace('*', '_');
                            repStr = repStr.Replace('?', '_');
                            repStr = repStr.Replace('"', '_');
                            repStr = repStr.Replace('<', '_');
                            repStr = repStr.Replace('>', '_');
                            repStr = repStr.Replace('|', '_');
                            
                            retPath = retPath.Replace("[study-id]", repStr);
                        }
                    }
                    else
                    {
                        //Study IDが無い場合パスを整理しておく
                        retPath = retPath.Replace("\\[study-id]", "");
                    }
                }
            }
            else if (retPath.IndexOf("[num]") != -1)
            {
                // [num] is resolved only below an "ich 3.2.s.parent" or "ich 3.2.p.parent"
                // ancestor; outside both it stays in the path.
                string[] comList = new string[]{
                                                "ich 3.2.s.parent",
                                                "ich 3.2.p.parent",
                                               };

                foreach (string couRoot in comList)
                {
                    XmlNode comNode = nodeDocument.SelectSingleNode(string.Format("ancestor::*[@code='{0}']", couRoot));

                    if (comNode != null)
                    {
                        Dictionary<XmlNode, int> vfolderList = new Dictionary<XmlNode, int>();
                        int work = 1;

                        // Direct vfolders of that ancestor are numbered from 1 in document order,
                        // counting only those that hold a non-suspended document of the current
                        // sequence. If A has none and B and C have some, B=1 and C=2, so a
                        // document under C gets "2". Documents without an ope attribute fail
                        // @ope!='Suspend' and do not count.
                        XmlNodeList vfolders = comNode.SelectNodes("vfolder");
                        foreach (XmlNode vfolder in vfolders)
                        {
                            XmlNodeList tmp = vfolder.SelectNodes(string.Format("descendant::document[@ope!='Suspend' and @sequence='{0}']", nodeDocument.OwnerDocument.sequence()));
                            if (tmp.Count > 0)
                            {
                                vfolderList.Add(vfolder, work++);
                            }
                        }

                        XmlNodeList list = nodeDocument.SelectNodes("ancestor::vfolder");
                        // Each numbered ancestor vfolder replaces [num]. The first replacement
                        // already removes every placeholder, so later matches change nothing.
                        foreach (XmlNode n in list)
                        {
                            if (vfolderList.ContainsKey(n))
                            {
                                retPath = retPath.Replace("[num]", string.Format("{0}", vfolderList[n]));
                            }
                        }
                    }
                }
            }

            // Forward slashes become backslashes last, after all substitution.
            retPath = retPath.Replace('/', '\\');

            return retPath;
        }

        /// <summary>
        /// CoUが格納されるパスを取得
        /// </summary>
        public static string CoUOutputPath(this XmlNode nodeCoU, string UserCV)
        {
            // A coded node uses its own code, and any other node (e.g. a vfolder) uses the nearest
            // coded ancestor's. EnumDictionary supplies the path template for that code.
            string code = nodeCoU.GetAttribute("code");
            if (string.IsNullOrEmpty(code))
            {
                code = nodeCoU.GetParentCoU().GetAttribute("code");
            }

            string retPath = eCTDSchema.EnumDictionary.GetOutputPath(code);

            if (retPath.IndexOf("[study-id]") != -1)
            {
                // Unlike OutputPath, the study id comes from the node's own study_id attribute,
                // and the m4/m5 check includes the node itself.
                if (nodeCoU.SelectSingleNode("ancestor-or-self::m4") != null || nodeCoU.SelectSingleNode("ancestor-or-self::m5") != null)
                {
                    string value = nodeCoU.GetAttribute("study_id");

                    if (!string.IsNullOrEmpty(value))
                    {
                        var ucv = UserCVUtil.GetUserCVByCode("9", value, (eCTDDocument)nodeCoU.OwnerDocument);

                        if (ucv != null)
                        {
                            string repStr = ucv.Description;
                            //置換は半角文字のみとする
                            repStr = repStr.Replace('\\', '_');
                            repStr = repStr.Replace(':', '_');
                            repStr = repStr.Replace('*', '_');
                            repStr = repStr.Replace('?', '_');
                            repStr = repStr.Replace('"', '_');
                            repStr = repStr.Replace('<', '_');
                            repStr = repStr.Replace('>', '_');
                            repStr = repStr.Replace('|', '_');

                            retPath = retPath.Replace("[study-id]", repStr);
                        }
                    }
                    else
                    {
                        //Study IDが無い場合パスを整理しておく
                        retPath = retPath.Replace("\\[study-id]", "");
                    }
                }
            }

            // Here [num] is checked independently of [study-id], so a path with both gets both
            // replaced. Numbering follows OutputPath, but the loop stops at the first numbered
            // ancestor vfolder.
            if (retPath.IndexOf("[num]") != -1)
            {
                string[] comList = new string[]{
                                                "ich 3.2.s.parent",
                                                "ich 3.2.p.parent",
                                               };

                foreach (string couRoot in comList)
                {
                    XmlNode comNode = nodeCoU.SelectSingleNode(string.Format("ancestor::*[@code='{0}']", couRoot));

                    if (comNode != null)
                    {
                        Dictionary<XmlNode, int> vfolderList = new Dictionary<XmlNode, int>();
                        int work = 1;

                        XmlNodeList vfolders = comNode.SelectNodes("vfolder");
                        foreach (XmlNode vfolder in vfolders)
                        {
                            XmlNodeList tmp = vfolder.SelectNodes(string.Format("descendant::document[@ope!='Suspend' and @sequence='{0}']", nodeCoU.OwnerDocument.sequence()));
                            if (tmp.Count > 0)
                            {
                                vfolderList.Add(vfolder, work++);
                            }
                        }

                        XmlNodeList list = nodeCoU.SelectNodes("ancestor::vfolder");
                        foreach (XmlNode n in list)
                        {
                            if (vfolderList.ContainsKey(n))
                            {
                                retPath = retPath.Replace("[num]", string.Format("{0}", vfolderList[n]));
                                break;
                            }
                        }
                    }
                }

                // Both exits convert slashes to backslashes in the same way.
                return retPath.Replace('/', '\\');
            }


            retPath = retPath.Replace('/', '\\');

            return retPath;
        }
    }
}
