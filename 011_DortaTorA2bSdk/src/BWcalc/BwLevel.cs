/*
 * Holds a node's four per-port bandwidth shares as fractions, made by dividing the raw NodeBwInfo
 * counts by 1024. Each port's idle share is one minus its up and down shares. In standby, the
 * upstream shares are zero and the downstream counts are capped at 19 before division; for
 * example, a count of 40 becomes 19/1024, about 0.0186.
 */
using DortaTor.A2bSdk.Api;
using System;

namespace DortaTor.A2bSdk.BWcalc
{
    public class BwLevel
    {
        private float _bwUpA;
        public float UpBWA
        {
            get { return _bwUpA; }
            set { _bwUpA = value; }
        }

        private float _bwDwnB;
        public float DwnBWB
        {
            get { return _bwDwnB; }
            set { _bwDwnB = value; }
        }

        private float _bwUpB;
        public float UpBWB
        {
            get { return _bwUpB; }
            set { _bwUpB = value; }
        }

        private float _bwDwnA;
        public float DwnBWA
        {
            get { return _bwDwnA; }
            set { _bwDwnA = value; }
        }

        /// <summary>
        /// Goes negative when the up and down shares together exceed 1.0.
        /// </summary>
        public float IdleA
        {
            get { return (1.0f - (this.UpBWA + this.DwnBWA)); }
        }

        public float IdleB
        {
            get { return (1.0f - (this.UpBWB + this.DwnBWB)); }
        }

        public BwLevel(NodeBwInfo bwInfo, bool StandBy)
        {
            if (!StandBy)
            {
                UpBWA = (float)(bwInfo.nUpBWA / 1024.0f);
                DwnBWB = (float)(bwInfo.nDwnBWB / 1024.0f);
                UpBWB = (float)(bwInfo.nUpBWB / 1024.0f);
                DwnBWA = (float)(bwInfo.nDwnBWA / 1024.0f);
            }
            else
            {
                UpBWA = (float)0.0f;
                DwnBWB = (float)(Math.Min(bwInfo.nDwnBWB, 19) / 1024.0f);
                UpBWB = (float)0.0f;
                DwnBWA = (float)(Math.Min(bwInfo.nDwnBWA, 19) / 1024.0f);
            }
        }
    }
}
