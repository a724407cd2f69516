/*
 * Tells two satellite communication channels apart by an exact, case-sensitive comparison of the
 * channel's Name with a fixed string, one method per channel.
 */
using DortaTor.TypeDefinitions.Dom.SsprjDom;

namespace ChannelChecks
{
    internal class ChannelNameChecker
    {
        internal bool IsPrimaryChannel(ICommChannelModel commChannel)
        {
            var isSatVcom = false;
            // A null channel, or any other name, gives false instead of throwing.
            if (commChannel != null && commChannel.Name == "SatVcom.Satellite")
            {
                isSatVcom = true;
            }

            return isSatVcom;
        }
        internal bool IsSecondaryChannel(ICommChannelModel commChannel)
        {
            var isSatBCC = false;
            if (commChannel != null && commChannel.Name == "BCC.Satellite")
            {
                isSatBCC = true;
            }
            return isSatBCC;
        }

    }
}
