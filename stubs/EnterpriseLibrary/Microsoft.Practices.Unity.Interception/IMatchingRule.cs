// Stand-in for Unity Interception (not served): a rule that tells whether a member gets a policy.
using System.Reflection;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public interface IMatchingRule
    {
        bool Matches(MethodBase member);
    }
}
