// Stand-in for the host program: the error list that plug-in calls hand back to the host.
using System.Collections.Generic;

namespace DortaTor.TypeDefinitions
{
    public class AdiError
    {
        public IDictionary<string, string> Errors { get; } = new Dictionary<string, string>();

        public void AddError(string key, string message)
        {
            Errors[key] = message;
        }
    }
}
