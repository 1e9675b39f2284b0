using DORBERIA.FIC;
using Xunit;

public class FICTextResourcesTests
{
    [Fact]
    public void GetText_FindsTextInGivenLanguage()
    {
        Assert.Equal("Speichern", FICTextResources.GetText("Save", "de"));
    }

    [Theory]
    [InlineData("Save", "DE", "Speichern")]   // language matched in any case
    [InlineData("Save", "pt-BR", "Salvar")]   // region tag falls back to its base
    [InlineData("Save", "fr", "Save")]        // no text in the language: English
    [InlineData("Close", null, "Close")]      // default language with no English text
    [InlineData("Close", "es", "Close")]      // no English text to fall back on
    [InlineData("Nope", "fr", "Nope")]        // unknown key
    public void GetText_FallsBack(string id, string language, string expected)
    {
        Assert.Equal(expected, language == null ? FICTextResources.GetText(id) : FICTextResources.GetText(id, language));
    }
}
