/*
 * Models per-node A2B power figures: PowerCalcOutPuts derives currents, voltages, resistances and
 * dissipation from its PowerCalcParams, its bandwidth usage and its chain position, recomputing
 * them on every property read. A bus-powered node's voltage is derived from the upstream voltage
 * VnodeUp, the current Ia and Rbetween, and Rbetween reads the upstream node's outputs through
 * UpNodePowerCalcOutput. A caller must therefore link each node to its upstream result and set
 * VnodeUp and Ib before reading these values. PowerCalcSummary holds chain-level results, and
 * Powerprop pairs one parameter set with one output object.
 */
using DortaTor.A2bSdk.A2BChain;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.BWcalc;
using System.Collections.Generic;
using static DortaTor.A2bSdk.A2BChain.A2bChain;

namespace DortaTor.A2bSdk.Pwrcalc
{
	public partial class PowerCalcOutPuts
	{
		public PowerCalcParams InParams = null;
		private BwLevel mBwUsageVariable = null;
		private A2BNodePos mNodePosition = A2BNodePos.UnInitialized;

		public float Ib; //Calculated Bias current

		public float VnodeUp; //vnode

		public bool upstremSelfPwr;

		public bool dwnstreamSelfPwr;

		public float dwnstreamRBetween;

		public ADI_A2B_PART_NUM_TYPE PartNum;

		public ADI_A2B_PRODUCT_GEN ChipSeries;

		public int totalSubnodes;

		#region Base Node constructors
		/// <summary>
		/// InParams is pwrParam itself, so the part-number settings are written into the caller's
		/// object. The main-node parameters and the upstream output start as fresh defaults that
		/// callers replace via MainNodeInParams and UpNodePowerCalcOutput.
		/// </summary>
		public PowerCalcOutPuts(PowerCalcParams pwrParam,
			BwLevel usage,
			A2BNodePos pos,
			ADI_A2B_PRODUCT_GEN chipSeries,
			ADI_A2B_PART_NUM_TYPE partNumber)
		{
			InParams = pwrParam;
			mBwUsageVariable = usage;
			mNodePosition = pos;
			ChipSeries = chipSeries;
			PartNum = partNumber;
			InParams.SetParametersDependentOnPartNumber(ChipSeries, PartNum, pwrParam);
			totalSubnodes++;
			mMainNodeInParams = new PowerCalcParams();
			upNodeOp = new PowerCalcOutPuts();
		}
		#endregion Base Node constructors

		public PowerCalcParams MainNodeInParams
		{
			get { return mMainNodeInParams; }
			set { mMainNodeInParams = value; }
		}

		private PowerCalcParams mMainNodeInParams = null;

		public PowerCalcOutPuts UpNodePowerCalcOutput
		{
			get { return upNodeOp; }
			set { upNodeOp = value; }
		}

		private PowerCalcOutPuts upNodeOp = null;

		#region computed params
		public float Ivout1
		{
			get { return InParams.Ipllvdd_Idvdd + InParams.Iiovdd_vout1 + InParams.Ivext1; }
		}

		public float Ivout2
		{
			get { return ITotTrxVDD + InParams.Iiovdd_vout2 + InParams.Ivext2; }
		}

		/// <summary>
		/// Rounds toward positive infinity: RoundUp(1.231f, 2) scales to 123.1, ceils to 124 and
		/// returns 1.24, while -1.239 becomes -1.23.
		/// </summary>
		public static float RoundUp(float number, int decimalPlaces)
		{
			float factor = (float)System.Math.Pow(10, decimalPlaces);
			return (float)System.Math.Ceiling(number * factor) / factor;
		}

		public float Ivin
		{
			get
			{
				// A main node outside LVI mode takes Ivnq from MainNodeInParams; every other node
				// uses its own InParams.Ivnq. Both add the two output loads.
				return (mNodePosition == A2BNodePos.MainNode && !InParams.LVIMode) ? MainNodeInParams.Ivnq + Ivout1 + Ivout2 : InParams.Ivnq + Ivout1 + Ivout2;
			}
		}

		public float Vin
		{
			get
			{
				float tempSupply;
				// Self-powered AD243x parts use VReg directly (LVIVin in LVI mode), while other
				// self-powered parts lose the VDoide1 drop. Bus-powered nodes use Vnode, less
				// VDoide1 for non-AD243x parts.
				if (InParams.Selfpwr)
				{
					if (ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES)
						tempSupply = (InParams.LVIMode == false) ? InParams.VReg : InParams.LVIVin;
					else
						tempSupply = InParams.VReg - InParams.VDoide1;
				}
				else if ((PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 || PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438) && InParams.Selfpwr)
					tempSupply = InParams.VReg;
				else
					tempSupply = (ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES) ? Vnode : Vnode - InParams.VDoide1;
				return tempSupply;
			}
		}

		public float Vnode
		{
			get
			{
				float tempVnode;
				if (InParams.Selfpwr)
				{
					if ((PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
						PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438))
					{
						tempVnode = (InParams.LVIMode == false) ? InParams.VReg : InParams.LVIVin;
					}
					else
						tempVnode = InParams.VReg - InParams.VDoide3;
				}
				else
				{
					// For a bus-powered node, the upstream voltage minus the Ia·Rbetween/1000
					// drop; for example, 12 − 100·5/1000 = 11.5. AD243x parts then subtract both
					// diode drops.
					tempVnode = VnodeUp - Ia * Rbetween / 1000 -
						((ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES) ? InParams.VDoide3 : 0) -
						((ChipSeries == ADI_A2B_PRODUCT_GEN.ADI_A2B_AD243X_SERIES) ? InParams.VDoide1 : 0);
				}


				return tempVnode;
			}
		}

		public float Ia
		{
			get
			{
				// Zero for the main node and Ivssn for a self-powered node. Otherwise it is the
				// node's whole input current plus the peripheral regulator and bias currents;
				// Vnode builds on this value.
				return (mNodePosition == A2BNodePos.MainNode) ? 0 : (InParams.Selfpwr) ? InParams.Ivssn : Ivin + InParams.IvRegPeri + Ib;
			}
		}

		public float NodePowerDis
		{
			get
			{
				// Input power minus the power delivered to external loads; in LVI mode the second
				// load is valued at Vin. Part-specific bus-driver terms are then added. Every node
				// except the last subnode adds Ib² times the negative-bias switch resistance,
				// divided by 1000.
				float disPwr = Ivin * Vin
							   - InParams.Ivext1 * InParams.Vout1;
				if (InParams.LVIMode == false)
				{
					disPwr -= InParams.Ivext2 * InParams.Vout2;
				}
				else
				{
					disPwr -= InParams.Ivext2 * Vin;
				}

				if (PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2431 ||
					PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2432 ||
					PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2433)
				{
					disPwr += Vnode * InParams.Ivbus;     //bus driver PNP
				}

				if (PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2430 ||
					PartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2438)
				{
					disPwr += InParams.PosBiasPmosSwitchOnR * Ib * Ib / (1000); //bus driver PNP
				}

				if (mNodePosition != A2BNodePos.LastSubNode)
				{
					disPwr += InParams.NegBiasPmosSwitchOnR * Ib * Ib / (1000); //P2
				}

				return disPwr;
			}
		}

		public float IMaxOperational
		{
			get
			{
				// These three figures are nonzero only for self-powered nodes, and each builds on
				// the one before.
				return (InParams.Selfpwr) ? Ivin + InParams.IvRegPeri + Ib : 0f;
			}
		}

		public float IMaxInrush
		{
			get
			{
				return (InParams.Selfpwr) ? IMaxOperational + InParams.fInRush : 0f;
			}
		}

		public float BusPower
		{
			get
			{
				return (InParams.Selfpwr) ? IMaxInrush * InParams.VReg / 1000 : 0f;
			}
		}

		public float IBRXVDD
		{
			get
			{
				// With no BwLevel every transceiver current is zero. On the B side, receive scales
				// with upstream bandwidth and transmit with downstream; the A side is the reverse.
				return (mBwUsageVariable != null) ? InParams.IrxVdd * mBwUsageVariable.UpBWB : 0f;
			}
		}

		public float IBTXVDD
		{
			get
			{
				return (mBwUsageVariable != null) ? InParams.ItxVdd * mBwUsageVariable.DwnBWB : 0f;
			}
		}

		public float IARXVDD
		{
			get
			{
				return (mBwUsageVariable != null) ? InParams.IrxVdd * mBwUsageVariable.DwnBWA : 0f;
			}
		}

		public float IATXVDD
		{
			get
			{
				return (mBwUsageVariable != null) ? InParams.ItxVdd * mBwUsageVariable.UpBWA : 0f;
			}
		}

		public float IABTRXVDDIddle
		{
			get
			{
				// Idle current counts only the sides a position uses: B for the main node, A for
				// the last subnode and both for middle subnodes. Any other position gives zero.
				switch (mNodePosition)
				{
				case A2BNodePos.MainNode:
					return ((mBwUsageVariable != null) ? mBwUsageVariable.IdleB : 0f) * InParams.ItrxIdle;
				case A2BNodePos.MiddleSubNode:
					return (((mBwUsageVariable != null) ? mBwUsageVariable.IdleB : 0f) + ((mBwUsageVariable != null) ? mBwUsageVariable.IdleA : 0f)) * InParams.ItrxIdle;
				case A2BNodePos.LastSubNode:
					return ((mBwUsageVariable != null) ? mBwUsageVariable.IdleA : 0f) * InParams.ItrxIdle;
				default:
					return 0f;
				}
			}
		}

		public float ITotTrxVDD
		{
			get
			{
				return IBRXVDD + IBTXVDD + IARXVDD + IATXVDD + IABTRXVDDIddle;
			}
		}

		public float TotPhantomR
		{
			get
			{
				// Inductor and connection resistances each count as 4 × 0.5, that is twice their
				// value. The supply ferrite bead and both bias switch resistances are added.
				return InParams.InductorDcR * 4 * 0.5f + InParams.GetResistanceOfFerriteBeadOnSupplyLine(ChipSeries, PartNum) +
					InParams.PosBiasPmosSwitchOnR + InParams.NegBiasPmosSwitchOnR + InParams.ConnectionR * 4 * 0.5f;
			}
		}

		public float Rbetween
		{
			get
			{
				// Zero for the main node. Otherwise it is the upstream TotPhantomR plus this
				// node's connections and inductors, its local-power resistance if self-powered,
				// and a two-conductor cable of upstream CableR times this node's fCableLength.
				// Upstream short-circuit protection resistance is added when the upstream node is
				// self-powered.
				return (mNodePosition != A2BNodePos.MainNode) ?
				//	((cable between master node and node) + ( looking down PALl of existing node) )
					((UpNodePowerCalcOutput.TotPhantomR + (InParams.ConnectionR * (4f * 0.5f) + InParams.InductorDcR * 4 * 0.5f +
												   (InParams.Selfpwr ? InParams.LoclPwrdApAnR : 0f) + 2 * UpNodePowerCalcOutput.InParams.CableR * InParams.fCableLength))) +
					(UpNodePowerCalcOutput.InParams.Selfpwr ? UpNodePowerCalcOutput.InParams.GetShortCircuitProtectResistance(UpNodePowerCalcOutput.ChipSeries, UpNodePowerCalcOutput.PartNum) : 0f) :
					0f;
			}
		}

		public float ConnectionRsum;
		#endregion computed params

	}

	// this one returns the complete power summary of the node 
	public class PowerCalcSummary
	{
		#region Inputs to node power calculation
		public List<int> SelfPowrdNodes = null;

		#endregion Input to node power calculation

		#region outputs node power calculation

		public List<float> BusPower = null;

		// this should be calculated for every node
		public float NodePwrMax;

		#endregion

		public bool PowStatus
		{
			get
			{
				// A margin of exactly zero fails the check, as does insufficient Vin.
				return (EnoughVin && PwrMargin > 0);
			}
		}

		public bool EnoughVin;

		//min voltage out of all nodes
		public float VinMin;

		public float PwrMargin;
	}

	public partial class PowerCalcOutPuts
	{
		#region constructors
		/// <summary>
		/// This constructor leaves UpNodePowerCalcOutput null and the position UnInitialized, which
		/// is not MainNode. Rbetween, and therefore Vnode for bus-powered nodes, needs the upstream
		/// output set first.
		/// </summary>
		public PowerCalcOutPuts()
		{
			InParams = new PowerCalcParams();
			mMainNodeInParams = new PowerCalcParams();
			Ib = 0;
			ConnectionRsum = 0;

		}
		#endregion constructors

	}

	public class Powerprop
	{
		public PowerCalcParams PwrCalParams = null;

		public PowerCalcOutPuts PwrCalOp = null;

		public Powerprop()
		{
			// PwrCalOp creates its own parameter object, separate from PwrCalParams.
			PwrCalParams = new PowerCalcParams();
			PwrCalOp = new PowerCalcOutPuts();
		}

	}
}
