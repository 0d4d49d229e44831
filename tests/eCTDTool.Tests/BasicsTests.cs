/*
 * Checks small helpers in isolation: reading the Debug switch from the .ini file, the alphanumeric
 * and digit string rules, moving a document between groups through XmlBindModel.groupTitle, binary
 * size text, the code|OID pair helpers and the two-way keyword name mapping.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using eCTDTool;
using Xunit;

// The program shares one .ini file, one database context and static windows counts.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace eCTDTool.Tests
{
    public class BasicsTests
    {
        /// <summary>
        /// Under a test host, Application.ExecutablePath is the host's own executable, so the file
        /// goes beside it with its extension changed to .ini.
        /// </summary>
        static string IniPath => Path.ChangeExtension(Application.ExecutablePath, ".ini");

        [Theory]
        [InlineData("Yes", true)]
        [InlineData("no", false)]
        public void DebugAcceptsTheListedWords(string word, bool expected)
        {
            // Debug=true also sits in [Other], so the "no" case yielding false shows that only the
            // [Settings] entry is read; "Yes" passes despite its capital letter.
            File.WriteAllText(IniPath, "[Other]\nDebug=true\n[Settings]\nDebug=" + word + "\n");
            Assert.Equal(expected, AppSettings.IsDebug);
            File.Delete(IniPath);
        }

        [Fact]
        public void AlphanumericAndDigitRules()
        {
            // Space, hyphen, underscore, parentheses and dot pass, while colon, pipe and non-ASCII
            // letters fail; the empty string is valid under both rules.
            Assert.True("Ab 1-2_(x).pdf".IsValidAN());
            Assert.True("".IsValidAN());
            Assert.False("a:b".IsValidAN());
            Assert.False("a|b".IsValidAN());
            Assert.False("日本".IsValidAN());
            Assert.True("0123".IsValidN());
            Assert.True("".IsValidN());
            Assert.False("12a".IsValidN());
            // A minus sign is not a digit, so a negative number fails IsValidN.
            Assert.False("-1".IsValidN());
        }

        [Fact]
        public void GroupTitleMovesTheNodeBetweenGroups()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<cou><group title='A'><document id='1'/></group><group title='B'><document id='2'/></group></cou>");
            var node = doc.SelectSingleNode("//document[@id='1']");
            var model = new XmlBindModel(node);
            Assert.Equal("A", model.groupTitle);

            // Into an existing group: the emptied group goes.
            model.groupTitle = "B";
            Assert.Equal("B", model.groupTitle);
            // Document 1 was the only child of group A, so moving it empties A and A is removed; B
            // then holds both documents.
            Assert.Null(doc.SelectSingleNode("/cou/group[@title='A']"));
            Assert.Equal(2, doc.SelectNodes("/cou/group[@title='B']/document").Count);

            // Into a new group: the old one stays while it still holds a document.
            model.groupTitle = "O'Neil\"s";
            // The title holds both quote kinds, which no single XPath 1.0 string literal can
            // contain, so this checks that such a title is still stored and read back.
            Assert.Equal("O'Neil\"s", model.groupTitle);
            // Group B keeps document 2, so it stays beside the new group: two groups in all.
            Assert.Equal(2, doc.SelectNodes("/cou/group").Count);
        }

        [Fact]
        public void HumanSizeUsesBinaryUnits()
        {
            // 1024 still reads as bytes while 1536 becomes 1.5 KiB; 2 MiB shows no decimals, and a
            // non-numeric size gives an empty string.
            Assert.Equal("1024 bytes", XmlBindModel.HumanSize("1024"));
            Assert.Equal("1.5 KiB", XmlBindModel.HumanSize("1536"));
            Assert.Equal("2 MiB", XmlBindModel.HumanSize((2 * 1024 * 1024).ToString()));
            Assert.Equal("", XmlBindModel.HumanSize("big"));
        }

        [Fact]
        public void CodeAndCodeSystemPairs()
        {
            // IsNull holds unless both a code and an OID are present; a value with three parts
            // yields no code, and a value without an OID displays as [NULL].
            Assert.True(UserCVUtil.IsNull(null));
            Assert.True(UserCVUtil.IsNull("C1"));
            Assert.True(UserCVUtil.IsNull("|oid"));
            Assert.False(UserCVUtil.IsNull("C1|oid"));
            Assert.Equal("C1", UserCVUtil.GetCode("C1|oid"));
            Assert.Equal("", UserCVUtil.GetCode("C1|oid|x"));
            Assert.Equal("[NULL]", UserCVUtil.GetCodeForDisp("C1"));
            Assert.Equal("C1", UserCVUtil.GetCodeForDisp("C1|oid"));
        }

        [Fact]
        public void KeywordNamesMapBothWays()
        {
            // Short names join the words with underscores or use a fixed short form (route);
            // GetFullKeywordName maps known short names back and returns any other name unchanged.
            Assert.Equal("study_id", staticData.GetShortKeywordName("study id"));
            Assert.Equal("route", staticData.GetShortKeywordName("route of administration for non clinical study"));
            Assert.Equal("batch_number", staticData.GetShortKeywordName("batch number"));
            Assert.Equal("species for non clinical study", staticData.GetFullKeywordName("species"));
            Assert.Equal("batch_number", staticData.GetFullKeywordName("batch_number"));
        }
    }
}
