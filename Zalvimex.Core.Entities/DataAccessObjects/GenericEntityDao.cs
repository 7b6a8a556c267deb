/*
 * Carries an integer id and a description, and is excluded from code coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zalvimex.Core.Entities.DataAccessObjects
{
    [ExcludeFromCodeCoverage]
    public class GenericEntityDao
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
