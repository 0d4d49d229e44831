/*
 * Regional CV row; KeywordDefinition matches CodeSystemName to keyword descriptions and shows
 * Description with the OID.
 */
namespace eCTDTool
{
    public class RegionalCV
    {
        public string CodesetName { get; set; }
        public string CodeSystemName { get; set; }
        public string CodeSystemOID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string DescriptionJP { get; set; }
    }
}
