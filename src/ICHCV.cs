/*
 * Plain data row; KeywordDefinition's ICHCV constructor copies all five values unchanged.
 */
namespace eCTDTool
{
    public class ICHCV
    {
        public string CodesetName { get; set; }
        public decimal KWDefCode { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string CodeSystemOID { get; set; }
    }
}
