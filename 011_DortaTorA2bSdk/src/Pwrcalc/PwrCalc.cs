/*
 * Estimates power for a chain made of a main node and its subnodes, then checks the result against
 * supply and thermal limits. ComputeNwPwr builds one PowerCalcOutPuts per node from a
 * PowerCalcParams entry and the node's bandwidth level. It then links neighbours: upstream
 * self-power and node voltage pass down the chain, while downstream current, self-power and
 * resistance pass back toward the main node. PwrAnalysisSummary reads that list, so it must run
 * after ComputeNwPwr. It fills the summary, sets ThetaJA from the hottest node's part number and
 * derives the thermal margin. PowerCalcParams holds each node's resistances, currents and
 * voltages, with constructor defaults and part-specific current tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2BChain;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.BWcalc;

namespace DortaTor.A2bSdk.Pwrcalc
{
    public class PwrCalc
    {
        /// <summary>
        /// Rebuilt on each ComputeNwPwr call. Index 0 is the main node and index k is the k-th
        /// subnode downstream, so the list holds one more entry than there are subnodes.
        /// </summary>
        public List<PowerCalcOutPuts> pwrOut;
        public PowerCalcSummary pwrSummary;
        /// <summary>
        /// Ta and Tj are fixed here, and their difference sets the thermal budget used by
        /// MaxThermalPwr.
        /// </summary>
        private float Ta = 105;
        private float Tj = 125;

        /// <summary>
        /// Computed once in the constructor as 125 - 105 = 20; nothing shown changes Ta or Tj
        /// afterwards.
        /// </summary>
        private float delT;
        /// <summary>
        /// Starts at 31.6 and is overwritten by SetThetaJAForLPSNode, so its value carries over
        /// from one summary call to the next.
        /// </summary>
        private float ThetaJA;
        public PwrCalc()
        {
            pwrSummary = new PowerCalcSummary();
            delT = Tj - Ta;
            ThetaJA = 31.6f;
        }

        /// <summary>
        /// delT / ThetaJA scaled by 1000. With the default 31.6 this is 20 / 31.6 * 1000 ≈ 632.9;
        /// with 23.256 it is about 860.0; with 28.67 it is about 697.6.
        /// </summary>
        public float MaxThermalPwr
        {
            get { return 1000 * (delT / ThetaJA); }
        }

        /// <summary>
        /// PowerCalcSettings must hold at least nNumSubNodesContdToMainNode + 1 entries, ordered
        /// main first and then subnodes. A shorter list throws an index error.
        /// </summary>
        public void ComputeNwPwr(ArrayList A2BGraph, ADI_A2B_NODE lclNode,
                    List<PowerCalcParams> PowerCalcSettings, bool bStandby)
        {
            int dwnStrmNodes = lclNode.nNumSubNodesContdToMainNode;
            this.pwrOut = new List<PowerCalcOutPuts>();

            // The main node has no UpNodePowerCalcOutput; only subnodes get that link below.
            PowerCalcOutPuts pwrOutput = new PowerCalcOutPuts(PowerCalcSettings[0], new BwLevel(lclNode.BWInfo, bStandby), A2bChain.A2BNodePos.MainNode, lclNode.eGen, lclNode.Policy.ePartNum);
            pwrOutput.MainNodeInParams = PowerCalcSettings[0];
            pwrOut.Add(pwrOutput);//main 
            //Subnodes
            for (byte dwnStrm = 1; dwnStrm < dwnStrmNodes + 1; dwnStrm++)
            {
                // Subnode IDs are taken as consecutive starting at the main node's nID, so the
                // first subnode is looked up with nID + 0.
                ADI_A2B_NODE tempnode = GraphUtility.adi_a2bGetNode(A2BGraph, ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE,
                    (ushort)(lclNode.nID + dwnStrm - 1));
                // Only the final subnode is tagged LastNode. With zero subnodes this loop does not
                // run and the main node stays the only and final entry.
                A2bChain.A2BNodePos pos = dwnStrm == dwnStrmNodes ? A2bChain.A2BNodePos.LastNode : A2bChain.A2BNodePos.InterNode;
                pwrOutput = new PowerCalcOutPuts(PowerCalcSettings[dwnStrm],
                    new BwLevel(tempnode.BWInfo, bStandby), pos, tempnode.eGen, tempnode.Policy.ePartNum);
                // Each subnode points at the entry just before it, which is always already in the
                // list because entries are added in chain order.
                pwrOutput.UpNodePowerCalcOutput = this.pwrOut[dwnStrm - 1];
                pwrOutput.MainNodeInParams = PowerCalcSettings[0];
                pwrOut.Add(pwrOutput);
            }
            for (int dwnStrm = 1; dwnStrm <= dwnStrmNodes; dwnStrm++)
            {
                // Each subnode learns whether its upstream neighbour is self-powered; the main
                // node at index 0 is skipped.
                this.pwrOut[dwnStrm].upstremSelfPwr = this.pwrOut[dwnStrm - 1].InParams.Selfpwr;
            }
            //StartPower Rippling from last node to main node
            this.pwrOut[dwnStrmNodes].Ib = 0;
            // The far end draws no downstream current and has no downstream self-powered node;
            // with zero subnodes this applies to the main node itself.
            this.pwrOut[dwnStrmNodes].dwnstreamSelfPwr = false;
            // Walks from the end toward the main node, so each node's Ib is assigned before the
            // node upstream of it reads its Ia. For example, with two subnodes, pwrOut[1].Ib takes
            // pwrOut[2].Ia, then pwrOut[0].Ib takes pwrOut[1].Ia.
            for (int dwnstrm = dwnStrmNodes - 1; dwnstrm >= 0; dwnstrm--)
            {
                this.pwrOut[dwnstrm].Ib = this.pwrOut[dwnstrm + 1].Ia;

                this.pwrOut[dwnstrm].dwnstreamSelfPwr = this.pwrOut[dwnstrm + 1].InParams.Selfpwr;
                this.pwrOut[dwnstrm].dwnstreamRBetween = this.pwrOut[dwnstrm + 1].Rbetween;
            }

            for (int dwnStrm = 1; dwnStrm <= dwnStrmNodes; dwnStrm++)
            {
                // Runs after the current pass, so each subnode reads its upstream neighbour's
                // Vnode only once all Ib values are set.
                this.pwrOut[dwnStrm].VnodeUp = this.pwrOut[dwnStrm - 1].Vnode;
            }
        }

        /// <summary>
        /// Requires ComputeNwPwr to have filled pwrOut first. Since that list always has at least
        /// the main node, Min and Max have data to work on.
        /// </summary>
        public void PwrAnalysisSummary()
        {
            // If any node in the chain is in LVI mode, the 3.17 threshold applies to every node;
            // otherwise every node needs Vin of at least 3.7. The check fails if a single node is
            // below its threshold.
            this.pwrSummary.EnoughVin = this.pwrOut.Any(x => x.InParams.LVIMode) ?
                !(this.pwrOut.Any(x => x.Vin < 3.17))
                : !(this.pwrOut.Any(x => x.Vin < 3.7));
            pwrSummary.VinMin = this.pwrOut.Select(x => x.Vin).Min();
            (float NodePwrMax, int Index) = this.pwrOut.Select((x, i) => (x.NodePowerDis, i)).Max();
            this.pwrSummary.NodePwrMax = NodePwrMax;
            // Must come before the margin line, because MaxThermalPwr reads the ThetaJA set here.
            // For example, a hottest node that is an AD2433 gives about 860.0 minus NodePwrMax.
            SetThetaJAForLPSNode(this.pwrOut[Index].PartNum);
            this.pwrSummary.PwrMargin = this.MaxThermalPwr - this.pwrSummary.NodePwrMax;

            // Both lists filter the same nodes in the same order, so position i in SelfPowrdNodes
            // matches position i in BusPower.
            this.pwrSummary.SelfPowrdNodes = this.pwrOut.Where(x => x.InParams.Selfpwr).Select(x => x.InParams.nodeId).ToList();
            this.pwrSummary.BusPower = this.pwrOut.Where(x => x.InParams.Selfpwr).Select(x => x.BusPower).ToList();

        }

        /// <summary>
        /// Picks ThetaJA only when every node falls in one category, testing the categories in
        /// order: all listed AD243X parts give 23.256, all AD2430/AD2438 give 28.67, and all
        /// AD242X/AD232X give 31.6. A mixed chain with no zero series gets 28. If any node has
        /// series 0 and the chain matches no group, ThetaJA is left unchanged.
        /// </summary>
        private void SetTheta()
        {
            if (this.pwrOut.All(i => i.ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES &&
            (i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 || i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432
                || i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 || i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435
                || i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)))
            {
                this.ThetaJA = 23.256f;
            }
            else if (this.pwrOut.All(i => i.ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES &&
            (i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || i.PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)))
            {
                this.ThetaJA = 28.67f;
            }
            else if (this.pwrOut.All(i => i.ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES
                || i.ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD232X_SERIES))
            {
                this.ThetaJA = 31.6f;
            }
            else if (this.pwrOut.All(i => i.ChipSeries != 0))
                this.ThetaJA = 28f;
        }

        /// <summary>
        /// Maps the part number of the node with the highest dissipation to a ThetaJA value. Any
        /// part not listed here falls back to 31.6, the same value as the AD242X/AD232X group.
        /// </summary>
        public void SetThetaJAForLPSNode(ADI_A2B_PART_NUM_TYPE PartNum)
        {
            if (ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438 == PartNum || ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 == PartNum)
            {
                this.ThetaJA = 28.67f;
            }
            else if (ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433 == PartNum ||
                    ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432 == PartNum || ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 == PartNum ||
                    ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435 == PartNum || ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437 == PartNum)
                this.ThetaJA = 23.256f;
            else if (ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 == PartNum ||
                    ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427 == PartNum || ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429 == PartNum ||
                    ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 == PartNum || ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 == PartNum)
                this.ThetaJA = 31.6f;
            else
                this.ThetaJA = 31.6f;
        }

    }

    /// <summary>
    /// Holds one node's inputs to the power calculation. The private regulator, diode and
    /// protection values are reached only through the properties below.
    /// </summary>
    [Serializable]
    public class PowerCalcParams
    {
        public string nodeName;
        public bool Selfpwr;
        public int nodeId;
        public float InductorDcR;
        public float PosBiasPmosSwitchOnR;
        public float NegBiasPmosSwitchOnR;
        public float ConnectionR;
        public float CableR;
        public float fCableLength;
        public float LoclPwrdApAnR;
        public float Vout1;
        public float Vout2;

        public float Iiovdd_vout1;
        public float Iiovdd_vout2;
        public float Ivext1;
        public float Ivext2;
        public float IvRegPeri;
        public float Ivssn;
        public float Ipllvdd_Idvdd; //Idvdd
        public float Ivnq;
        public float ItxVdd; //Itx-vdd-non-upnet
        public float IrxVdd; //Irx-vdd
        public float ItrxIdle; //Itrx-Idle
        public float Ivbus;
        public float nupDigitalLogic;
        public float nupSchottKey;

        public float fInRush;

        private float VReg1;
        private float shortCircuitProtectR;
        private float vDiode1;
        private float vDiode3;

        private float vReg;

        /// <summary>
        /// Defaults match the AD242X branch of SetParametersDependentOnPartNumber, so a node is
        /// treated as self-powered with those currents until that method is called.
        /// </summary>
        public PowerCalcParams()
        {
            this.Selfpwr = true;
            this.fCableLength = 4;
            this.nodeName = ("");
            this.PosBiasPmosSwitchOnR = 0.11f;
            this.NegBiasPmosSwitchOnR = 1.2f;
            this.InductorDcR = 0.26f;
            this.VReg1 = 0.15f;
            this.shortCircuitProtectR = 1.05f;
            this.ConnectionR = 0.01f;
            this.CableR = 0.055f;
            this.LoclPwrdApAnR = 4700;
            this.Ipllvdd_Idvdd = 13.5f;
            this.Ivnq = .75f;
            this.ItxVdd = 13;
            this.IrxVdd = 3.5f;
            this.Ivssn = 2.0f;
            this.ItrxIdle = 2.5f;
            this.Iiovdd_vout1 = 0.2f;
            this.Iiovdd_vout2 = 0.0f;
            this.Ivext1 = 10.0f;
            this.Ivext2 = 0.0f;
            this.Ivbus = 0.0f;
            this.Vout1 = 1.8f;
            this.Vout2 = 3.15f;
            this.vReg = 9;
            this.IvRegPeri = 0;
            this.vDiode1 = 0.4f;
            this.vDiode3 = 0.45f;
            this.fInRush = 150; //mA
            this.LVIMode = false;
            this.LVIVin = 3.17f;
        }

        /// <summary>
        /// Reads as 0 for a node that is not self-powered. The setter still stores the value, so it
        /// comes back if Selfpwr is later turned on. VReg below behaves the same way.
        /// </summary>
        public float VDoide3
        {
            get
            {
                return this.Selfpwr ? this.vDiode3 : 0;
            }
            set { this.vDiode3 = value; }
        }

        public float VDoide1
        {
            get { return this.vDiode1; }
            set { this.vDiode1 = value; }
        }

        public float VReg
        {
            get { return this.Selfpwr ? this.vReg : 0; }
            set { this.vReg = value; }
        }

        public float ShortCircuitProtectR
        {
            get { return (float)this.shortCircuitProtectR; }
            set { this.shortCircuitProtectR = value; }
        }

        public bool LVIMode;
        public float LVIVin;
        /// <summary>
        /// AD243X parts other than AD2430/AD2438 get 1.05 only when self-powered. Other series get
        /// 1.05 regardless of Selfpwr, and AD2430/AD2438 get 0. The result is a literal, not the
        /// ShortCircuitProtectR field.
        /// </summary>
        public float GetShortCircuitProtectResistance(ADI_A2B_PRODUCT_GEN chipSeries, ADI_A2B_PART_NUM_TYPE ePartNum)
        {
            if (chipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES && ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430
                && ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                return this.Selfpwr ? 1.05f : 0;
            }
            else if (ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 && ePartNum != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
                return 1.05f;
            else return 0;
        }

        /// <summary>
        /// Returns 0 for every series and part number.
        /// </summary>
        public float GetResistanceOfFerriteBeadOnSupplyLine(ADI_A2B_PRODUCT_GEN chipSeries, ADI_A2B_PART_NUM_TYPE ePartNum)
        {
            if (chipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
            {
                if (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430)
                {
                    return 0;
                }

                return (0);
            }

            return (0);
        }

        /// <summary>
        /// Overwrites only the current and output-voltage fields, leaving the Iiovdd, Ivext and
        /// IvRegPeri values as they were. A series and part pair that matches no branch leaves
        /// every field unchanged.
        /// </summary>
        public void SetParametersDependentOnPartNumber(ADI_A2B_PRODUCT_GEN chipSeries, ADI_A2B_PART_NUM_TYPE partNumber, PowerCalcParams pwrparam)
        {
            // This branch is tested first, so the listed older parts take these values even when
            // their series is AD242X.
            if (chipSeries == 0 || partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2401 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2402 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2403 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425)
            {
                this.Ipllvdd_Idvdd = 9.5f;
                this.Ivnq = .75f;
                this.ItxVdd = 15;
                this.IrxVdd = 6;
                this.ItrxIdle = 3.5f;
                this.Vout1 = 1.8f;
                this.Vout2 = 3.15f;
                this.Ivssn = 2.0f;
                this.Ivbus = 0f;
            }

            else if (chipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD242X_SERIES
                || partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426)
            {
                // Same values as the constructor defaults.
                this.Ipllvdd_Idvdd = 13.5f;
                this.Ivnq = .75f;
                this.ItxVdd = 13;
                this.IrxVdd = 3.5f;
                this.ItrxIdle = 2.5f;
                this.Vout1 = 1.8f;
                this.Vout2 = 3.15f;
                this.Ivssn = 2.0f;
                this.Ivbus = 0;
            }
            else if (chipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES &&
                partNumber != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 && partNumber != ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
            {
                // Only AD2433 and AD2431/AD2432/AD2435 are handled inside this branch; any other
                // AD243X part, such as AD2437, keeps its earlier values.
                if (partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433)
                {
                    this.Ipllvdd_Idvdd = 17.42f;
                    this.ItxVdd = 16.5f;
                    this.IrxVdd = 3.25f;
                    this.ItrxIdle = 4.5f;
                    this.Vout1 = 1.8f;
                    this.Vout2 = 3.15f;
                    this.Ivssn = 2.0f;
                    this.Ivbus = 0.35f;
                    // LVI mode is read from the pwrparam argument, not from this object, so the
                    // two can disagree when they are different instances.
                    this.Ivnq = pwrparam.LVIMode ? 0.92f : 1.82f;
                }
                else if (partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 ||
                    partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432 ||
                    partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2435)
                {
                    this.Ivnq = pwrparam.LVIMode ? 0.92f : 1.82f;
                    this.Ipllvdd_Idvdd = 17.42f;
                    this.ItxVdd = 16.5f;
                    this.IrxVdd = 3.25f;
                    this.ItrxIdle = 4.5f;
                    this.Vout1 = 1.8f;
                    this.Vout2 = 3.15f;
                    // This group differs from AD2433 only in Ivssn (5.0 against 2.0) and Ivbus
                    // (0.9 against 0.35).
                    this.Ivssn = 5.0f;
                    this.Ivbus = 0.9f;
                }
            }
            else if (chipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES &&
                (partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
                partNumber == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438))
            {
                // AD2430 and AD2438 share one set, with the highest Ivnq of all branches and no
                // Ivbus current.
                this.Ipllvdd_Idvdd = 12.85f;
                this.Ivnq = 2.6f;
                this.ItxVdd = 16.5f;
                this.IrxVdd = 3.25f;
                this.ItrxIdle = 4.0f;
                this.Vout1 = 1.8f;
                this.Vout2 = 3.15f;
                this.Ivssn = 2.0f;
                this.Ivbus = 0.0f;
            }
        }
    }
}
