/*
 * Checks a channel's name against one of two fixed names, returning false for null.
 */
using DortaTor.TypeDefinitions.Dom.SsprjDom;

namespace ChannelFilters
{
    internal class ChannelNameMatcher
    {
        internal bool MatchesFirstName(ICommChannelModel i)
        {
            bool matches = false;
            // The null check short-circuits before the cast. Matching is case-sensitive.
            if((i != null) && (((IChannelModel)i).Name == "AmplifierController/ReceiveChannels"))
            {
                matches = true;
            }
            return matches;
        }

        internal bool MatchesSecondName(ICommChannelModel i)
        {
            bool matches = false;
            // Same check, but the name is fetched from StringResources on every call.
            if((i != null) && (((IChannelModel)i).Name == StringResources.Instance.GetString(2302)))
            {
                matches = true;
            }
            return matches;
        }
    }
}
