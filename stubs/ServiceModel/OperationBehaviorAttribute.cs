// Stand-in for the WCF server runtime: the operation attribute that the service contracts carry.
// No served package holds it for .NET; it only records the setting, as there is no WCF host here.
using System;

namespace System.ServiceModel
{
    public enum ImpersonationOption
    {
        NotAllowed,
        Allowed,
        Required
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OperationBehaviorAttribute : Attribute
    {
        public ImpersonationOption Impersonation { get; set; }
    }
}
