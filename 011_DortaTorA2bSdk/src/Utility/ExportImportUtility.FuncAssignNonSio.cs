/*
 * Derives pin functions for a non-SIO node from its cached register values and writes them into
 * the caller's pin assignment config through the ref parameter. Any pin it does not touch stays as
 * the caller had it. Register bits are read into locals first; then GPIO7, SCL/SDA, the SPI pins,
 * ADR1 and ADR2 are set in turn. Each step branches on IsDemeter, IsPlutus, or the AD2425 part
 * with the "SIGMA_STUDIO" interface. Later steps overwrite earlier ones, so the order of the ADR1
 * and ADR2 blocks at the end decides which function wins.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using DortaTor.A2bSdk;
using DortaTor.A2bSdk.RegModel;
    
namespace DortaTor.A2bSdk.Utility
{
	public static partial class ExportImportUtility
	{
       /// <summary>
       ///  populate Func for non SIO 
		/// </summary>
        public static void PopulateFuncAssignNonSio(DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE nNode,ref RegModel.A2B_PIN_ASSIGN_CONFIG oPinAssignConfig,string a2bInterface)
        {

			// The SPI values stay 0 on non-Demeter nodes, since only Demeter nodes read them; the
			// non-Plutus GPIO2 choice below then never sees spiSDATri set.
			int spiCfgVal = 0;
			int spiPinCfg = 0;
			int spiSDATri = 0;
			int spiSlaveDataTri = 0;

			// Each flag is one bit read through GetRegfield with a one-bit mask and its shift;
			// Convert.ToBoolean turns any nonzero field into true.
			bool bRightRxStrobeFunc = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_AD242X0_I2SRRCTL, (0x01u << 0x04), 0x04));
			bool bPDMInp = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL2, (0x01u << 0x04), 0x04));
			if (nNode.IsDemeter())
			{
				// This is a two-bit field, so 0 to 3, but the switch below handles only 0, 1 and
				// 2; a value of 3 leaves MISO, MOSI and SCK as the caller passed them.
				spiCfgVal = RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPICFG, (0x03u << 0), (0u << 0));
			}
			// Bits 6 and 7 of PINCFG give 0 to 3. The value feeds nGPIO7Val and, on Plutus,
			// decides the ADR1 GPIO fallback.
			int gpio7 = RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG, (0x03u << 0x06), (0x06));
			if (nNode.IsDemeter())
			{
				spiPinCfg = Convert.ToInt32(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, (0x01u << 0x04), 0x04));
				spiSDATri = Convert.ToInt32(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, (0x01u << 0x06), 0x06));
				spiSlaveDataTri = Convert.ToInt32(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nSpiRegister.nREG_A2B_SPIPINCFG, (0x01u << 0x05), 0x05));
			}
			
		    bool bGPIO0_Func = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (0x01u << 0x00), 0x00));
			bool bGPIO1_Func = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (0x01u << 0x01), 0x01));
			bool bGPIO2_Func = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (0x01u << 0x02), 0x02));
			bool bGPIO3_Func = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPwmRegister.nREG_A2B_PWMCFG, (0x01u << 0x03), 0x03));
		    bool bCH1_CLKOUT = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK1CFG, (0x01u << 0x07), 0x07));			
		    bool bCH2_CLKOUT = Convert.ToBoolean(RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG, (0x01u << 0x07), 0x07));
    		
			int nGPIO7Val = 0;
			if (!nNode.IsPlutus())
			{
				// Non-Plutus nodes shift a nonzero PINCFG field down by one, so field 0 and 1 both
				// give 0 and field 3 gives 2; Plutus uses the field as read. Every GetPinMapping
				// call then passes nGPIO7Val + 1.
				nGPIO7Val = (gpio7 >= 0x01 ? gpio7 - 1 : gpio7);
			}
			else
			{
				nGPIO7Val = gpio7;
			}
			// Non-Plutus GPIO7 takes the right-receive strobe first, then the PDM clock, then
			// plain GPIO; Plutus nodes leave oGPIO7 unchanged.
			if (!nNode.IsPlutus())
			{
				if (bRightRxStrobeFunc)
                {
					oPinAssignConfig.oGPIO7.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_RR_STRB;
					oPinAssignConfig.oGPIO7.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				}
				else if (bPDMInp)
				{
					oPinAssignConfig.oGPIO7.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_PDM_CLK;
					oPinAssignConfig.oGPIO7.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				}
				else
				{
					oPinAssignConfig.oGPIO7.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_GPIO;
					oPinAssignConfig.oGPIO7.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.GPIO7;

				}
			}
			// AD2425 under SIGMA_STUDIO fixes SCL and SDA as I2C without reading I2CCFG at all.
			if ((nNode.Policy.ePartNum == Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425) && (a2bInterface == "SIGMA_STUDIO"))
			{
				oPinAssignConfig.oSCL.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C;
				oPinAssignConfig.oSCL.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				oPinAssignConfig.oSDA.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C;
				oPinAssignConfig.oSDA.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
			}
			else
			{
				try
				{
					// With bit 7 of I2CCFG set, SCL and SDA become GPIOs, and each gets a mapping
					// looked up by its pin name.
					if (RegModel.ADI_A2B_REG_UTILITY.GetRegfield(nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG, (0x01 << 7), 7) == 1)
					{
						oPinAssignConfig.oSCL.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_GPIO;
						oPinAssignConfig.oSCL.eIoMapping = GetPinMapping("SCLOEN", nGPIO7Val + 1, nNode);
						oPinAssignConfig.oSDA.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_GPIO;
						oPinAssignConfig.oSDA.eIoMapping = GetPinMapping("SDAOEN", nGPIO7Val + 1, nNode);
					}
					else
					{
						oPinAssignConfig.oSCL.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C;
						oPinAssignConfig.oSCL.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
						oPinAssignConfig.oSDA.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C;
						oPinAssignConfig.oSDA.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;

					}
				}
				catch
				{
					// Any exception from the register read or either mapping lookup lands here.
					// SCL may already be set to GPIO when the SDA lookup fails, so both pins are
					// reset to I2C together.
					oPinAssignConfig.oSCL.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C;
					oPinAssignConfig.oSCL.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
					oPinAssignConfig.oSDA.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C;
					oPinAssignConfig.oSDA.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				}
			}
			var cGPIO0_Func = "NA";
			var cGPIO2_Func = "NA";
			// SPI pins are set only on Demeter nodes; other nodes keep the caller's MISO, MOSI and
			// SCK values.
			if (nNode.IsDemeter())
			{
				if ((nNode.Policy.ePartNum == Api.ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2425) && (a2bInterface == "SIGMA_STUDIO"))
				{
					oPinAssignConfig.oMISO.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
					oPinAssignConfig.oMISO.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
					oPinAssignConfig.oMOSI.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
					oPinAssignConfig.oMOSI.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
					oPinAssignConfig.oSCK.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
					oPinAssignConfig.oSCK.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
					// SS0 goes on ADR1 when SPIPINCFG bit 4 is set, or when bits 4, 5 and 6 are
					// all clear. For example, bit 4 clear with bit 6 set gives no SS0 and leaves
					// ADR1 as it was.
					if ((spiPinCfg != 0) || (spiPinCfg == 0 && spiSDATri == 0 && spiSlaveDataTri == 0))
					{
						oPinAssignConfig.oADR1.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SS0;
						oPinAssignConfig.oADR1.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
						cGPIO0_Func = "SS0";
					}
				}
				else
				{
					switch (spiCfgVal)
					{
						case 0:
							oPinAssignConfig.oMISO.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
							oPinAssignConfig.oMISO.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
							oPinAssignConfig.oMOSI.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
							oPinAssignConfig.oMOSI.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
							oPinAssignConfig.oSCK.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_SLAVE;
							oPinAssignConfig.oSCK.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
							if ((spiPinCfg != 0) || (spiPinCfg == 0 && spiSDATri == 0 && spiSlaveDataTri == 0))
							{
								oPinAssignConfig.oADR1.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SS0;
								oPinAssignConfig.oADR1.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
								cGPIO0_Func = "SS0";
							}
							break;

						case 1:
							oPinAssignConfig.oMISO.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_MASTER;
							oPinAssignConfig.oMISO.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
							oPinAssignConfig.oMOSI.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_MASTER;
							oPinAssignConfig.oMOSI.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
							oPinAssignConfig.oSCK.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_SPI_MASTER;
							oPinAssignConfig.oSCK.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
							// In SPI master mode the GPIO0 name is SS0 if SPIPINCFG bit 4 is set,
							// else CH1_CLKOUT when that clock is on, else NA.
							cGPIO0_Func = (spiPinCfg != 0) ? "SS0" : ((bCH1_CLKOUT ? "CH1_CLKOUT" : "NA"));
							break;
						case 2:
							// Here cGPIO0_Func is reused as a scratch name. PWMCFG bits 0, 1 and 2
							// pick a PWM name for MISO, MOSI and SCK in turn, and a pin gets an
							// I/O mapping only when its name resolves to FUNC_GPIO.
							cGPIO0_Func = (bGPIO0_Func ? "PWM_CH1" : "NA");
							oPinAssignConfig.oMISO.eFunc = GetFuncEnumFromName(cGPIO0_Func);
							if (oPinAssignConfig.oMISO.eFunc == RegModel.A2B_PIN_FUNCTION.FUNC_GPIO)
							{
								oPinAssignConfig.oMISO.eIoMapping = GetPinMapping("PWM_CH0", nGPIO7Val + 1, nNode);
							}
							cGPIO0_Func = (bGPIO1_Func ? "PWM_CH2" : "NA");
							oPinAssignConfig.oMOSI.eFunc = GetFuncEnumFromName(cGPIO0_Func);
							if (oPinAssignConfig.oMOSI.eFunc == RegModel.A2B_PIN_FUNCTION.FUNC_GPIO)
							{
								oPinAssignConfig.oMOSI.eIoMapping = GetPinMapping("PWM_CH1", nGPIO7Val + 1, nNode);
							}
							cGPIO0_Func = (bGPIO2_Func ? "PWM_CH3" : "NA");
							oPinAssignConfig.oSCK.eFunc = GetFuncEnumFromName(cGPIO0_Func);
							if (oPinAssignConfig.oSCK.eFunc == RegModel.A2B_PIN_FUNCTION.FUNC_GPIO)
							{
								oPinAssignConfig.oSCK.eIoMapping = GetPinMapping("PWM_CH2", nGPIO7Val + 1, nNode);
							}
							// The value left in cGPIO0_Func after this case comes from PWMCFG bit
							// 3 or the CH1 clock-out.
							cGPIO0_Func = (bGPIO3_Func ? "PWM_CH4" : ((bCH1_CLKOUT ? "CH1_CLKOUT" : "NA")));
							break;
					}
				}
			}

			if (cGPIO0_Func == "NA" && nNode.oAssignInfo.pinInfo.Count != 0)
			{
				string func = nNode.oAssignInfo.pinInfo.Find(x => x.Name.Contains("GPIO0")).Functionality;
				if (func == "SWSTSTn/PWM_CH0")
					cGPIO0_Func = func;
			}
            // Non-Plutus nodes keep SS0 when it was chosen above; otherwise they take PWM_CH4 from
            // PWMCFG bit 3, then CH1_CLKOUT. Plutus nodes use PWMCFG bit 0 instead.
            if (!nNode.IsPlutus())
            {
                cGPIO0_Func = cGPIO0_Func == "SS0" ? "SS0" : (bGPIO3_Func ? "PWM_CH4" : (bCH1_CLKOUT ? "CH1_CLKOUT" : "NA"));
            }
            else
            {
                cGPIO0_Func = bGPIO0_Func ? "PWM_CH1" : bCH1_CLKOUT ? "CH1_CLKOUT" : "NA";
            }
			oPinAssignConfig.oADR1.eFunc = GetFuncEnumFromName(cGPIO0_Func);
			// eIoMapping is written only for a GPIO result, so for any other function ADR1 keeps
			// the mapping it already had.
			if (oPinAssignConfig.oADR1.eFunc == RegModel.A2B_PIN_FUNCTION.FUNC_GPIO)
			{
				oPinAssignConfig.oADR1.eIoMapping = GetPinMapping("BAWSTn/PWM_CH0", nGPIO7Val + 1, nNode);
			}
			if (!nNode.IsPlutus())
			{
				// Non-Plutus GPIO2 is PWM_CH3 when SPIPINCFG bit 6 is set, else CH2_CLKOUT when
				// CLK2CFG bit 7 is set.
				cGPIO2_Func = spiSDATri != 0 ? "PWM_CH3" : bCH2_CLKOUT ? "CH2_CLKOUT" : "NA";
			}
			else
			{
				cGPIO2_Func = bCH2_CLKOUT ? "CH2_CLKOUT" : "NA";

			}
            // When no register chose a GPIO2 function, the node's pin info may supply one, but
            // only the two names tested here are accepted.
            if (cGPIO2_Func == "NA" && nNode.oAssignInfo.pinInfo.Count != 0)
            {
                string func = nNode.oAssignInfo.pinInfo.Find(x => x.Name.Contains("GPIO2")).Functionality;
                if (func == "CLOCK_SIGNAL" || func == "SWSTSTn/PWM_CH3")
                    cGPIO2_Func = func;
            }
			oPinAssignConfig.oADR2.eFunc = GetFuncEnumFromName(cGPIO2_Func);
			if (oPinAssignConfig.oADR2.eFunc == RegModel.A2B_PIN_FUNCTION.FUNC_GPIO)
			{
				oPinAssignConfig.oADR2.eIoMapping = GetPinMapping("CRSn/PWM_CH3", nGPIO7Val + 1, nNode);
			}
			// The CH1 clock-out overrides whatever ADR1 got above.
			if (bCH1_CLKOUT)
			{
				oPinAssignConfig.oADR1.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C_CLKOUT1;
				oPinAssignConfig.oADR1.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
			}
			// On Plutus these checks run after the clock-out override, so PWM_CH1, the strobe, or
			// GPIO4 (when gpio7 is not 1) replace it. ADR1 keeps CH1 clock-out only when PWMCFG
			// bit 0 and the strobe bit are both clear and gpio7 equals 1.
			if (nNode.IsPlutus())
			{
				if (bGPIO0_Func)
				{
					oPinAssignConfig.oADR1.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_PWM_CH1;
					oPinAssignConfig.oADR1.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				}
				else if (bRightRxStrobeFunc)
				{
					oPinAssignConfig.oADR1.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_RR_STRB;
					oPinAssignConfig.oADR1.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				}
				else
				{
					if (gpio7 != 1)
					{
						oPinAssignConfig.oADR1.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_GPIO;
						oPinAssignConfig.oADR1.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.GPIO4;
					}
				}
			}
			if (bCH2_CLKOUT)
			{
				oPinAssignConfig.oADR2.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_I2C_CLKOUT2;
				oPinAssignConfig.oADR2.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
			}
			// For Plutus ADR2, PWMCFG bit 1 beats the CH2 clock-out set just above; with neither
			// set, ADR2 becomes a GPIO mapped to GPIO7.
			if (nNode.IsPlutus())
			{
				if (bGPIO1_Func)
				{
					oPinAssignConfig.oADR2.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_PWM_CH2;
					oPinAssignConfig.oADR2.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.NA;
				}
				else if (!bCH2_CLKOUT)
				{
					oPinAssignConfig.oADR2.eFunc = RegModel.A2B_PIN_FUNCTION.FUNC_GPIO;
					oPinAssignConfig.oADR2.eIoMapping = RegModel.A2B_PIN_IO_MAPPING.GPIO7;
				}
			}
		}	   
	}
}
