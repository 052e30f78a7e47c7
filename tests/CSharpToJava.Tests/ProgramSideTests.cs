/*
 * Tests program pieces outside the conversion itself: the licence text, options read back from the
 * settings file, last-used settings, and de-duplication of unresolved assembly references.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CSharpToJava.Tests;

public class ProgramSideTests
{
    public ProgramSideTests()
    {
        SettingsFile.Use();
    }

    [Fact]
    public void LicenceTextHoldsEverySectionTitleInOrder()
    {
        string text = EUAText.LicenseText("C#", "Java");
        int position = 0;
        // Each title must appear on its own line at or after the previous match, and position
        // moves past it, so the titles must appear in the listed order.
        foreach (string title in EUAText.SectionTitles)
        {
            int found = text.IndexOf("\r\n" + title + "\r\n", position, System.StringComparison.Ordinal);
            Assert.True(found >= position, title);
            position = found + title.Length;
        }
    }

    [Fact]
    public void OptionIsReadBackFromTheSettingsFileAndUnsetOptionGivesItsDefault()
    {
        // Setting an option must write it to the file at SettingsFile.Path as key=value and read
        // back the new value, while options never set give their defaults.
        Options.SharedConversionOptions.UseTextBlocks = false;
        Assert.Contains("use_text_blocks=False", File.ReadAllText(SettingsFile.Path));
        Assert.False(Options.SharedConversionOptions.UseTextBlocks);
        Assert.True(Options.SharedConversionOptions.GenerateOverloadsForOptionalParameters);
        Assert.Equal(RegionConversionOption.CommentRegion, Options.CSharpToJavaOptions.RegionConversion);
    }

    [Fact]
    public void LastUsedSettingsKeepsAFolder()
    {
        LastUsedSettings.LastTargetFolder = "/work/out";
        Assert.Equal("/work/out", LastUsedSettings.LastTargetFolder);
        Assert.Contains("last_target_folder=/work/out", File.ReadAllText(SettingsFile.Path));
    }

    [Fact]
    public void UnresolvedReferenceIsKeptOncePerNameMatchedCrossWise()
    {
        List<UnresolvedAssemblyReference> references = new List<UnresolvedAssemblyReference>();
        // Lib given once as the first name and once as the second counts as one reference, so only
        // Lib and Other are kept.
        UnresolvedAssemblyReference.AddIfMissing(references, "Lib", "", true);
        UnresolvedAssemblyReference.AddIfMissing(references, "", "Lib", false);
        UnresolvedAssemblyReference.AddIfMissing(references, "Other", "", true);
        Assert.Equal(2, references.Count);
    }
}
