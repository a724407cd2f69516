using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Extension.TrxInfo;
using DortaTor.A2bSdk.RegModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.Extension
{
    /// <summary>
    /// A2B node property helper class
    /// </summary>
    public class NodePropertyHelper
    {
        
        /// <summary>
        /// All registers info of one node combine list.
        /// </summary>
        private Dictionary<UInt32, A2BRegNameValMap> nodeRegInfo = new Dictionary<UInt32, A2BRegNameValMap>();

        /// <summary>
        /// Main or sub node property
        /// </summary>
        private NodeProp _nodeProperty;

        /// <summary>
        /// Property change event handler.
        /// </summary>
        public event EventHandler<NodeHelperPropertyChangedEvent> PropertyChanged;

        /// <summary>
        /// This variable to finding Node(Master/Slave) for register settings.
        /// Check the node type(master or slave).
        /// ADI_A2B_NODE_TYPE_MASTER = 0
        /// </summary>
        public ADI_A2B_NODE_TYPE _type;

        /// <summary>
        /// AD242x series transceiver part numbers
        /// </summary>
        public List<ADI_A2B_PART_NUM_TYPE> ad242xTrxList = new List<ADI_A2B_PART_NUM_TYPE>
        {
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2421,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2422,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2428,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2426,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2427,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2420,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2429
        };

        /// <summary>
        /// AD232x series transceiver part numbers
        /// </summary>
        public List<ADI_A2B_PART_NUM_TYPE> ad232xTrxList = new List<ADI_A2B_PART_NUM_TYPE>
        {
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327,
            ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328
        };

        /// <summary>
        /// Get current TDM configuration
        /// </summary>
        /// <returns></returns>
        public UInt32 GetTdm()
        {
            // The TDM mode is held in the lower 3 bits of the register,
            // so need to select only 3 bits (0b111) for correct value.
            GetReg("CHIP_1_TDM1", out UInt32 curVal);
            // Only the low 3 bits select the mode; codes 0x3, 0x5 and 0x6 are not listed below and
            // fall to the default, so they report 2 slots.
            curVal = curVal & 0x7;
            // Starting value doubles as the result for any unlisted code, so the method never
            // returns 0.
            uint TDMslotsPerFrame = 2;

            switch (curVal)
            {
                case 0x0:
                    TDMslotsPerFrame = 2; // 2TDM
                    break;
                case 0x1:
                    TDMslotsPerFrame = 4; // 4TDM
                    break;
                case 0x2:
                    TDMslotsPerFrame = 8; // 8TDM
                    break;
                case 0x4:
                    TDMslotsPerFrame = 16; // 16TDM
                    break;
                // Code 0x7 maps to 32 slots; the mapping is not a power of the code, so a table is
                // needed rather than 2 << code.
                case 0x7:
                    TDMslotsPerFrame = 32;
                    break;
                default:
                    break;
            }
            return TDMslotsPerFrame;
        }

        /// <summary>
        /// Get current PDM configuration
        /// </summary>
        /// <returns></returns>
        public UInt32 GetPdmCnt()
        {
            // Bit[0] - Control how Right [Specific to AD242x trx].
            // Bit[1] - Control how Right [Common across transceivers].
            // Bit[2] - Control how Left [Specific to AD242x trx].
            // Bit[3] - Control how Left [Common across transceivers].
            GetReg("CHIP_1_PDM_MODE", out UInt32 currentValue);

            UInt32 right = currentValue & 0x1;
            UInt32 left = (currentValue & 0x4) >> 2;

            // Each enabled side adds 1 slot, or 2 when its paired bit is set. Example: value 0xF
            // gives 1*(1+1) + 1*(1+1) = 4; value 0x5 gives 1 + 1 = 2.
            return right * (((currentValue & 0x2) >> 1) + 1) + left * (((currentValue & 0x8) >> 3) + 1);
        }

        /// <summary>
        /// Get current RX Channel count
        /// </summary>
        /// <returns></returns>
        public UInt32 GetAvlRxCh()
        {
            // Avalable RX CH = [(CHIP_1_NODE_SLOT >> 4) & 0x7] * [TDM] + [PDM]
            GetReg("CHIP_1_NODE_SLOT", out UInt32 currentValue);

            UInt32 TDMslotsPerFrame = GetTdm();
            UInt32 pdmslots = GetPdmCnt();

            // Bits 4..6 hold the self slot count, multiplied by slots per frame, plus PDM slots.
            // Example: register 0x30 with 8TDM and PDM 2 gives 3*8 + 2 = 26.
            return ((currentValue & 0x70) >> 4) * TDMslotsPerFrame + pdmslots; //CHIP_1_NODE_SLOT.TDM_SELF_SLOTS
        }

        /// <summary>
        /// Get current TX Channel count
        /// </summary>
        /// <returns></returns>
        public UInt32 GetAvlTxCh()
        {
            // Available TX CH = [CHIP_1_NODE_SLOT & 0x7] * [TDM]
            GetReg("CHIP_1_NODE_SLOT", out UInt32 currentValue);

            UInt32 TDMslotsPerFrame = GetTdm();
            // Bits 0..2 hold the count used here; unlike receive, no PDM slots are added. Example:
            // register 0x02 with 4TDM gives 2*4 = 8.
            return (currentValue & 0x7) * TDMslotsPerFrame; //TDM_SELF_LIST
        }

        /// <summary>
        /// Get children nodes from A2B cluster(Main/Sub) nodes.
        /// </summary>
        /// <param name="SdkClient">A2B SDK Client</param>
        /// <returns>Children nodes collection else null</returns>
        public ArrayList GetChildForms(Api.SingleMain.A2bSdkClient SdkClient)
        {
            // A missing client yields null rather than an empty list, so callers must check for
            // null.
            if (SdkClient == null)
                return null;
            else
                return SdkClient.A2bGetA2bGraphNodes();
        }

        /// <summary>
        /// A2B node/Tranceiver database query
        /// </summary>
        private A2bTrxDbQuery CurTrxQuery
        {
            // Assignments are ignored; the query is always recomputed from the part number and
            // node type.
            set {}
            get
            {
                // AD232x parts share the AD242x tables; every other part, including unlisted ones,
                // uses the AD243x tables. Reads Policy, so _nodeProperty must hold a policy before
                // any name lookup.
                if(ad242xTrxList.Contains(Policy.ePartNum) || ad232xTrxList.Contains(Policy.ePartNum))
                {
                    if (_type == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        return A2bSdkInfo.AD242xMainNode;
                    else
                        return A2bSdkInfo.AD242xSubNode;
                }
                else
                {
                    if (_type == ADI_A2B_NODE_TYPE.ADI_A2B_NODE_TYPE_MASTER)
                        return A2bSdkInfo.AD243xMainNode;
                    else
                        return A2bSdkInfo.AD243xSubNode;
                }
            }
        }

        /// <summary>
        /// Node type constructor.
        /// </summary>
        /// <param name="type">Node type. Default is main (ADI_A2B_NODE_TYPE_MASTER)</param>
        public NodePropertyHelper(ADI_A2B_NODE_TYPE type)
        {
            // Replaces the field initializer's dictionary with the shared register info, so every
            // register address the helper uses must exist in it.
            nodeRegInfo = A2bSdkInfo.GetRegInfo();
            _nodeProperty = new NodeProp();
            _type = type;
        }

        /// <summary>
        /// A2B node/slave nodde property
        /// </summary>
        public NodeProp NodeProperty
        {
            get
            {
                // The getter rebuilds RegValue from the register image on each read, so the
                // returned object always reflects the latest writes.
                AssembldNodePro();
                return _nodeProperty;
            }
            set
            {
                // Setting the property pushes its RegValue into the image; an address absent from
                // the image throws KeyNotFoundException.
                _nodeProperty = value;
                FillUpRegisterInfo();
            }
        }

        /// <summary>
        /// A2B node Shared policy.
        /// </summary>
        public NodePolicy Policy
        {
            get
            {
                return _nodeProperty.Policy;
            }
            set
            {
                _nodeProperty.Policy = value;
            }
        }

        /// <summary>
        /// Read Back Reg & Update register information
        /// </summary>
        private void FillUpRegisterInfo()
        {
            foreach (RegAddrValPair PairInfo in _nodeProperty.RegValue)
            {
                // Only listed registers are overwritten; the rest keep their previous values.
                nodeRegInfo[(UInt32)PairInfo.RegAddr].nCurrRegVal = (UInt32)PairInfo.RegVal;
            }
        }

        /// <summary>
        /// Assemble node properties per register information
        /// </summary>
        private void AssembldNodePro()
        {
            // Direct register property update begin
            List<UInt32> nodeRegList = nodeRegInfo.Keys.ToList<UInt32>();
            List<RegAddrValPair> RegValue = new List<RegAddrValPair>();
            foreach (UInt32 regAddr in nodeRegList)
            {
                // Values are cast to int, so a register value above int.MaxValue comes out
                // negative.
                RegValue.Add(new RegAddrValPair((int)regAddr, (int)nodeRegInfo[regAddr].nCurrRegVal));
            }

            // Set full register update policy
            
            _nodeProperty.RegValue = RegValue;
            // Direct register property update end
        }
            
        public bool SetRegField(string filedName, int val)
        {
            // An unknown field name gives null here and the next line then throws; unlike the
            // string overload, no event is raised.
            BitFieldInfo fieldProperty = CurTrxQuery.GetFieldInfoByName(filedName);

            SetInt(ref nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal, val, fieldProperty.Mask, fieldProperty.Position);

            return true;
        }
        public bool SetRegField(string filedName, string valAsEnum)
        {
            NodeHelperPropertyChangedEvent ea = new NodeHelperPropertyChangedEvent();
            BitFieldInfo fieldProperty = CurTrxQuery.GetFieldInfoByName(filedName);

            // Unknown field names are ignored silently and still return true.
            if (fieldProperty != null)
            {
                if (fieldProperty.FieldvalByEnum.ContainsKey(valAsEnum))
                {
                    SetInt(ref nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal, (int)fieldProperty.FieldvalByEnum[valAsEnum], fieldProperty.Mask, fieldProperty.Position);

                    ea.updatedAddr = fieldProperty.RegAddr;
                    ea.updatedVal = nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal;

                    OnPropertyChanged(ea);
                }
                else
                {
                    // A value that is neither a known enum name nor a number parses to 0, so the
                    // field is cleared rather than rejected.
                    int.TryParse(valAsEnum, out int val);
                    SetInt(ref nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal, val, fieldProperty.Mask, fieldProperty.Position);

                    ea.updatedAddr = fieldProperty.RegAddr;
                    ea.updatedVal = nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal;

                    OnPropertyChanged(ea);

                }
            }

            return true;
        }

        public bool SetReg(string regName, int val)
        {
            UInt32 regAddr = CurTrxQuery.GetRegAddrByName(regName);
            // No field mask is applied; the whole register is replaced.
            nodeRegInfo[regAddr].nCurrRegVal = (UInt32)val;

            return true;
        }
        public bool SetReg(List<RegAddrValPair> regPair)
        {
            foreach (RegAddrValPair pair in regPair)
            {
                nodeRegInfo[(UInt32)pair.RegAddr].nCurrRegVal = (UInt32)pair.RegVal;
            }
            return true;
        }
        public bool SetReg(int regAddr, int val)
        {
            nodeRegInfo[(UInt32)regAddr].nCurrRegVal = (UInt32)val;

            return true;
        }
        public bool GetReg(string regName, out UInt32 val)
        {
            UInt32 regAddr = CurTrxQuery.GetRegAddrByName(regName);
            val = nodeRegInfo[regAddr].nCurrRegVal;

            return true;
        }
        public bool GetRegField(string fieldName, out int val)
        {
            // Set first so the out parameter is assigned even though a failed lookup below throws.
            val = 0;
            BitFieldInfo fieldProperty = CurTrxQuery.GetFieldInfoByName(fieldName);

            val = (int)ExtractInt(nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal, fieldProperty.Mask, fieldProperty.Position);

            return true;
        }

        public bool GetRegAddrByField(string fieldName, out int regAddr)
        {
            BitFieldInfo fieldProperty = CurTrxQuery.GetFieldInfoByName(fieldName);
            if (fieldProperty != null)
            {
                regAddr = (int)fieldProperty.RegAddr;
            }
            else
            {
                // 0 stands for an unknown field and cannot be told apart from a real address 0.
                regAddr = 0;
            }

            return true;
        }
        
        public bool GetRegField(string fieldName, out string val)
        {
            
            BitFieldInfo fieldProperty = CurTrxQuery.GetFieldInfoByName(fieldName);
            if (fieldProperty != null)
            {
                UInt32 field = ExtractInt(nodeRegInfo[fieldProperty.RegAddr].nCurrRegVal, fieldProperty.Mask, fieldProperty.Position);

                if (fieldProperty.FieldEnumByValue.ContainsKey(field))
                {
                    val = fieldProperty.FieldEnumByValue[field];
                }
                else
                {
                    // Values with no enum name are returned as decimal text, so callers may
                    // receive either form.
                    val = field.ToString();
                }
            }
            else
            {
                val = string.Empty;
            }
            return true;
        }

        public bool GetFieldVal(string fieldName, int regVal, out string fieldVal)
        {

            BitFieldInfo fieldProperty = CurTrxQuery.GetFieldInfoByName(fieldName);
            if (fieldProperty != null)
            {
                UInt32 field = ExtractInt((UInt32)regVal, fieldProperty.Mask, fieldProperty.Position);

                if (fieldProperty.FieldEnumByValue.ContainsKey(field))
                {
                    fieldVal = fieldProperty.FieldEnumByValue[field];
                }
                else
                {
                    // Unlike GetRegField, values with no enum name come back empty rather than as
                    // numbers.
                    fieldVal = string.Empty;
                }
            }
            else
            {
                fieldVal = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so repeated calls accumulate entries.
        /// </summary>
        public bool GetBitFieldList(int regAddr, int regVal, ref List<BitFieldValue> property)
        {
            string fieldVal = string.Empty;
            List<string> fieldNames = new List<string>();

            fieldNames = CurTrxQuery.GetBitFieldInfo((UInt32)regAddr);

            if(fieldNames != null)
            {
                foreach (string item in fieldNames)
                {
                    GetFieldVal(item, regVal, out fieldVal);
                    property.Add(new BitFieldValue(item, fieldVal));
                }
            }

            return true;
        }


        internal void ADSCbackUpdate()
        {
            UpdateRxTxOffsetCalculateData();
        }

        /// <summary>
        /// This function will Calculate and assemble the calculated data into respsective register
        /// </summary>
        private void UpdateRxTxOffsetCalculateData()
        {
            // Total Receive Window size - 1 - AutoCalculatedUpstreamReceiveOffset value passed (should not be greater than this)
            _nodeProperty.Policy.UpstreamAdditionalReceiveOffsetMaximum = 31 - _nodeProperty.Policy.AutoCalculatedUpstreamReceiveOffset;

            // Total Receive Window size - 1 - AutoCalculatedDownstreamReceiveOffsetMaximum value passed (should not be greater than this)
            _nodeProperty.Policy.DownstreamAdditionalReceiveOffsetMaximum = 31 - _nodeProperty.Policy.AutoCalculatedDownstreamReceiveOffset;

            //Current UpstreamAdditionalReceiveOffset value passed is greater than UpstreamAdditionalReceiveOffsetMaximum then copy UpstreamAdditionalReceiveOffsetMaximum
            if (_nodeProperty.Policy.UpstreamAdditionalReceiveOffset > _nodeProperty.Policy.UpstreamAdditionalReceiveOffsetMaximum)
                _nodeProperty.Policy.UpstreamAdditionalReceiveOffset = ((uint)_nodeProperty.Policy.UpstreamAdditionalReceiveOffsetMaximum);

            //Current DownstreamAdditionalReceiveOffset value passed is greater than DownstreamAdditionalReceiveOffsetMaximum then copy DownstreamAdditionalReceiveOffsetMaximum
            if (_nodeProperty.Policy.DownstreamAdditionalReceiveOffset > _nodeProperty.Policy.DownstreamAdditionalReceiveOffsetMaximum)
                _nodeProperty.Policy.DownstreamAdditionalReceiveOffset = ((uint)_nodeProperty.Policy.DownstreamAdditionalReceiveOffsetMaximum);
        }

        /// <summary>
        /// This function returns whether two step discovery is enabled based on Part number and cable type.
        /// </summary>
        public bool GetenblTwoStepDisc(ADI_A2B_PART_NUM_TYPE ePartNum, ADI_A2B_CABLE_TYPE eCableType)
        {
            // Cable type does not affect the result; only this one part number enables two-step
            // discovery.
            if (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
            {
                return true; // HAVE_TWO_STEP_DISCOVER (1)
            }
            return false;
        }

        /// <summary>
        /// This function returns the HAVE_TWO_STEP_DISCOVER value based on Part number and cable type.
        /// </summary>
        public string GetvTwoStepDisc(ADI_A2B_PART_NUM_TYPE ePartNum, ADI_A2B_CABLE_TYPE eCableType)
        {
            if (ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2437)
            {
                return "HAVE_TWO_STEP_DISCOVER";
            }
            return "NO_TWO_STEP_DISCOVER";
        }

        private UInt32 ExtractInt(UInt32 regVal, UInt32 mask, UInt32 position)
        {
            // Mask is given unshifted and applied at the position; the cast to UInt16 drops
            // anything above 16 bits.
            regVal = (UInt16)((regVal & (mask << (int)position)) >> (int)position);
            return regVal;
        }

        private void SetInt(ref UInt32 regVal, int data, UInt32 mask, UInt32 position)
        {
            UInt32 newValue = regVal;
            // Clears the field's bits before OR-ing in the new value so old bits cannot remain
            // set.
            newValue &= ~(mask << (int)position);
            // Data is not masked, so a value wider than the field spills into neighbouring bits,
            // and a negative value sets high bits.
            newValue |= (UInt32)(data << (UInt16)position);
            regVal = newValue;
        }


        private void OnPropertyChanged(NodeHelperPropertyChangedEvent ea)
        {
            // No event is raised when there are no subscribers.
            PropertyChanged?.Invoke(this, ea);
        }
    }
  
    /// <summary>
    /// Config node register event changed message.
    /// </summary>
    public sealed class NodeHelperPropertyChangedEvent : EventArgs
    {

        private UInt32 updatedRegAddr;
        private UInt32 updatedRegVal;

        /// <summary>
        /// Updated register address
        /// </summary>
        public UInt32 updatedAddr
        {
            get { return updatedRegAddr; }
            set { updatedRegAddr = value; }
        }
        /// <summary>
        /// Updated register value
        /// </summary>
        public UInt32 updatedVal
        {
            get { return updatedRegVal; }
            set { updatedRegVal = value; }
        }
    }

    /// <summary>
    /// Config node bitfiled name and value data structure.
    /// </summary>
    public class BitFieldValue
    {
        private string bitFieldNameInfo;
        private object valInfo;

        /// <summary>
        /// Bitfield Name
        /// </summary>
        public string bitFieldName { get { return bitFieldNameInfo; } set { bitFieldNameInfo = value; } }
        /// <summary>
        /// Bitfield value.
        /// </summary>
        public object val { get { return valInfo; } set { valInfo = value; } }

        public BitFieldValue(string name, object value)
        {
            bitFieldName = name;
            val = value;
        }
    }
}
