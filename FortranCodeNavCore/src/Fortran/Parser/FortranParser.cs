/*
 * Splits Fortran source into statements, each with its start offset, its text without continuation
 * ampersands and its lowercased word tokens, which callers search for definitions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace FortranCodeNavCore.Fortran.Parser
{
    public static class FortranParser
    {
        /// Splits Fortran source into statements, dropping comments and blank lines and joining a
        /// line that ends in '&' to the next.
        public static List<Statement> Parse(string source)
        {
            var statements = new List<Statement>();
            Statement current = null;
            int offset = 0;
            foreach (var line in source.Split('\n'))
            {
                var code = line.Split('!')[0].Trim();
                if (code.Length > 0)
                {
                    if (current == null)
                    {
                        // IndexOf lands on the first non-blank character, because only the
                        // whitespace that Trim removed can come before code[0] in the line.
                        current = new Statement { BeginOffset = offset + line.IndexOf(code[0]) };
                        statements.Add(current);
                    }
                    // Lines "  SUBROUTINE &" and "  Greet(name)" join into "SUBROUTINE
                    // Greet(name)", with the elements subroutine, greet and name.
                    current.StatementText += code.TrimEnd('&');
                    current.Elements.AddRange(Regex.Matches(code.ToLowerInvariant(), @"\w+").Cast<Match>().Select(m => m.Value));
                    current = code.EndsWith("&") ? current : null;
                }
                // The +1 counts the '\n' that Split removed, and skipped lines are counted too, so
                // each offset stays absolute within the source.
                offset += line.Length + 1;
            }
            return statements;
        }
    }
}
