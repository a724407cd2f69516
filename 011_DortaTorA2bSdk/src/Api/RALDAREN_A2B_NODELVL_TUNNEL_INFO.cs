/*
 * Per-node tunnel record holding one tunnel stream, this node's role in it, and separate
 * downstream and upstream lists of tunnel streams; the constructor creates the lists and the
 * stream but leaves role unset.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    public class ADI_A2B_NODELVL_TUNNEL_INFO
    {
        public ADI_A2B_TUNNEL_STREAM tunnelstream;
        public ADI_A2B_TUNNEL_PARICIPENT role;
        public List<ADI_A2B_TUNNEL_STREAM> dwnstreamLeak;
        public List<ADI_A2B_TUNNEL_STREAM> UpstreamLeak;

        public ADI_A2B_NODELVL_TUNNEL_INFO()
        {
            dwnstreamLeak = new List<ADI_A2B_TUNNEL_STREAM>();
            UpstreamLeak = new List<ADI_A2B_TUNNEL_STREAM>();
            tunnelstream = new ADI_A2B_TUNNEL_STREAM();
        }
    }
}
