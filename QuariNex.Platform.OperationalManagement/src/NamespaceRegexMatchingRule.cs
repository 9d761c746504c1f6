/*
 * Policy injection matching rule that selects members by a regular expression on the namespace of
 * their declaring type, built from the match and ignoreCase config values.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace QuariNex.Platform.OperationalManagement
{
    [ConfigurationElementType(typeof(CustomMatchingRuleData))]
    public class NamespaceRegexMatchingRule : IMatchingRule
    {
        public NamespaceRegexMatchingRule(NameValueCollection configValues)
        {
            // A missing ignoreCase value converts to false; a value that is neither true nor false
            // throws FormatException.
            bool ignoreCase = Convert.ToBoolean(configValues["ignoreCase"]);
            if (ignoreCase)
            {
                MatchingRegex = new Regex(configValues["match"],
                                                      RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            }
            else
            {
                MatchingRegex = new Regex(configValues["match"],
                                                      RegexOptions.CultureInvariant);
            }
            
        }

        private Regex MatchingRegex { get; set; }

        public bool Matches(MethodBase member)
        {
            return Matches(member.DeclaringType);
        }

        public bool Matches(Type t)
        {
            // A null type never matches, and a type in the global namespace is tested against an
            // empty string. IsMatch finds the pattern anywhere unless it is anchored, so Core also
            // matches App.Core.Data.
            return (t != null) && MatchingRegex.IsMatch(t.Namespace ?? string.Empty); 
        }
    }
}
