/*
 * Helpers for CV rows that accept null. A null row gives an empty string. GetDescription also
 * gives an empty string when both code and OID are empty, and otherwise returns "description
 * (OID)".
 */
namespace eCTDTool
{
    public static class UserDefinedCVExtension
    {
        public static string GetCodeAndCodeSystem(this UserDefinedCV cv)
        {
            if (cv == null)
                return string.Empty;

            // Only null is checked here, so a row with empty code and OID yields "|", which
            // UserCVUtil treats as empty.
            return cv.Code + "|" + cv.CodeSystemOID;
        }

        public static string GetDescription(this UserDefinedCV cv)
        {
            if (cv == null)
                return string.Empty;

            if (string.IsNullOrEmpty(cv.Code) && string.IsNullOrEmpty(cv.CodeSystemOID))
                return string.Empty;

            return string.Format("{0} ({1})", cv.Description, cv.CodeSystemOID);
        }

        public static string GetDescription(this RegionalCV cv)
        {
            if (cv == null)
                return string.Empty;

            if (string.IsNullOrEmpty(cv.Code) && string.IsNullOrEmpty(cv.CodeSystemOID))
                return string.Empty;


            return string.Format("{0} ({1})", cv.Description, cv.CodeSystemOID);
        }
    }
}
