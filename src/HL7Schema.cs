/*
 * Validates an XML file against an XSD registered for the "urn:hl7-org:v3" namespace and returns
 * every problem found as a ValidationError. Schema errors and warnings arrive through the reader's
 * event handler as the file is read. An exception while opening or reading the file is added as
 * one more error. An empty result means the whole file was read with no schema event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace eCTDTool
{
    public static class HL7Schema
    {
        public static IEnumerable<ValidationError> Validate(string hl7FilePath, string xsdFilePath)
        {
            var ValidationErrors = new List<ValidationError>();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas.Add("urn:hl7-org:v3", xsdFilePath);
            // Without this flag only errors reach the handler; with it, warnings are collected
            // too, each tagged with its own severity.
            settings.ValidationFlags = settings.ValidationFlags | System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.ValidationEventHandler += (sender, e) =>
            {
                ValidationErrors.Add(new ValidationError(e.Severity, e.Message));
            };

            try
            {
                // Validation happens only as nodes are read, so the empty loop reads to the end
                // and lets the handler gather the events.
                using (XmlReader reader = XmlReader.Create(hl7FilePath, settings))
                {
                    while (reader.Read()) ;
                }
            }
            catch (Exception ex)
            {
                // A missing or malformed file stops reading here; entries gathered before the
                // failure are kept, and this message is appended after them.
                ValidationErrors.Add(new ValidationError(System.Xml.Schema.XmlSeverityType.Error, ex.Message));
            }

            return ValidationErrors.AsEnumerable();
        }
    }

    /// <summary>
    /// Pairs a severity with its message, for both schema events and caught exceptions.
    /// </summary>
    public class ValidationError
    {
        public System.Xml.Schema.XmlSeverityType Severity;
        public string Message;

        public ValidationError(System.Xml.Schema.XmlSeverityType s, string m) {
            Severity = s;
            Message = m;
        }
    }


    /// <summary>
    /// The RegionalCV constructor of KeywordDefinition searches rows of this shape by
    /// KWDefDescription to find a KWDefCode.
    /// </summary>
    public class ICHCoUKWDefType
    {
        public string CodesetName { get; set; }
        public decimal KWDefCode { get; set; }
        public string KWDefCodeStr { get; set; }
        public string KWDefDescription { get; set; }
        public string KWDefCodeSystemOID { get; set; }
        public string CodesetType { get; set; }
        public bool? VisibleFlag { get; set; }
    }
}
