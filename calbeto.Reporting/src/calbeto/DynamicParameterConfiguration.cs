/*
 * Holds the configuration of a dynamic parameter: its type as a key/value pair, a list of
 * attribute key/value pairs, and the index of the default attribute. The constructor starts with
 * an empty list and index 0.
 */
using System.Collections.Generic;
using FastReport.Data;

namespace calbeto;

public class DynamicParameterConfiguration : IDynamicParameterConfiguration
{
    private KeyValuePair<string, string> _type;

    private List<KeyValuePair<string, string>> _attributes;
    /// <summary>
    /// Position in Attributes. Nothing checks it against the list's range, so with the initial
    /// empty list, 0 points at no entry.
    /// </summary>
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
            return this._type;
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
            return this._attributes;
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
            return this._defaultAttributeIndex;
        }
        set
        {
            this._defaultAttributeIndex = value;
        }
    }
}
