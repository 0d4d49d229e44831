/*
 * Looks up entries in enumeration tables, one table per type name, each with value, label and
 * outputPath string columns. Both lookups scan the named table for the first row whose value text
 * equals the code. They return null when the type name or the row is missing. The code-only
 * helpers choose the table from the code's prefix: codes starting with "jp" use
 * "jp-context-of-use", and all others use "ich-cou".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace eCTDTool
{
    public class EnumDictionary : Dictionary<string, DataTable>
    {
        public EnumDictionary()
            : base()
        {
        }

        public DataTable GetEnumTable(string name)
        {
            if (this.Keys.Contains(name))
            {
                return this[name];
            }
            return null;
        }

        public string GetLabel(string name, string code)
        {
            string label = null;
            if (this.ContainsKey(name))
            {
                DataTable dt = this[name];
                // Values are compared as text, so an empty code matches a row whose value is the
                // empty string; with no match, label stays null.
                DataRow dr = dt.AsEnumerable().Where(r => r["value"].ToString() == code).FirstOrDefault();
                if (dr != null)
                {
                    label = dr["label"].ToString();
                }
            }
            return label;
        }

        public string GetOutputPath(string name, string code)
        {
            string outputPath = null;
            if (this.ContainsKey(name))
            {
                DataTable dt = this[name];
                DataRow dr = dt.AsEnumerable().Where(r => r["value"].ToString() == code).FirstOrDefault();
                if (dr != null)
                {
                    // A matching row whose outputPath was never set holds DBNull, which ToString
                    // turns into "", so callers get an empty string rather than null in that case.
                    outputPath = dr["outputPath"].ToString();
                }
            }
            return outputPath;
        }

        public string GetCoUDescription(string code)
        {
            string name = "";
            // code must not be null, since StartsWith would throw before any lookup.
            if (code.StartsWith("jp"))
            {
                name = "jp-context-of-use";
            }
            else
            {
                name = "ich-cou";
            }
            return this.GetLabel(name, code);
        }

        public string GetDefaultTitle(string couCode)
        {
            string name = string.Empty;

            if (couCode.StartsWith("jp"))
            {
                name = "jp-context-of-use";
            }
            else
            {
                name = "ich-cou";
            }
            
            string result = GetLabel(name, couCode);

            // Labels have the form "value : text", so the title is what follows the first colon,
            // trimmed; for the label "A : Intro" the result is "Intro". A null label, or one with
            // no colon, is returned unchanged.
            if (result != null && result.IndexOf(':') > -1)
            {
                result = result.Substring(result.IndexOf(':') + 1);
                result = result.Trim();
            }

            return result;
        }

        public string GetOutputPath(string code)
        {
            string name = "";
            if (code.StartsWith("jp"))
            {
                name = "jp-context-of-use";
            }
            else
            {
                name = "ich-cou";
            }
            return this.GetOutputPath(name, code);
        }
    }
}
