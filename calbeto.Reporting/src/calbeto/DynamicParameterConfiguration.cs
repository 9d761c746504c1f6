using System.Collections.Generic;
using FastReport.Data;

namespace calbeto;

public class DynamicParameterConfiguration : IDynamicParameterConfiguration
{
    private KeyValuePair<string, string> _type;

    private List<KeyValuePair<string, string>> _attributes;
    private int _defaultAttributeIndex;

    public DynamicParameterConfiguration()
    {
        this.DefaultAttributeIndex = 0;
        this.Attributes = new List<KeyValuePair<string, string>>();
    }

    public virtual KeyValuePair<string, string> ParamaterType
    {
        get
        {
            KeyValuePair<string, string> result = this._type;
            return result;
        }
        set
        {
            this._type = value;
        }
    }

    public virtual List<KeyValuePair<string, string>> Attributes
    {
        get
        {
            List<KeyValuePair<string, string>> result = this._attributes;
            return result;
        }
        set
        {
            this._attributes = value;
        }
    }

    public virtual int DefaultAttributeIndex
    {
        get
        {
            int result = this._defaultAttributeIndex;
            return result;
        }
        set
        {
            this._defaultAttributeIndex = value;
        }
    }
}
