/*
 * Holds the configuration model of one A2B node: the register images in oProperties, the stream
 * lists, the bandwidth, power and tunnel records, and the list of connected peripherals.
 * Part-number checks on Policy.ePartNum decide which register layout the slot, pin and interleave
 * helpers read, because the part families pack I2S pin counts differently. The mask, slot and TDM
 * helpers turn CTL, I2S and data-tunnel register fields into counts. SetRespOffset and the
 * bandwidth methods in RALDAREN_A2B_NODE_DISCOVERY.cs rely on those counts. Setters here write
 * oProperties fields directly, so the address-keyed register map only catches up with them when
 * a2b_LoadReg runs.
 */
using DortaTor.A2bSdk.A2bCrossbar;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using DortaTor.A2bSdk.Pwrcalc;


namespace DortaTor.A2bSdk.A2bNode
{
    public partial class ADI_A2B_NODE
    {
        /// <summary>
        /// Supplies ePartNum, which every family check, eGen and the pin and interleave decoding
        /// branch on. It also supplies NodeName for transaction metadata.
        /// </summary>
        public NodePolicy Policy;
        public List<RALDAREN_A2B_CONNECTED_DEVICE> nConnectedTo;
        public ADI_A2B_NODE_TYPE eType;
        /// <summary>
        /// Register images grouped by block. A field named nREG_&lt;name&gt; or
        /// nFLAT_REG_&lt;name&gt; is tied to the register map by name through reflection, so
        /// renaming such a field breaks that link.
        /// </summary>
        public ADI_A2B_NODE_PROPERTIES oProperties;
        public ushort nID;
        public ushort nNumSubNodesContdToMainNode;
        public A2B_SUBNODE_PROGRAMMABLE oSubNodePrgRegSettings;
        public ushort bActive;
        public ushort nA2BSrcNodeID;
        public bool bDisabled;
        public ushort RespCycsMulFactor;
        public ADI_A2B_PART_NUM_TYPE eCPPartNumePartNum;
        public RALDAREN_A2B_CP_PART_NUM_TYPE eCPPartNum;
        private NodeDiscoveryStatus m_Status;
        public bool CPEnabled;
        public List<ADI_A2B_STREAM> SinkStreamList;
        public List<ADI_A2B_STREAM> DwnSinkStreamList;
        public List<ADI_A2B_STREAM> UpSinkStreamList;
        public List<ADI_A2B_STREAM> SourceStreamList;
        public List<ADI_A2B_STREAM> DwnSourceStreamList;
        public List<ADI_A2B_STREAM> UpSourceStreamList;
        public List<ADI_A2B_STREAM> PassDNStreamList;
        public List<ADI_A2B_STREAM> PassUPStreamList;
        public ADI_A2B_NODELVL_TUNNEL_INFO TunnelInfo;
        /// <summary>
        /// Filled by CalcBandwidth and SetRespOffset; the A and B totals and byte figures are
        /// recomputed from the registers on each call.
        /// </summary>
        public NodeBwInfo BWInfo;
        public BwParams BwParamInfo;
        public PowerCalcParams PWRInfo;
        public Dictionary<string, int> DwnConsumeSlotIndexByName;
        public Dictionary<string, int> UpConsumeSlotIndexByName;
        public Dictionary<string, int> PassUpSlotIndexByName;
        public Dictionary<string, int> PassDwnSlotIndexByName;
        public Dictionary<string, int> UpContributeSlotIndexByName;
        public Dictionary<string, int> DwnContributeSlotIndexByName;
        public GPIOMuxInfo gpioMuxInfo;
        public bool bCommnSpreadSpectSettings;
        public string sProgrammingFile;
        public bool bProgDuringDiscovery;
        /// <summary>
        /// Maps a register address to its name, current value and reset value. a2b_setRegval writes
        /// both here and to the matching oProperties field, while direct oProperties edits reach
        /// this map only when a2b_LoadReg runs.
        /// </summary>
        public Dictionary<uint, A2BRegNameValMap> aA2BAddrRegValMap;
        public FuncAssignInfo oAssignInfo;
        public List<nodevalidationRes> validationRes;
        private A2bNodeExportPolicy ExportConfigPolicy;
        private A2bNodeImportPolicy ImportConfigPolicy;
        public float nAsideCableLen;
        public A2BCrossBar a2bCrossBar;

        /// <summary>
        /// The setter does not resize the list. It replaces nConnectedTo with a new empty list
        /// whose capacity is value, so reading the count right after setting it gives 0.
        /// </summary>
        public ushort nConnectedToCount
        {
            get { return (ushort)nConnectedTo.Count; }
            set { nConnectedTo = new List<RALDAREN_A2B_CONNECTED_DEVICE>(value); }
        }

        public NodeDiscoveryStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Derived from Policy.ePartNum on every read, so it follows any later part-number change.
        /// </summary>
        public ADI_A2B_PRODUCT_GEN eGen
        {
            get
            {
                return GraphUtility.GetGenFromPartNum(this.Policy.ePartNum);
            }
        }

        /// <summary>
        /// Builds a node with empty lists and default records. It then loads the register map from
        /// A2bSdkInfo.GetRegInfo and runs a2b_LoadReg, so each map entry's current value is taken
        /// from the matching default oProperties field.
        /// </summary>
        public ADI_A2B_NODE()
        {
            aA2BAddrRegValMap = new Dictionary<uint, A2BRegNameValMap>();
            a2bCrossBar = new A2BCrossBar();
            // nID and nA2BSrcNodeID start at ushort.MaxValue and eType at ADI_A2B_INVALID until
            // the caller assigns them.
            nID = ushort.MaxValue;
            nNumSubNodesContdToMainNode = 0;
            nAsideCableLen = (float)4.0;

            eType = ADI_A2B_NODE_TYPE.ADI_A2B_INVALID;

            oProperties = new ADI_A2B_NODE_PROPERTIES();
            Policy = new NodePolicy();
            bActive = 0; CPEnabled = false;

            nA2BSrcNodeID = ushort.MaxValue;

            /*Node Connected To*/
            nConnectedTo = new List<RALDAREN_A2B_CONNECTED_DEVICE>();

            bDisabled = false;

            RespCycsMulFactor = 4;

            SinkStreamList = new List<ADI_A2B_STREAM>();

            SourceStreamList = new List<ADI_A2B_STREAM>();

            DwnSourceStreamList = new List<ADI_A2B_STREAM>();
            UpSourceStreamList = new List<ADI_A2B_STREAM>();

            DwnSinkStreamList = new List<ADI_A2B_STREAM>();
            UpSinkStreamList = new List<ADI_A2B_STREAM>();

            PassDNStreamList = new List<ADI_A2B_STREAM>();
            PassUPStreamList = new List<ADI_A2B_STREAM>();

            DwnConsumeSlotIndexByName = new Dictionary<string, int>();
            UpConsumeSlotIndexByName = new Dictionary<string, int>();
            PassUpSlotIndexByName = new Dictionary<string, int>();
            PassDwnSlotIndexByName = new Dictionary<string, int>();
            UpContributeSlotIndexByName = new Dictionary<string, int>();
            DwnContributeSlotIndexByName = new Dictionary<string, int>();

            BWInfo = new NodeBwInfo();

            PWRInfo = new PowerCalcParams();

            oAssignInfo = new FuncAssignInfo();

            TunnelInfo = new ADI_A2B_NODELVL_TUNNEL_INFO();

            gpioMuxInfo = new GPIOMuxInfo();

            bCommnSpreadSpectSettings = false;

            sProgrammingFile = "";

            bProgDuringDiscovery = false;

            validationRes = new List<nodevalidationRes>();
            this.m_Status = new NodeDiscoveryStatus();

            ExportConfigPolicy = new A2bNodeExportPolicy();
            ImportConfigPolicy = new A2bNodeImportPolicy();

            // Replaces the empty dictionary made at the start of the constructor. This must come
            // before a2b_LoadReg, which looks up register names in this map.
            this.aA2BAddrRegValMap = A2bSdkInfo.GetRegInfo();

            a2b_LoadReg();

            a2bCrossBar = new A2BCrossBar();
        }

        /// <summary>
        /// Runs the default constructor first, then sets only eType.
        /// </summary>
        public ADI_A2B_NODE(uint id, ADI_A2B_NODE_TYPE type) : this()
        {
            this.eType = type;
        }

        #region GROUP1: Helper Function

        /// <summary>
        /// Each family check compares Policy.ePartNum with a fixed part list. The lists overlap:
        /// AD2425 is both Balius and Plutus, AD2427 is both Chiron and Plutus, and AD2437 is both
        /// Demeter and Ceres. Callers that test Demeter or Plutus first therefore send those parts
        /// down that branch.
        /// </summary>
        public bool IsBalius()
        {
            if (this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2423 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425)
            {
                return true;
            }
            return false;
        }

        public bool IsChiron()
        {
            if (this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426 ||
                this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427)
            {
                return true;
            }
            return false;
        }

        public bool IsIris()
        {
            if (this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
            {
                return true;
            }
            return false;
        }

        public bool IsDemeter()
        {
            if (this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437 ||
                this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 || this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432)
            {
                return true;
            }
            return false;
        }

        public bool IsCeres()
        {
            if (this.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches by substring of the enum name, so any part whose name contains AD2425 or AD2427
        /// counts.
        /// </summary>
        public bool IsPlutus()
        {
            if (this.Policy.ePartNum.ToString().Contains("AD2425") || this.Policy.ePartNum.ToString().Contains("AD2427"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Covers Demeter, Chiron, Plutus and Iris parts. Of the Balius parts, only AD2425
        /// qualifies, through Plutus.
        /// </summary>
        public bool IsChironOnwards()
        {
            return this.IsDemeter() || this.IsChiron() || this.IsPlutus() || this.IsIris();
        }

        #endregion

        #region GROUP2: Properties Frame

        /// <summary>
        /// Packs DNMASK0..3 into one 32-bit word with DNMASK0 as the lowest byte. For example,
        /// DNMASK0 = 0x0F and DNMASK1 = 0x01 give 0x0000010F. SetDNMask is the inverse.
        /// </summary>
        public uint GetDNMask()
        {
            uint data = ((this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0) |
                   ((uint)(this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1) << 8) |
                   ((uint)(this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2) << 16) |
                   ((uint)(this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3) << 24));
            return data;
        }

        /// <summary>
        /// Scans the low 8 bits of each of DNMASK0..3 and returns one past the highest set bit
        /// position, which is the span of the mask; nDwnCount receives the number of set bits.
        /// Example: DNMASK0 = 0x05 and DNMASK1 = 0x01 set bits 0, 2 and 8, so it returns 9 with
        /// nDwnCount = 3. An all-zero mask returns 0 with count 0.
        /// </summary>
        public int GetMaxDwnSlotsFromMask(ref int nDwnCount)
        {
            int nval = 0;

            int[] nmask = new int[4];

            bool isfound = false;

            nmask[0] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0;
            nmask[1] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1;
            nmask[2] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2;
            nmask[3] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3;

            nDwnCount = 0;

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if ((nmask[i] & (1 << j)) != 0)
                    {
                        nval = (i * 8) + j;
                        isfound = true;
                        nDwnCount += 1;
                    }
                }
            }

            // Turns the highest zero-based bit position into a span. The step is skipped when no
            // bit is set, so an empty mask stays 0 rather than 1.
            if (isfound)
            {
                nval++;
            }

            return nval;
        }

        /// <summary>
        /// Bit 7 of LDNSLOTS switches downstream slot selection to the DNMASK registers. Its low 7
        /// bits hold the local slot count, which is why other methods mask LDNSLOTS with 0x7F.
        /// </summary>
        public bool IsDwnMaskUsed()
        {
            return (this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) != 0 ? true : false;
        }

        /// <summary>
        /// Same scan as GetMaxDwnSlotsFromMask, run over UPMASK0..3.
        /// </summary>
        public int GetMaxUpSlotsFromMask(ref int nUpCount)
        {
            int nval = 0;

            int[] nmask = new int[4];

            bool isfound = false;

            nmask[0] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0;
            nmask[1] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1;
            nmask[2] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2;
            nmask[3] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3;

            nUpCount = 0;

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    if ((nmask[i] & (1 << j)) != 0)
                    {
                        nval = (i * 8) + j;
                        isfound = true;
                        nUpCount += 1;
                    }
                }
            }

            if (isfound)
            {
                nval++;
            }

            return nval;
        }

        /// <summary>
        /// Splits MaskDN into four bytes, lowest byte to DNMASK0. Only the oProperties fields
        /// change, not aA2BAddrRegValMap.
        /// </summary>
        public void SetDNMask(uint MaskDN)
        {
            this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0 = (ushort)(MaskDN & 0xFF);
            this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1 = (ushort)((MaskDN & 0xFF00) >> 8);
            this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2 = (ushort)((MaskDN & 0xFF0000) >> 16);
            this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3 = (ushort)((MaskDN & 0xFF000000) >> 24);
        }

        /// <summary>
        /// Upstream counterpart of GetDNMask. SetUPMask below splits the word back in the same byte
        /// order and, like SetDNMask, touches only oProperties.
        /// </summary>
        public uint GetUPMask()
        {
            uint data = ((this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0) |
                    ((uint)(this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1) << 8) |
                    ((uint)(this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2) << 16) |
                    ((uint)(this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3) << 24));
            return data;
        }

        public void SetUPMask(uint MaskUP)
        {
            this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0 = (ushort)(MaskUP & 0xFF);
            this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1 = (ushort)((MaskUP & 0xFF00) >> 8);
            this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2 = (ushort)((MaskUP & 0xFF0000) >> 16);
            this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3 = (ushort)((MaskUP & 0xFF000000) >> 24);
        }

        /// <summary>
        /// True when the downstream mask span reaches past the end of the tunnel slots, that is,
        /// span &gt; DTDNOFFS + the low nibble of DTSLOTS. Example: span 9, DTDNOFFS 4 and 3 tunnel
        /// slots give 9 &gt; 7, so true. With no mask bits set the span is 0, so the result is
        /// false for any non-negative offsets.
        /// </summary>
        public bool IsDtDnOffsetPartOfMask()
        {
            int nDwnCnt = 0;
            int a2bDTDnOffs = this.oProperties.nDataTunlRegister.nREG_A2B_DTDNOFFS;
            int a2bDTSlot = this.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF;
            int mask = this.GetMaxDwnSlotsFromMask(ref nDwnCnt);
            if (mask > (a2bDTDnOffs + a2bDTSlot))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Upstream version, using DTUPOFFS and the high nibble of DTSLOTS as the tunnel slot
        /// count; DTSLOTS 0x21 gives 2 upstream tunnel slots.
        /// </summary>
        public bool IsDtUpOffsetPartOfMask()
        {
            int nUpCnt = 0;
            int a2bDTUpOffs = this.oProperties.nDataTunlRegister.nREG_A2B_DTUPOFFS;
            int a2bUpDTPRS = (this.oProperties.nDataTunlRegister.nREG_A2B_DTSLOTS & 0xF0) >> 4;
            int mask = this.GetMaxUpSlotsFromMask(ref nUpCnt);
            if (mask > (a2bDTUpOffs + a2bUpDTPRS))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bit 1 of DTCFG selects "C" and wins over bit 2, which selects "B". With neither bit set,
        /// or if reading the registers throws, the result is "A". The bandwidth code compares
        /// against these exact strings.
        /// </summary>
        public string GetTunnelPosition()
        {
            try
            {
                if ((this.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x02) != 0)
                    return "C";
                else if ((this.oProperties.nDataTunlRegister.nREG_A2B_DTCFG & 0x04) != 0)
                    return "B";
                else
                    return "A";
            }
            catch
            {
                return "A";
            }

        }

        /// <summary>
        /// For a subnode, both counts are the number of set bits in the low 8 bits of the four DN
        /// and UP mask registers; each inner pass shifts once, so eight passes cover a byte.
        /// Example: DNMASK0 = 0x0B with the others 0 gives DNCount = 3. Any other node type reports
        /// DNCount 0 and takes UPCount straight from UPSLOTS.
        /// </summary>
        public void GetTxSlotCount(out int DNCount, out int UPCount)
        {
            if (this.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                DNCount = 0;
                UPCount = 0;

                int[] nDnMask = new int[4];
                int[] nUpMask = new int[4];

                nDnMask[0] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK0;
                nDnMask[1] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK1;
                nDnMask[2] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK2;
                nDnMask[3] = this.oProperties.nCTLRegister.nREG_AD242X0_DNMASK3;

                nUpMask[0] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK0;
                nUpMask[1] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK1;
                nUpMask[2] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK2;
                nUpMask[3] = this.oProperties.nCTLRegister.nREG_AD242X0_UPMASK3;

                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (nDnMask[i] > 0)
                        {
                            DNCount += (nDnMask[i] & 0x1);
                        }
                        nDnMask[i] = nDnMask[i] >> 1;
                        if (nUpMask[i] > 0)
                        {
                            UPCount += (nUpMask[i] & 0x1);
                        }
                        nUpMask[i] = nUpMask[i] >> 1;
                    }
                }
            }
            else
            {
                DNCount = 0;
                UPCount = this.oProperties.nCTLRegister.nREG_A2B_UPSLOTS;
            }
        }

        /// <summary>
        /// A non-subnode returns DNSLOTS. A subnode returns local upstream plus local downstream
        /// slots, with bit 7 of LDNSLOTS (the mask flag) stripped; LUPSLOTS 2 and LDNSLOTS 0x83
        /// give 5.
        /// </summary>
        public int GetRxSlotTotalCount()
        {
            if (this.eType != ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                return this.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            }
            else
            {
                return (this.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS + (this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F));
            }
        }

        /// <summary>
        /// For a subnode, each direction reaches up to its count plus its offset, and the larger
        /// side wins. Example: LUPSLOTS 2 with UPOFFSET 3 gives 5, and LDNSLOTS 0x84 with DNOFFSET
        /// 0 gives 4, so the result is 5.
        /// </summary>
        public int GetRxSlotCountFromFrameBuffer()
        {
            if (this.eType != ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                return this.oProperties.nCTLRegister.nREG_A2B_DNSLOTS;
            }
            else
            {
                int nupCount = (this.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS + this.oProperties.nCTLRegister.nREG_AD242X0_UPOFFSET);
                int ndnCount = ((this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x7F) + this.oProperties.nCTLRegister.nREG_AD242X0_DNOFFSET);
                return System.Math.Max(nupCount, ndnCount);
            }
        }

        /// <summary>
        /// Receive slots are TDM channels times receive pins, plus extra PDM slots from PDMCTL.
        /// nDecim adds the bit-1 field plus one when the bit-0 field is set, and the bit-3 field
        /// plus one when the bit-2 field is set. Example: TDM8 with one receive pin, the bit-0
        /// field 1 and the other fields 0 gives 8 + 1 = 9.
        /// </summary>
        public int GetRxMaxSlotsToFrameBuffer()
        {
            int ncnt = NumRxPins();
            int nMultPF = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 0x1, 0);
            int nDecim;
            int nNPdmPins = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 0x4, 2);
            int nNPf = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 0x2, 1) + 1;
            int nNPdm = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL, 0x8, 3) + 1;
            nDecim = (nMultPF * nNPf) + (nNPdmPins * nNPdm);
            int extraslots = GetTDMCh() * ncnt + nDecim;

            return extraslots;

        }

        /// <summary>
        /// The transmit side has no PDM term: TDM channels times transmit pins, so TDM16 with two
        /// pins gives 32.
        /// </summary>
        public int GetTxMaxSlotsFromFrameBuffer()
        {
            int ncnt = NumTxPins();
            return (GetTDMCh() * ncnt);
        }

        /// <summary>
        /// The low 3 bits of I2SGCFG index the channel table, so the index is always 0..7 and in
        /// range; a value of 3 gives 12 channels.
        /// </summary>
        public int GetTDMCh()
        {
            int nTdmValue = this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x07;
            byte[] nTDM = { 2, 4, 8, 12, 16, 20, 24, 32 };
            return nTDM[nTdmValue];
        }

        /// <summary>
        /// Bit 4 of I2SGCFG clear means 32-bit slots; set means 16-bit slots.
        /// </summary>
        public int GetTDMWidth()
        {
            int nWidth = 32;
            if ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10) == 0)
            {
                //32 bit mode
                nWidth = 32;
            }
            else
            {
                // 16 bit mode
                nWidth = 16;
            }
            return nWidth;
        }

        /// <summary>
        /// First sets BWInfo.AccurateRespOffset to a base value: 0xFE for formula B, else 0xF8 when
        /// conservative, else 0xFC. Next it sets BWInfo.ConservRespOffset from the TDM size and
        /// width. For some transmit layouts it then replaces the accurate value with the
        /// conservative one. ConservRespOffset is written before every early return, so it is
        /// always refreshed.
        /// </summary>
        public void SetRespOffset(bool bRespCycFormulaB, bool bConservative = false)
        {
            int respConservative = 0xEE;

            /* Check the parameters */
            if (bRespCycFormulaB)
            {
                BWInfo.AccurateRespOffset = 0xFE;
            }
            else
            {
                if (bConservative)
                {
                    BWInfo.AccurateRespOffset = 0XF8;
                }
                else
                {
                    BWInfo.AccurateRespOffset = 0XFC;
                }
            }
            int nTDMCh = 2;

            // The cases repeat GetTDMCh's channel table. For 20, 24 and 32 channels the width bit
            // is not read and 0xF8 is used.
            switch ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x07))
            {
                case 0:
                    nTDMCh = 2;
                    if ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10) == 0)
                    {
                        respConservative = 0xF5;//32 bit mode

                    }
                    else
                    {
                        respConservative = 0xee;// 16 bit mode
                    }
                    break;
                case 1:
                    nTDMCh = 4;
                    if ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10) == 0)
                    {
                        respConservative = 0xF8;//32 bit mode
                    }
                    else
                    {
                        respConservative = 0xf5;// 16 bit mode
                    }
                    break;
                case 2:
                    nTDMCh = 8;
                    if ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10) == 0)
                    {
                        respConservative = 0xF8;//32 bit mode
                    }
                    else
                    {
                        respConservative = 0xf8;// 16 bit mode
                    }
                    break;
                case 3:
                    nTDMCh = 12;
                    if ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10) == 0)
                    {
                        respConservative = 0xF8;//32 bit mode
                    }
                    else
                    {
                        respConservative = 0xf8;// 16 bit mode
                    }
                    break;
                case 4:
                    nTDMCh = 16;
                    if ((this.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG & 0x10) == 0)
                    {
                        respConservative = 0xF8;//32 bit mode
                    }
                    else
                    {
                        respConservative = 0xf8;// 16 bit mode
                    }
                    break;
                case 5:
                    nTDMCh = 20;
                    respConservative = 0xF8;
                    break;
                case 6:
                    nTDMCh = 24;
                    respConservative = 0xF8;
                    break;
                case 7:
                    nTDMCh = 32;
                    respConservative = 0xF8;
                    break;
            }
            BWInfo.ConservRespOffset = respConservative;
            int nTxDnSlotCount, nupTxSlotCount;
            GetTxSlotCount(out nTxDnSlotCount, out nupTxSlotCount);
            // Without the mask flag, the downstream count is local DN slots plus broadcast DN
            // slots plus upstream transmit slots; LDNSLOTS can be used unmasked there because bit
            // 7 is clear. With the flag, the count is the mask bit count plus upstream transmit
            // slots.
            int nDwnSlot;
            if ((this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS & 0x80) == 0)
            {
                nDwnSlot = this.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS;
                nDwnSlot += this.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS;
                nDwnSlot += nupTxSlotCount;
            }
            else
            {
                nDwnSlot = nTxDnSlotCount + nupTxSlotCount;
            }
            // The base value is kept when there are no upstream transmit slots or no transmit
            // pins, or when one pin carries more than one downstream slot. Two-pin example: TDM8,
            // not interleaved, nDwnSlot 9 gives 9 % 8 = 1, so AccurateRespOffset becomes the
            // conservative 0xF8.
            if (nupTxSlotCount == 0 || NumTxPins() == 0)
            {
                return;
            }
            else if (NumTxPins() == 1 && nDwnSlot > 1)
            {
                return;
            }
            else if (NumTxPins() == 2)
            {
                if (!TxInterleave)
                {
                    if (((nDwnSlot) % nTDMCh) == 1)
                    {
                        BWInfo.AccurateRespOffset = respConservative;
                        return;
                    }
                }
                else
                {
                    if ((nTxDnSlotCount == 1) && (nupTxSlotCount == 1))
                    {
                        BWInfo.AccurateRespOffset = respConservative;
                        return;
                    }
                }
            }
            else if (NumTxPins() == 1)
            {
                // Reached only when nDwnSlot is 0 or 1, because one pin with more slots returned
                // above.
                if ((nupTxSlotCount == 1))
                {
                    BWInfo.AccurateRespOffset = respConservative;
                }
            }
        }

        /// <summary>
        /// Demeter and Plutus parts keep a 3-bit receive pin field at bits 4..6, where 7 (the value
        /// RxInterleave treats as interleaved) counts as 2 pins. Other parts add the single-bit
        /// enables at bits 4 and 5, giving 0 to 2.
        /// </summary>
        public int NumRxPins()
        {
            int nNum;
            if (IsDemeter() || IsPlutus())
            {
                nNum = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x70, 4);
                if (nNum == 7)
                {
                    nNum = 2;
                }
            }
            else
            {
                nNum = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x10, 4)
                        + ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x20, 5);
                if (IsChiron() || IsIris())
                {
                    int nInterleave = (ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x08, 3));
                }
            }
            return nNum;
        }

        /// <summary>
        /// Transmit counterpart of NumRxPins. It uses bits 0..2 on Demeter and Plutus parts and
        /// bits 0 and 1 otherwise; the value 7 again maps to 2 pins.
        /// </summary>
        public int NumTxPins()
        {
            int nNum;
            if (IsDemeter() || IsPlutus())
            {
                nNum = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x7, 0);
                if (nNum == 7)
                {
                    nNum = 2;
                }
            }
            else
            {
                nNum = ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x1, 0)
                        + ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x2, 1);
            }
            return nNum;
        }

        /// <summary>
        /// Demeter and Plutus parts: true when the transmit pin field equals 7. Chiron and Iris
        /// parts: bit 2 of I2SCFG. Any other part: false. Because AD2427 is both Chiron and Plutus,
        /// it follows the field-equals-7 rule.
        /// </summary>
        public bool TxInterleave
        {
            get
            {
                var bInterLv = false;
                if (IsDemeter() || IsPlutus())
                {
                    if (ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x7, 0) == 7)
                    {
                        bInterLv = true;
                    }
                }
                else if (IsChiron() || IsIris())
                {
                    bInterLv = (this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x04) != 0 ? true : false;
                }
                return bInterLv;
            }
        }

        /// <summary>
        /// Receive counterpart: the field at bits 4..6 equals 7, or bit 6 is set on Chiron and Iris
        /// parts.
        /// </summary>
        public bool RxInterleave
        {
            get
            {
                var bInterLv = false;
                if (IsDemeter() || IsPlutus())
                {
                    if (ADI_A2B_REG_UTILITY.GetRegfield(this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, 0x70, 4) == 7)
                    {
                        bInterLv = true;
                    }
                }
                else if (IsChiron() || IsIris())
                {
                    bInterLv = (this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG & 0x40) != 0 ? true : false;
                }
                return bInterLv;
            }
        }

        /// <summary>
        /// Writes only oProperties.nI2CI2SRegister. The address-keyed map picks up the change at
        /// the next a2b_LoadReg, such as the one GetAllRegisters runs.
        /// </summary>
        public bool SetInterleaveVal(string pin, int value)
        {
            bool bRes = false;

            if (this.IsDemeter() || this.IsPlutus())
            {
                /* nothing to do here - not a valid register bit */
            }
            else if (this.IsChiron() || this.IsIris())
            {
                var addr = ADI_A2B_REG_NAME_ADDRESS.a2b_getRegAddr("A2B_I2SCFG");
                // TXPIN writes bit 2 and RXPIN writes bit 6, the bits the TxInterleave and
                // RxInterleave getters read. Returns false on Demeter or Plutus, or when pin
                // matches neither name.
                if (pin == A2BRegConsts.REG_FLAT_A2B_I2SCFG_TXPIN)
                {
                    ADI_A2B_REG_UTILITY.SetRegField(ref this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, (ushort)value, 0x04, 2);
                    bRes = true;
                }
                else if (pin == A2BRegConsts.REG_FLAT_A2B_I2SCFG_RXPIN)
                {
                    ADI_A2B_REG_UTILITY.SetRegField(ref this.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG, (ushort)value, 0x40, 6);
                    bRes = true;
                }
            }
            return bRes;
        }

        #endregion

        #region GROUP3: Register Conversion functions

        /// <summary>
        /// Reads from aA2BAddrRegValMap, not oProperties, so a field changed directly in
        /// oProperties shows here only after a2b_LoadReg. It masks before shifting: value 0x34 with
        /// mask 0x30 and position 4 gives 3. An address missing from the map throws
        /// KeyNotFoundException.
        /// </summary>
        public int a2b_getRegfield(uint RegAddr, int mask, int position)
        {
            int temp = (int)aA2BAddrRegValMap[RegAddr].nCurrRegVal;

            temp &= mask;
            temp >>= position;
            return temp;
        }

        #endregion

        #region GROUP4: Setter For Extended Class
        #region Method using Properties feilds.
        /// <summary>
        /// Applies the pairs in order through a2b_setRegval, so each write reaches both the map and
        /// the matching oProperties field. A later pair for the same address wins.
        /// </summary>
        internal void SetAllRegisters(List<RegAddrValPair> nList)
        {
            foreach (var item in nList)
            {
                this.a2b_setRegval((uint)item.RegAddr, (uint)item.RegVal);
            }
        }

        /// <summary>
        /// Replaces the stored policy and always returns true. ExportNodeConfigFile refuses only
        /// when the stored policy is null.
        /// </summary>
        internal bool UpdateExportPolicy(A2bNodeExportPolicy nPolicy)
        {
            this.ExportConfigPolicy = nPolicy;
            return true;
        }

        internal bool UpdateImportPolicy(A2bNodeImportPolicy nPolicy)
        {
            this.ImportConfigPolicy = nPolicy;
            return true;
        }
        #endregion
        #region Method using Api ADI_A2B_NODE Element
        /// <summary>
        /// Stores the result of DeepCopier.Duplicate, not nPeripheral itself, at an existing index.
        /// An index outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        internal bool SetPeriConfig(int nIndex, PeriProp nPeripheral)
        {
            this.nConnectedTo[nIndex].Prop = DeepCopier.Duplicate(nPeripheral);
            return true;
        }

        /// <summary>
        /// Discards the current list and builds one connected-device entry per PeriProp, keeping
        /// their order.
        /// </summary>
        internal bool SetPeriConfig(List<PeriProp> nConnectedVector)
        {
            this.nConnectedTo = new List<RALDAREN_A2B_CONNECTED_DEVICE>();
            foreach (var item in nConnectedVector)
            {
                this.nConnectedTo.Add(new RALDAREN_A2B_CONNECTED_DEVICE(item));
            }
            return true;
        }

        internal bool AddPeriConfig(PeriProp nPeripheral)
        {
            this.nConnectedTo.Add(new RALDAREN_A2B_CONNECTED_DEVICE(nPeripheral));
            return true;
        }

        /// <summary>
        /// Despite the name, this replaces the list with nValue default entries; a count of zero or
        /// less leaves it empty.
        /// </summary>
        internal bool AddPeriConfig(int nValue)
        {
            this.nConnectedTo = new List<RALDAREN_A2B_CONNECTED_DEVICE>();
            for (int i = 0; i < nValue; i++)
            {
                this.nConnectedTo.Add(new RALDAREN_A2B_CONNECTED_DEVICE());
            }
            return true;
        }

        /// <summary>
        /// RemoveAt shifts later entries down by one, so any index a caller holds for a later entry
        /// changes.
        /// </summary>
        internal bool RemovePeriConfig(int nIndex)
        {
            this.nConnectedTo.RemoveAt(nIndex);
            return true;
        }

        internal bool RemovePeriAll()
        {
            this.nConnectedTo.Clear();
            return true;
        }

        #endregion
        #endregion

        #region GROUP5: Getter for Extended Class
        #region Method using Properties feilds.
        internal bool _getPeripheralProp()
        {
            return true;
        }

        /// <summary>
        /// NodeId is -1 for the main node and nID for any other type. ParamName is the register
        /// name looked up by address, which throws KeyNotFoundException for an unknown address. The
        /// string overload below fills the same fields but takes the name as given.
        /// </summary>
        internal A2bTransactMetaInfo Get_a2b_API_Parameter_Info(int nAddr)
        {
            var _metaInfo = new A2bTransactMetaInfo();
            _metaInfo.NodeId = (this.eType != ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE) ? this.nID : -1;
            _metaInfo.NodeName = this.Policy.NodeName;

            _metaInfo.TransactType = A2bTransactionType.A2bTrx;
            _metaInfo.Notes = "";
            _metaInfo.ParamName = this.aA2BAddrRegValMap[(uint)nAddr].sRegName;
            return _metaInfo;
        }

        internal A2bTransactMetaInfo Get_a2b_API_Parameter_Info(string nParamName)
        {
            var _metaInfo = new A2bTransactMetaInfo();
            _metaInfo.NodeId = (this.eType != ADI_A2B_NODE_TYPE.ADI_A2B_MAINNODE) ? this.nID : -1;
            _metaInfo.NodeName = this.Policy.NodeName;

            _metaInfo.TransactType = A2bTransactionType.A2bTrx;
            _metaInfo.Notes = "";
            _metaInfo.ParamName = nParamName;
            return _metaInfo;
        }

        #endregion
        #region Method using Api ADI_A2B_NODE Element
        internal bool GetPeriConfig(int nIndex, out PeriProp nPeripheral)
        {
            nPeripheral = this.nConnectedTo[nIndex].Prop;
            return true;
        }

        /// <summary>
        /// Collects the Prop of every entry in nConnectedTo, in list order.
        /// </summary>
        internal bool GetPeriConfig(int nIndex, out List<PeriProp> nPeripheral)
        {
            nPeripheral = (from item in this.nConnectedTo
                           select item.Prop).ToList();
            return true;
        }
        #endregion
        #endregion
    }
}
