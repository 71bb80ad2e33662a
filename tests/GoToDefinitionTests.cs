/*
 * Runs the add-in through the stub host on a temporary Fortran file and checks the printed
 * registration, the status and the line where the caret lands.
 */
using System;
using System.IO;
using Xunit;

public class GoToDefinitionTests
{
    private readonly string file = Path.GetTempFileName();

    private string Run(string selectedText, string command = "FortranCodeNavAddIn.Connect.GoToDefinition")
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Host.Main(new[] { file, selectedText, command });
        return output.ToString();
    }

    [Fact]
    public void HostLoadsTheAddInAndGoesToDefinitions()
    {
        File.WriteAllText(file, "! function greet\ninteger function square(x)\n\n  square = x * x\nend function square\nprint *, \"!\" // &\n\"?\"\n  SUBROUTINE &\n  Greet(name)\n");
        // " GREET " passes over the "! function greet" comment and lands on the first line of the
        // continued SUBROUTINE statement; status 3 is Supported plus Enabled.
        Assert.Equal("command: GoToDefinition: Go To Fortran Definition 1.0.0.0\nstatus: 3\ncaret: SUBROUTINE &\n", Run(" GREET "));
        Assert.EndsWith("caret: integer function square(x)\n", Run("square"));
        Assert.EndsWith("caret: not moved\n", Run("x"));
        // With another prefix, Find yields null, so status keeps its default value and the caret
        // does not move.
        Assert.EndsWith("status: vsCommandStatusUnsupported\ncaret: not moved\n", Run("square", "Other.AddIn.GoToDefinition"));
    }
}
