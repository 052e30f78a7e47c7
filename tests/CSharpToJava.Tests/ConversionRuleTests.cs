using System.Text;
using Xunit;

namespace CSharpToJava.Tests;

public class ConversionRuleTests
{
    [Fact]
    public void RecordedIssueIsWrittenAsItsRegisteredComment()
    {
        _g387._g389 = "        event Handler Changed;";
        _g1661._g1683(ConversionIssue.PartialEvents);
        _g1661._g1683(ConversionIssue.PartialEvents);
        StringBuilder output = new StringBuilder();

        _g1661._g1676(output);

        Assert.Equal("        // TODO: Partial events are not converted by " + CSharpToJavaLogic.AppCore.CurrentProductName + ":", output.ToString());
    }
}
