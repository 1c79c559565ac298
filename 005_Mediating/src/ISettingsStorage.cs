/*
 * Persists settings as string key/value pairs, read and written whole.
 */
using System.Collections.Generic;

namespace Calvalin.Mbm.Settings
{
    public interface ISettingsStorage
    {
        Dictionary<string, string> Read();
        void Write(Dictionary<string, string> values);
    }
}
