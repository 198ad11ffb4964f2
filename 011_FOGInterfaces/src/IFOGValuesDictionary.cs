/*
 * Declares a string-keyed bag of object values with typed getters. Several getters take a default
 * value; GetDouble and GetShort also have overloads without one. GetNullable returns a nullable
 * struct, and GetListStrict takes no default. Another dictionary can be merged in, and the whole
 * dictionary can be shallow-copied.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFOGValuesDictionary
    {
        void AddDictionary(IFOGValuesDictionary otherDictionary);

        object this[string name] { get; set; }

        bool GetBoolean(string name, bool defaultValue);
        double GetDouble(string name, double defaultValue);
        double GetDouble(string name);
        int GetInteger(string name, int defaultValue);
        IList<short> GetShortList(string name, short defaultValue);
        IList<double> GetDoubleList(string name, double defaultValue);
        short GetShort(string name, short defaultValue);
        short GetShort(string name);

        T? GetNullable<T>(string name) where T : struct;

        IList<T> GetListStrict<T>(string name);

        ICollection<string> Keys { get; }
        bool ContainsKey(string name);

        IFOGValuesDictionary MakeShallowCopy();
    }
}
