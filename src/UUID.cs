/*
 * Holds five settable strings, three tied to application, submission and submission unit, plus a
 * value and a type, with no behaviour.
 */
using System;
namespace eCTDTool
{
    /// <summary>
    /// UUID
    /// </summary>
    public  class UUID
    {
        public string ApplicationUUID { get; set; }
        public string SubmissionUUID { get; set; }
        public string SubmissionUnitUUID { get; set; }
        public string UUIDValue { get; set; }
        public string Type { get; set; }
    }
}
