/*
 * Resolves "code|codeSystem" strings against CvMaster's user-defined CV rows. Only rows in the
 * code set named by the document's UserCV text are searched. Each method splits the string on "|"
 * and treats anything other than exactly two non-empty parts as empty. The description getters
 * return "[NULL]" for an empty value, NO_DEFINITION when no row matches, or otherwise the matching
 * row's Description. Rows are matched by keyword description or by keyword code text, plus code
 * and code system.
 */
using System;
using System.Linq;

namespace eCTDTool
{
    public class UserCVUtil
    {
        /// <summary>
        /// Returned when the value is well formed but no row in the document's code set matches it.
        /// </summary>
        const string NO_DEFINITION = "No Definition found in User Defined CV";

        /// <summary>
        /// Null or empty gives true. So do "A1", "|1.2" and "A1|1.2|x", since none splits into two
        /// non-empty parts; "A1|1.2" gives false.
        /// </summary>
        public static bool IsNull(string CodeAndCodeSystem)
        {
            bool ret = true;

            if (!string.IsNullOrEmpty(CodeAndCodeSystem))
            {
                var arr = CodeAndCodeSystem.Split("|".ToCharArray());
                string code = string.Empty, codeSystem = string.Empty;

                if (arr != null && arr.Count() == 2)
                {
                    code = arr[0];
                    codeSystem = arr[1];
                }

                if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(codeSystem))
                {
                    ret = false;
                }
            }

            return ret;
        }

        public static string GetDescription(string KWDefDescription, string CodeAndCodeSystem, eCTDDocument ectdDoc)
        {
            string ret = "[NULL]";

            if (!IsNull(CodeAndCodeSystem))
            {
                ret = NO_DEFINITION;

                var cv = GetUserCV(KWDefDescription, CodeAndCodeSystem, ectdDoc);

                if (cv != null)
                {
                    ret = cv.Description;
                }
            }

            return ret;
        }

        public static string GetDescriptionByCode(string KWDefCode, string CodeAndCodeSystem, eCTDDocument ectdDoc)
        {
            string ret = "[NULL]";

            if (!IsNull(CodeAndCodeSystem))
            {
                ret = NO_DEFINITION;

                var cv = GetUserCVByCode(KWDefCode, CodeAndCodeSystem, ectdDoc);

                if (cv != null)
                {
                    ret = cv.Description;
                }
            }

            return ret;
        }

        public static UserDefinedCV GetUserCV(string KWDefDescription, string CodeAndCodeSystem, eCTDDocument ectdDoc)
        {
            UserDefinedCV ret = null;
            // The filter is deferred, so it runs only inside FirstOrDefault, and only when both
            // parts are present.
            var userCVs = staticData.CvMaster.UserDefinedCVs.Where(r => r.CodesetName == ectdDoc.UserCV.innerText);

            var arr = CodeAndCodeSystem.Split("|".ToCharArray());
            string code = string.Empty, codeSystem = string.Empty;

            if (arr != null && arr.Count() == 2)
            {
                code = arr[0];
                codeSystem = arr[1];
            }

            // When the value is malformed, no query runs and null is returned.
            if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(codeSystem))
                ret = userCVs.FirstOrDefault(r => r.KWDefDescription == KWDefDescription
                    && r.Code == code && r.CodeSystemOID == codeSystem);

            return ret;
        }

        public static UserDefinedCV GetUserCVByCode(string KWDefCode, string CodeAndCodeSystem, eCTDDocument ectdDoc)
        {
            UserDefinedCV ret = null;
            var userCVs = staticData.CvMaster.UserDefinedCVs.Where(r => r.CodesetName == ectdDoc.UserCV.innerText);

            var arr = CodeAndCodeSystem.Split("|".ToCharArray());
            string code = string.Empty, codeSystem = string.Empty;

            if (arr != null && arr.Count() == 2)
            {
                code = arr[0];
                codeSystem = arr[1];
            }

            if (!string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(codeSystem))
                ret = userCVs.FirstOrDefault(r => r.KWDefCode.ToString() == KWDefCode
                    && r.Code == code && r.CodeSystemOID == codeSystem);

            return ret;
        }

        /// <summary>
        /// Returns the code part, or an empty string unless the value splits into exactly two
        /// parts. Unlike IsNull, "A1|" still yields "A1", and "|1.2" yields an empty code.
        /// </summary>
        public static string GetCode(string CodeAndCodeSystem)
        {
            var arr = CodeAndCodeSystem.Split("|".ToCharArray());
            string code = string.Empty, codeSystem = string.Empty;

            if (arr != null && arr.Count() == 2)
            {
                code = arr[0];
                codeSystem = arr[1];
            }

            return code;
        }

        /// <summary>
        /// For example, "A1|1.2" shows "A1", while "A1" or "|1.2" shows "[NULL]".
        /// </summary>
        public static string GetCodeForDisp(string CodeAndCodeSystem)
        {
            string ret = GetCode(CodeAndCodeSystem);
            if (string.IsNullOrEmpty(ret))
                ret = "[NULL]";

            return ret;
        }

    }
}
