using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The length of the table column behind a text property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class StringLaengeAttribute : Attribute
    {
        public int Laenge { get; private set; }

        public StringLaengeAttribute(int laenge)
        {
            Laenge = laenge;
        }
    }
}
