using Xunit;

namespace HelpTexts.Tests
{
    public class ResHelperTests
    {
        [Fact]
        public void Dorlevel_help_is_reached_through_the_code_map()
        {
            Assert.Equal("CARI_BAKIYE", EXTEND_T.ResHelper.getRes("CARI_BAKIYE"));
            // The map turns MUH_MIZANKUMULEBORCMIK into a name of another spelling.
            Assert.Equal("MUH_MIZANKUMULEBORCMIK", EXTEND_T.ResHelper.getRes("MUH_MIZANKUMULEBORCMIK"));
        }

        [Fact]
        public void Dorlevel_codes_outside_the_map_give_no_text()
        {
            // The code step is case-sensitive, and a code mapped to an empty name has no entry.
            Assert.Null(EXTEND_T.ResHelper.getRes("cari_bakiye"));
            Assert.Null(EXTEND_T.ResHelper.getRes("NORVINO_OKU"));
            Assert.Equal(string.Empty, EXTEND_T.ResHelper.getRes(null));
        }

        [Fact]
        public void Tiger_help_is_found_whatever_the_case_of_the_name()
        {
            string text = DALDETIA.ResHelper.getRes("AcCalc");
            Assert.Contains("_ACCALC", text);
            Assert.Equal(text, DALDETIA.ResHelper.getRes("ACCALC"));
            Assert.Null(DALDETIA.ResHelper.getRes("NoSuchFunction"));
            Assert.Equal(string.Empty, DALDETIA.ResHelper.getRes(""));
        }
    }
}
