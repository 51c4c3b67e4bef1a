using Talritix.CodeGenerators;
using Xunit;

public class ObjectRepositoryTests
{
    [Fact]
    public void PascalCaseJoinsWords()
    {
        Assert.Equal("LoginPage", CodeGeneratorUtilities.PascalCase("login page"));
    }
}
