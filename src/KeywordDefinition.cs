/*
 * Turns each of the three CV row types into one common shape, with one constructor per source
 * type. The ICHCV form copies its values and leaves KWDefDescription and KWDefCodeSystemOID null.
 * The regional form looks up its keyword code and puts the OID into the description.
 */
using System.Linq;

namespace eCTDTool
{
    public class KeywordDefinition
    {
        public string CodesetName { get; set; }
        public decimal KWDefCode { get; set; }
        public string KWDefDescription { get; set; }
        public string KWDefCodeSystemOID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string CodeSystemOID { get; set; }

        public KeywordDefinition(UserDefinedCV cv) {
            CodesetName = cv.CodesetName;
            KWDefCode = cv.KWDefCode;
            KWDefDescription = cv.KWDefDescription;
            KWDefCodeSystemOID = cv.KWDefCodeSystemOID;

            // Packs code and system as "code|system", the form UserCVUtil splits; for example,
            // code "A1" with system "1.2" gives "A1|1.2".
            Code = cv.Code + "|" + cv.CodeSystemOID;
            Description = cv.Description;
            CodeSystemOID = cv.CodeSystemOID;
        }

        public KeywordDefinition(ICHCV cv)
        {
            CodesetName = cv.CodesetName;
            KWDefCode = cv.KWDefCode;
            Code = cv.Code;
            Description = cv.Description;
            CodeSystemOID = cv.CodeSystemOID;
        }

        public KeywordDefinition(RegionalCV cv)
        {
            // The keyword code comes from the first keyword whose description equals the regional
            // code system name; it stays 0 when no keyword has that description.
            var kw = staticData.CvMaster.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefDescription == cv.CodeSystemName);

            CodesetName = cv.CodesetName;
            KWDefCode = kw != null ? kw.KWDefCode : 0;
            Code = cv.Code;
            // For example, description "Tablet" with OID "1.2" becomes "Tablet (1.2)".
            Description = string.Format("{0} ({1})", cv.Description, cv.CodeSystemOID);
            CodeSystemOID = cv.CodeSystemOID;
        }
    }
}
