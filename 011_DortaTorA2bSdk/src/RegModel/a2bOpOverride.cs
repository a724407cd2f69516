/*
 * Pairs a ROMInfo command entry with a logging flag, both stored as passed in.
 */
using static DortaTor.A2bSdk.Utility.ROMGenerate;

namespace DortaTor.A2bSdk.RegModel
{
    public class a2bOpOverride
    {
        public ROMInfo cmdInfo;
        public bool bLogCmd;

        public a2bOpOverride(bool blogcmd, ROMInfo cmdInf)
        {
            cmdInfo = cmdInf;
            bLogCmd = blogcmd;
        }
    }
}
