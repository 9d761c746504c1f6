// Stand-in for FastReport's dynamic report parameter configuration (the library is not served).
using System.Collections.Generic;

namespace FastReport.Data
{
    public interface IDynamicParameterConfiguration
    {
        KeyValuePair<string, string> ParamaterType { get; set; }

        List<KeyValuePair<string, string>> Attributes { get; set; }

        int DefaultAttributeIndex { get; set; }
    }
}
