/*
 * Holds one special-instructions record: an id, a name, the instruction text, a header and a side
 * note.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zalvimex.Core.Entities.DataAccessObjects
{
    [ExcludeFromCodeCoverage]
    public class SpecialInstructionsDao
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Instructions { get; set; }
        public string Header { get; set; }
        public string SideNote { get; set; }
    }
}
