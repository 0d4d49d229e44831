/*
 * Declares shared enums for delete, reuse and HL7 output choices, vocabulary table kinds and
 * folder identifiers, plus the SHFILEINFO layout for shell interop.
 */
namespace eCTDTool
{
    using System;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Unknown is the zero member, so an unset DeleteType defaults to it.
    /// </summary>
    public enum DeleteType
    {
        Unknown,
        DeleteLatestSubmissionUnit,
        DeleteSubmission
    }

    public enum FolderID
    {
        Desktop = 0,
        Printers = 4,
        MyDocuments = 5,
        Favorites = 6,
        Recent = 8,
        SendTo = 9,
        StartMenu = 11,
        MyComputer = 17,
        NetworkNeighborhood = 18,
        Templates = 21,
        MyPictures = 39,
        NetAndDialUpConnections = 49
    }

    public enum HL7OutputMode
    {
        XMLandFiles,
        ReusedDocuments,
        XMLonly
    }

    public enum ReuseMode
    {
        Unknown,
        DocumentReuse,
        FileReuse
    }

    /// <summary>
    /// Field order and the fixed inline string lengths (0x104 = 260 and 80 characters) define the
    /// marshalled layout, so reordering or resizing fields changes what native code reads.
    /// </summary>
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public IntPtr iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x104)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
        public string szTypeName;
    }

    public enum tableType
    {
        ICHCoUKWDefType,
        ICHCV,
        RegionalCV,
        UserDefinedCV
    }
}
