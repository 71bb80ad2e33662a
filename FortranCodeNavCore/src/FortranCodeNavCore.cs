/*
 * Registers a Go To Definition command with the IDE wrapper; when the command runs, it parses the
 * active file from disk and moves the caret to the first statement that has the selected word
 * right after a definition keyword.
 */
using System;
using System.IO;
using System.Linq;
using FortranCodeNavCore.Fortran.Parser;
using VSIntegration;

namespace FortranCodeNavCore
{
    public class FortranCodeNavCore
    {
        private static readonly string[] DefinitionKeywords = { "program", "module", "subroutine", "function" };
        private readonly VisualStudioIDE ide;

        public FortranCodeNavCore(VisualStudioIDE ide, Version version)
        {
            this.ide = ide;
            ide.AddCommand("GoToDefinition", "Go To Fortran Definition " + version, GoToDefinition);
        }

        /// Moves the caret to the first statement of the active file that defines the selected name.
        private void GoToDefinition()
        {
            var name = ide.SelectedText.Trim().ToLowerInvariant();
            // Index i counts within the sequence after Skip(1), so Elements[i] is the word just
            // before; "integer function square(x)" matches "square" through "function", while
            // statements starting with "end" are ruled out.
            var definition = FortranParser.Parse(File.ReadAllText(ide.ActiveDocumentPath)).FirstOrDefault(s =>
                s.Elements.FirstOrDefault() != "end" && s.Elements.Skip(1).Where((element, i) =>
                    element == name && DefinitionKeywords.Contains(s.Elements[i])).Any());
            if (definition != null)
            {
                ide.MoveCaretTo(definition.BeginOffset);
            }
        }
    }
}
