using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The index a column belongs to, as written in the table definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class IndexNotationAttribute : Attribute
    {
        public string Notation { get; private set; }

        public IndexNotationAttribute(string notation)
        {
            Notation = notation;
        }
    }
}
