/*
 * Holds one statement's text, its begin offset and its string elements.
 */
using System.Collections.Generic;

namespace FortranCodeNavCore.Fortran.Parser
{
    public class Statement
    {
        public Statement()
        {
            // Starting empty lets callers add elements without checking for null first.
            Elements = new List<string>();
        }
        public int BeginOffset { get; set; }
        public string StatementText { get; set; }
        public List<string> Elements { get; set; }
    }
}
