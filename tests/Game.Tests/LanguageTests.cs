/*
 * Tests CLanguageControl's shipped text table. SetDefaultLang chooses the language, and GetText
 * returns that language's text for an id, or an empty string when there is none. GetLanguageCode
 * maps in both directions between the enum and code strings, with fallbacks. CheckFontSwitch
 * reports whether the last change moved into or out of Thai.
 */
using Xunit;

public class LanguageTests : GameTest
{
    CLanguageControl pLang { get { return Control<CLanguageControl>(CControl.EControlID.CI_LANG_CONTROL); } }

    [Fact]
    public void ShippedTableGivesTextPerLanguage()
    {
        Assert.True(pLang.GetLoadFromFileComplete());
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_ENG, "en");
        Assert.Equal("Do you want to log out?", pLang.GetText(10006023));
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_KOR, "ko");
        // Korean has its own non-empty text for the same id.
        Assert.NotEqual("Do you want to log out?", pLang.GetText(10006023));
        Assert.NotEmpty(pLang.GetText(10006023));
        Assert.Equal("ko", pLang.GetLanguageString());
    }

    [Fact]
    public void UnknownTextsAndCodesFallBack()
    {
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_THA, "th");
        // Thai lacks this text and id 1 is unknown; both give empty strings rather than another
        // language's text.
        Assert.Equal(string.Empty, pLang.GetText(10006052));
        Assert.Equal(string.Empty, pLang.GetText(1));
        // An unknown code maps to English, and an enum with no code of its own maps to "ko".
        Assert.Equal(COptionControl.E_LANG.LANG_ENG, pLang.GetLanguageCode("xx"));
        Assert.Equal("ko", pLang.GetLanguageCode(COptionControl.E_LANG.LANG_IND));
    }

    [Fact]
    public void FirstCodeAndFirstRowWin()
    {
        // Where a code or a text row appears more than once, the first entry is the one used.
        Assert.Equal("en", pLang.GetLanguageCode(COptionControl.E_LANG.LANG_ENG));
        Assert.Equal(COptionControl.E_LANG.LANG_ENG, pLang.GetLanguageCode("en"));
        Assert.Equal(COptionControl.E_LANG.LANG_JAP, pLang.GetLanguageCode("ja"));
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_ENG, "en");
        Assert.Equal("Do you want to log out?", pLang.GetText(10006023));
    }

    [Fact]
    public void IdeographsGetASpaceToBreakOn()
    {
        // Chinese text gets a space between ideographs so that line wrapping can break there.
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_CHI, "zh");
        Assert.Contains("网 络 错 误", pLang.GetText(10006028));
    }

    [Fact]
    public void FontSwitchOnlyWhenMovingIntoOrOutOfThai()
    {
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_ENG, "en");
        // Only a move between Thai and another language reports true; setting the same language
        // again, or moving between two non-Thai languages, reports false.
        Assert.False(pLang.CheckFontSwitch());
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_THA, "th");
        Assert.True(pLang.CheckFontSwitch());
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_THA, "th");
        Assert.False(pLang.CheckFontSwitch());
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_ENG, "en");
        Assert.True(pLang.CheckFontSwitch());
        pLang.SetDefaultLang(COptionControl.E_LANG.LANG_KOR, "ko");
        Assert.False(pLang.CheckFontSwitch());
    }
}
