// Stand-in for Enterprise Library Policy Injection (not served): the configuration element of a
// custom matching rule.
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration
{
    public class CustomMatchingRuleData : ConfigurationElement
    {
    }
}
