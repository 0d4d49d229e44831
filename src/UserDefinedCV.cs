/*
 * User-defined CV row; UserCVUtil filters on CodesetName and matches on keyword, Code and
 * CodeSystemOID.
 */
namespace eCTDTool
{
    public class UserDefinedCV
    {
        public string CodesetName { get; set; }
        public decimal KWDefCode { get; set; }
        public string KWDefDescription { get; set; }
        public string KWDefCodeSystemOID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string CodeSystemOID { get; set; }
    }
}
