/*
 * Carries per-node bandwidth figures for two sides named A and B: up/down bandwidth, totals, audio
 * totals, delays and margins. Each is a plain int property that stores any value. Callers fill
 * these values in, and the class only derives each side's combined margin. It then picks the
 * smaller margin, together with a matching string from the shared resource table. Four public
 * fields also hold response offsets and a cable delay value, which nothing in this class reads or
 * computes.
 */
namespace DortaTor.A2bSdk.Api
{
    public class NodeBwInfo
    {

        /// <summary>
        /// Each backing field is exposed unchanged by the same-named property without the
        /// underscore. Setters accept any int, including negatives, and everything starts at zero.
        /// </summary>
        private int _nUpBWA;

        private int _nDwnBWB;

        private int _nUpBWB;

        private int _nDwnBWA;

        private int _nTotalDN_B;

        private int _nTotalDN_A;

        private int _nTotalUP_B;

        private int _nTotalUP_A;

        private int _nContributedUP;

        private int _nContributedDwn;

        private int _nConsumeUP;

        private int _nConsumeDwn;

        private int _nTotalDN_Audio_B;

        private int _nTotalDN_Audio_A;

        private int _nTotalUP_Audio_B;

        private int _nTotalUP_Audio_A;

        private int _nDSDelayA;

        private int _nDSDelayB;

        private int _nDSMarginA;

        private int _nDSMarginB;

        private int _nUSMarginA;

        private int _nUSMarginB;

        /// <summary>
        /// Only side B has this idle field; there is no A counterpart, and it takes no part in the
        /// margin sums below.
        /// </summary>
        private int _nUSTDMIdleB;

        /// <summary>
        /// These three offsets and CableDelayBw are public fields rather than properties. They stay
        /// at zero (0.0 for the double) until a caller assigns them.
        /// </summary>
        public int ConservRespOffset;

        public int AccurateRespOffset;

        public int RespOffset;

        public double CableDelayBw;

        public int nUpBWA
        {
            get
            {
                return _nUpBWA;
            }
            set
            {
                _nUpBWA = value;
            }
        }

        public int nDwnBWB
        {
            get
            {
                return _nDwnBWB;
            }
            set
            {
                _nDwnBWB = value;
            }
        }

        public int nUpBWB
        {
            get
            {
                return _nUpBWB;
            }
            set
            {
                _nUpBWB = value;
            }
        }

        public int nDwnBWA
        {
            get
            {
                return _nDwnBWA;
            }
            set
            {
                _nDwnBWA = value;
            }
        }

        public int nTotalDN_B
        {
            get
            {
                return _nTotalDN_B;
            }
            set
            {
                _nTotalDN_B = value;
            }
        }

        public int nTotalDN_A
        {
            get
            {
                return _nTotalDN_A;
            }
            set
            {
                _nTotalDN_A = value;
            }
        }

        public int nTotalUP_B
        {
            get
            {
                return _nTotalUP_B;
            }
            set
            {
                _nTotalUP_B = value;
            }
        }

        public int nTotalUP_A
        {
            get
            {
                return _nTotalUP_A;
            }
            set
            {
                _nTotalUP_A = value;
            }
        }

        public int nContributedUP
        {
            get
            {
                return _nContributedUP;
            }
            set
            {
                _nContributedUP = value;
            }
        }

        public int nContributedDwn
        {
            get
            {
                return _nContributedDwn;
            }
            set
            {
                _nContributedDwn = value;
            }
        }

        public int nConsumeUP
        {
            get
            {
                return _nConsumeUP;
            }
            set
            {
                _nConsumeUP = value;
            }
        }

        public int nConsumeDwn
        {
            get
            {
                return _nConsumeDwn;
            }
            set
            {
                _nConsumeDwn = value;
            }
        }

        public int nTotalDN_Audio_B
        {
            get
            {
                return _nTotalDN_Audio_B;
            }
            set
            {
                _nTotalDN_Audio_B = value;
            }
        }

        public int nTotalDN_Audio_A
        {
            get
            {
                return _nTotalDN_Audio_A;
            }
            set
            {
                _nTotalDN_Audio_A = value;
            }
        }

        public int nTotalUP_Audio_B
        {
            get
            {
                return _nTotalUP_Audio_B;
            }
            set
            {
                _nTotalUP_Audio_B = value;
            }
        }

        public int nTotalUP_Audio_A
        {
            get
            {
                return _nTotalUP_Audio_A;
            }
            set
            {
                _nTotalUP_Audio_A = value;
            }
        }

        public int nDSDelayA
        {
            get
            {
                return _nDSDelayA;
            }
            set
            {
                _nDSDelayA = value;
            }
        }

        public int nDSDelayB
        {
            get
            {
                return _nDSDelayB;
            }
            set
            {
                _nDSDelayB = value;
            }
        }

        public int nDSMarginA
        {
            get
            {
                return _nDSMarginA;
            }
            set
            {
                _nDSMarginA = value;
            }
        }

        public int nDSMarginB
        {
            get
            {
                return _nDSMarginB;
            }
            set
            {
                _nDSMarginB = value;
            }
        }

        public int nUSMarginA
        {
            get
            {
                return _nUSMarginA;
            }
            set
            {
                _nUSMarginA = value;
            }
        }

        public int nUSMarginB
        {
            get
            {
                return _nUSMarginB;
            }
            set
            {
                _nUSMarginB = value;
            }
        }

        public int nUSTDMIdleB
        {
            get
            {
                return _nUSTDMIdleB;
            }
            set
            {
                _nUSTDMIdleB = value;
            }
        }

        /// <summary>
        /// Sum of side A's downstream and upstream margins, recomputed on every read, so it
        /// reflects whatever was last set.
        /// </summary>
        public int nTotMarginA => nDSMarginA + nUSMarginA;

        /// <summary>
        /// Same sum for side B, used with side A's in the comparisons below.
        /// </summary>
        public int nTotMarginB => nDSMarginB + nUSMarginB;

        /// <summary>
        /// Returns one of two strings looked up in the resource table by numeric id. The first is
        /// returned when A's total margin is at least B's, the second otherwise. It uses the same
        /// comparison as MinMargin, so each string goes with the margin value MinMargin returns in
        /// that case.
        /// </summary>
        public string MinMarginPort
        {
            get
            {
                if (nTotMarginA >= nTotMarginB)
                {
                    return StringResources.Table.Get(34232);
                }
                return StringResources.Table.Get(34132);
            }
        }

        /// <summary>
        /// Returns the smaller total margin; on a tie, B's is returned. Example: A = 5 + 3 = 8 and
        /// B = 4 + 2 = 6 gives 6. With A = 6 and B = 6, the first branch is taken and B's 6 comes
        /// back.
        /// </summary>
        public int MinMargin
        {
            get
            {
                if (nTotMarginA >= nTotMarginB)
                {
                    return nTotMarginB;
                }
                return nTotMarginA;
            }
        }

        /// <summary>
        /// Leaves every field and property at its zero default.
        /// </summary>
        public NodeBwInfo()
        {
        }
    }
}
