/*
 * Turns one ADI_A2B_SUBNODE_NCD record into a flat list of text entries by appending one entry per
 * setting to data. It walks the record's nested groups in a fixed order: node ids, sAuthSettings,
 * sI2SSettings with its rate block, sConfigCtrlSettings, sGPIOSettings, sPDMSettings,
 * sInterruptSettings, sGPIODSettings, sClkOutSettings, sRegSettings, then the peripheral devices.
 * Plain numbers go through the local AsText helper. Flags and coded values are swapped for strings
 * that ImexStrings.Get looks up by numeric id. Most sections add a fixed number of entries, but
 * the GPIO pin sections and the peripheral list vary in length with the values.
 */
using System.Collections.Generic;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// Only reads gView and only calls Add on data; neither ref parameter is reassigned.
        /// Entries carry no keys, so each value is identified only by its position in the list.
        /// Moving, adding or dropping a line here shifts every later entry. Preconditions: data
        /// must be non-null, the two consume-slot arrays need at least 32 elements, each
        /// abBusPortMask needs at least 8, and apPeriConfig needs at least nNumPeriDevice elements.
        /// Otherwise indexing throws partway through, leaving data partly filled.
        /// </summary>
        public static void FormatSubNodeNCD(ref List<string> data, ref ADI_A2B_SUBNODE_NCD gView)
        {
            // Joins the string for id 2868 with the value formatted through the template for id
            // 2876, so every numeric field below gets the same prefix and layout.
            string AsText(object value) => ImexStrings.Get(2868) + string.Format(ImexStrings.Get(2876), value);

            // A fixed leading entry comes first, before any field of the record.
            data.Add(ImexStrings.Get(5914));
            data.Add(AsText(gView.nNodeID));
            data.Add(AsText(gView.nSrcNodeID));
            // ePartNum and, later, nRROffset go through their own ToString rather than AsText, so
            // neither gets the prefix or the format template.
            data.Add(gView.ePartNum.ToString());

            var auth = gView.sAuthSettings;
            data.Add(AsText(auth.nVendorID));
            data.Add(AsText(auth.nVersionID));
            data.Add(AsText(auth.nProductID));
            data.Add(AsText(auth.nCapability));

            var i2s = gView.sI2SSettings;
            // Maps nTDMMode to a string id. Codes 0 through 6 each have their own id; any other
            // value, negative or above 6, shares the default id 123180.
            int tdmModeId;
            switch (i2s.nTDMMode)
            {
                case 0: tdmModeId = 123088; break;
                case 1: tdmModeId = 123100; break;
                case 2: tdmModeId = 123112; break;
                case 3: tdmModeId = 123124; break;
                case 4: tdmModeId = 123138; break;
                case 5: tdmModeId = 123152; break;
                case 6: tdmModeId = 123166; break;
                default: tdmModeId = 123180; break;
            }
            data.Add(ImexStrings.Get(tdmModeId));
            // Only a channel size of exactly 16 picks id 2386; every other size, such as 32, picks
            // 2450.
            data.Add(ImexStrings.Get(i2s.nTDMChSize == 16 ? 2386 : 2450));
            data.Add(ImexStrings.Get(i2s.nSyncMode == 0 ? 390268 : 385872));
            data.Add(ImexStrings.Get(i2s.nSyncPolarity == 0 ? 9722 : 9694));
            // The boolean-style fields here test for 1, so 1 gives id 2664 and 0 or any other
            // value gives 2682.
            data.Add(ImexStrings.Get(i2s.bEarlySync == 1 ? 2664 : 2682));
            data.Add(AsText(i2s.nSyncOffset));
            data.Add(ImexStrings.Get(i2s.nBclkTxPolarity == 0 ? 9722 : 9694));
            data.Add(ImexStrings.Get(i2s.nBclkRxPolarity == 0 ? 9722 : 9694));
            data.Add(ImexStrings.Get(i2s.bTXInterleave == 1 ? 2664 : 2682));
            data.Add(ImexStrings.Get(i2s.bRXInterleave == 1 ? 2664 : 2682));

            var rate = i2s.sI2SRateConfig;
            int samplingRateId;
            // The cases are 6, 5, 1, 2 and 3. Codes 0, 4 and any other value all fall to the
            // default id 399206, so they cannot be told apart in the output.
            switch (rate.nSamplingRate)
            {
                case 6: samplingRateId = 280512; break;
                case 5: samplingRateId = 280474; break;
                case 1: samplingRateId = 399138; break;
                case 2: samplingRateId = 399158; break;
                case 3: samplingRateId = 399178; break;
                default: samplingRateId = 399206; break;
            }
            data.Add(ImexStrings.Get(samplingRateId));
            data.Add(ImexStrings.Get(rate.bReduce == 1 ? 2664 : 2682));

            int rbclkRateId;
            // Code 3 has no case of its own and shares the default id 399106 with every unlisted
            // value; 0, 1, 2, 4 and 5 each map to their own id.
            switch (rate.nRBCLKRate)
            {
                case 0: rbclkRateId = 396084; break;
                case 1: rbclkRateId = 397784; break;
                case 2: rbclkRateId = 397806; break;
                case 4: rbclkRateId = 397828; break;
                case 5: rbclkRateId = 397844; break;
                default: rbclkRateId = 399106; break;
            }
            data.Add(ImexStrings.Get(rbclkRateId));
            // These six flags test for zero, so 0 gives id 386736 and any nonzero value gives
            // 392214.
            data.Add(ImexStrings.Get(rate.bShareBusSlot == 0 ? 386736 : 392214));
            data.Add(ImexStrings.Get(rate.bRRValidBitLSB == 0 ? 386736 : 392214));
            data.Add(ImexStrings.Get(rate.bRRValidBitExtraCh == 0 ? 386736 : 392214));
            data.Add(ImexStrings.Get(rate.bRRValidBitExtraBit == 0 ? 386736 : 392214));
            data.Add(ImexStrings.Get(rate.bRRStrobe == 0 ? 386736 : 392214));
            data.Add(ImexStrings.Get(rate.bRRStrobeDirection == 0 ? 386736 : 392214));
            data.Add(rate.nRROffset.ToString());

            var ctrl = gView.sConfigCtrlSettings;
            data.Add(AsText(ctrl.nRespCycle));
            data.Add(ImexStrings.Get(ctrl.nI2CFrequency == 0 ? 46056 : 46098));
            // Only a superframe rate code of exactly 4 gives id 46660; every other code gives
            // 396300.
            data.Add(ImexStrings.Get(ctrl.nSuperFrameRate == 4 ? 46660 : 396300));
            data.Add(AsText(ctrl.nPassUpSlots));
            data.Add(AsText(ctrl.nPassDwnSlots));
            data.Add(AsText(ctrl.nSlotsforDwnstrmContribute));
            data.Add(AsText(ctrl.nOffsetDwnstrmContribute));
            data.Add(AsText(ctrl.nLocalUpSlotsConsume));
            // Always writes exactly 32 entries, one per upstream slot, each as id 389720 for zero
            // or 390450 for nonzero. The array must hold at least 32 elements.
            for (int slot = 0; slot < 32; slot++)
            {
                data.Add(ImexStrings.Get(ctrl.anUpstreamConsumeSlots[slot] == 0 ? 389720 : 390450));
            }
            data.Add(AsText(ctrl.nBroadCastSlots));
            data.Add(AsText(ctrl.nLocalDwnSlotsConsume));
            // This flag tests zero instead of one. 0 gives 2682 and any nonzero value gives 2664,
            // so a value such as 2 maps differently here than it does for bEarlySync.
            data.Add(ImexStrings.Get(ctrl.bUseDwnslotConsumeMasks == 0 ? 2682 : 2664));
            // Writes 32 downstream-slot entries in the same zero/nonzero form as the upstream loop
            // above.
            for (int slot = 0; slot < 32; slot++)
            {
                data.Add(ImexStrings.Get(ctrl.anDwnstreamConsumeSlots[slot] == 0 ? 389720 : 390450));
            }
            data.Add(AsText(ctrl.nLocalUpSlotsContribute));
            data.Add(AsText(ctrl.nOffsetUpstrmContribute));

            // Each of the eight pin sections adds one to three entries, depending on its PinUsage
            // code. Usage 0 adds three: 390352, then an interrupt flag, then a polarity. Usage 1
            // adds two: 390402 and the output value. Other codes add a single id.
            var gpio = gView.sGPIOSettings;
            var pinMux = gpio.sPinMuxSettings;
            var pinInt = gpio.sPinIntConfig;
            var outVal = gpio.sOutPinVal;

            if (pinMux.bGPIO0PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO0Interrupt == 1 ? 390366 : 386986));
                // Unlike pins 1 to 6, polarity is written only for exactly 0 or 1. Any other value
                // adds nothing, so this section has two entries instead of three.
                if (pinInt.bGPIO0IntPolarity == 0)
                {
                    data.Add(ImexStrings.Get(9722));
                }
                else if (pinInt.bGPIO0IntPolarity == 1)
                {
                    data.Add(ImexStrings.Get(9694));
                }
            }
            else if (pinMux.bGPIO0PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO0Val == 1 ? 388372 : 387102));
            }
            else
            {
                data.Add(ImexStrings.Get(386924));
            }

            // Pin 1 adds a usage 3 case (id 392264). Every other code beyond 0, 1 and 3 falls back
            // to 386924.
            if (pinMux.bGPIO1PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO1Interrupt == 1 ? 390366 : 386986));
                data.Add(ImexStrings.Get(pinInt.bGPIO1IntPolarity == 0 ? 9722 : 9694));
            }
            else if (pinMux.bGPIO1PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO1Val == 1 ? 388372 : 387102));
            }
            else if (pinMux.bGPIO1PinUsage == 3)
            {
                data.Add(ImexStrings.Get(392264));
            }
            else
            {
                data.Add(ImexStrings.Get(386924));
            }

            // For pins 2 to 4, usage 2 gives 386924. Any code not listed, including 3, gives a
            // pin-specific id: 392264 for pin 2, 392280 for pin 3, 392292 for pin 4.
            if (pinMux.bGPIO2PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO2Interrupt == 1 ? 390366 : 386986));
                data.Add(ImexStrings.Get(pinInt.bGPIO2IntPolarity == 0 ? 9722 : 9694));
            }
            else if (pinMux.bGPIO2PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO2Val == 1 ? 388372 : 387102));
            }
            else if (pinMux.bGPIO2PinUsage == 2)
            {
                data.Add(ImexStrings.Get(386924));
            }
            else
            {
                data.Add(ImexStrings.Get(392264));
            }

            if (pinMux.bGPIO3PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO3Interrupt == 1 ? 390366 : 386986));
                data.Add(ImexStrings.Get(pinInt.bGPIO3IntPolarity == 0 ? 9722 : 9694));
            }
            else if (pinMux.bGPIO3PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO3Val == 1 ? 388372 : 387102));
            }
            else if (pinMux.bGPIO3PinUsage == 2)
            {
                data.Add(ImexStrings.Get(386924));
            }
            else
            {
                data.Add(ImexStrings.Get(392280));
            }

            if (pinMux.bGPIO4PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO4Interrupt == 1 ? 390366 : 386986));
                data.Add(ImexStrings.Get(pinInt.bGPIO4IntPolarity == 0 ? 9722 : 9694));
            }
            else if (pinMux.bGPIO4PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO4Val == 1 ? 388372 : 387102));
            }
            else if (pinMux.bGPIO4PinUsage == 2)
            {
                data.Add(ImexStrings.Get(386924));
            }
            else
            {
                data.Add(ImexStrings.Get(392292));
            }

            // Pins 5 and 6 tell usage 3 apart from all higher codes. Pin 5 uses 390578 and 7108,
            // and pin 6 uses 390590 and 7120.
            if (pinMux.bGPIO5PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO5Interrupt == 1 ? 390366 : 386986));
                data.Add(ImexStrings.Get(pinInt.bGPIO5IntPolarity == 0 ? 9722 : 9694));
            }
            else if (pinMux.bGPIO5PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO5Val == 1 ? 388372 : 387102));
            }
            else if (pinMux.bGPIO5PinUsage == 2)
            {
                data.Add(ImexStrings.Get(386924));
            }
            else if (pinMux.bGPIO5PinUsage == 3)
            {
                data.Add(ImexStrings.Get(390578));
            }
            else
            {
                data.Add(ImexStrings.Get(7108));
            }

            if (pinMux.bGPIO6PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO6Interrupt == 1 ? 390366 : 386986));
                data.Add(ImexStrings.Get(pinInt.bGPIO6IntPolarity == 0 ? 9722 : 9694));
            }
            else if (pinMux.bGPIO6PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO6Val == 1 ? 388372 : 387102));
            }
            else if (pinMux.bGPIO6PinUsage == 2)
            {
                data.Add(ImexStrings.Get(386924));
            }
            else if (pinMux.bGPIO6PinUsage == 3)
            {
                data.Add(ImexStrings.Get(390590));
            }
            else
            {
                data.Add(ImexStrings.Get(7120));
            }

            // Pin 7 follows the same shape as pin 0, including the polarity entry that is skipped
            // for values other than 0 or 1.
            if (pinMux.bGPIO7PinUsage == 0)
            {
                data.Add(ImexStrings.Get(390352));
                data.Add(ImexStrings.Get(pinInt.bGPIO7Interrupt == 1 ? 390366 : 386986));
                if (pinInt.bGPIO7IntPolarity == 0)
                {
                    data.Add(ImexStrings.Get(9722));
                }
                else if (pinInt.bGPIO7IntPolarity == 1)
                {
                    data.Add(ImexStrings.Get(9694));
                }
            }
            else if (pinMux.bGPIO7PinUsage == 1)
            {
                data.Add(ImexStrings.Get(390402));
                data.Add(ImexStrings.Get(outVal.bGPIO7Val == 1 ? 388372 : 387102));
            }
            else
            {
                data.Add(ImexStrings.Get(386924));
            }

            // Three more pin-group flags follow the pin sections and are always written.
            data.Add(ImexStrings.Get(gpio.bHighDriveStrength == 1 ? 388372 : 387102));
            data.Add(ImexStrings.Get(gpio.bIRQInv == 0 ? 9722 : 9694));
            data.Add(ImexStrings.Get(gpio.bIRQTriState == 0 ? 386924 : 390418));

            var pdm = gView.sPDMSettings;
            // Only whether each PDM slot count is zero is recorded (388476 or 391892); the count
            // itself is not written.
            data.Add(ImexStrings.Get(pdm.nNumSlotsPDM0 == 0 ? 388476 : 391892));
            data.Add(ImexStrings.Get(pdm.nNumSlotsPDM1 == 0 ? 388476 : 391892));
            data.Add(ImexStrings.Get(pdm.bHPFUse == 1 ? 2664 : 2682));
            int pdmRateId;
            // Codes 0 and 1 have their own ids; any other code gives 391956.
            switch (pdm.nPDMrate)
            {
                case 0: pdmRateId = 388600; break;
                case 1: pdmRateId = 391908; break;
                default: pdmRateId = 391956; break;
            }
            data.Add(ImexStrings.Get(pdmRateId));

            var irq = gView.sInterruptSettings;
            // Always writes sixteen entries, one per report flag, each 390434 when the flag is
            // exactly 1 and 388910 otherwise.
            data.Add(ImexStrings.Get(irq.bReportHDCNTErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportDDErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportCRCErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportDataParityErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportPwrErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportErrCntOverFlow == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportSRFMissErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportSRFCrcErr == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO0 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO1 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO2 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO3 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO4 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO5 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO6 == 1 ? 390434 : 388910));
            data.Add(ImexStrings.Get(irq.bReportGPIO7 == 1 ? 390434 : 388910));

            var gpiod = gView.sGPIODSettings;
            // Gathers the eight separately named GPIOD pin configs into an array in order 0 to 7,
            // so a single loop can write them by index.
            A2B_GPIOD_PIN_CONFIG[] gpiodConfigs = new A2B_GPIOD_PIN_CONFIG[8];
            gpiodConfigs[0] = gpiod.sGPIOD0Config;
            gpiodConfigs[1] = gpiod.sGPIOD1Config;
            gpiodConfigs[2] = gpiod.sGPIOD2Config;
            gpiodConfigs[3] = gpiod.sGPIOD3Config;
            gpiodConfigs[4] = gpiod.sGPIOD4Config;
            gpiodConfigs[5] = gpiod.sGPIOD5Config;
            gpiodConfigs[6] = gpiod.sGPIOD6Config;
            gpiodConfigs[7] = gpiod.sGPIOD7Config;
            // Each pin adds 10 entries: two zero/nonzero flags, then 8 bus-port mask entries. That
            // gives 80 entries for the whole group.
            for (int pin = 0; pin < 8; pin++)
            {
                data.Add(ImexStrings.Get(gpiodConfigs[pin].bGPIODistance == 0 ? 386924 : 390418));
                data.Add(ImexStrings.Get(gpiodConfigs[pin].bGPIOSignalInv == 0 ? 386924 : 390418));
                for (int port = 0; port < 8; port++)
                {
                    data.Add(ImexStrings.Get(gpiodConfigs[pin].abBusPortMask[port] == 0 ? 389720 : 390450));
                }
            }

            var clk = gView.sClkOutSettings;
            data.Add(ImexStrings.Get(clk.bClk1PreDiv == 0 ? 27486 : 390460));
            // Writes the effective divider, 2 * (field + 1), as a plain number. For example,
            // bClk1Div = 0 gives "2" and bClk1Div = 3 gives 2 * 4 = "8".
            data.Add((2 * (clk.bClk1Div + 1)).ToString());
            data.Add(ImexStrings.Get(clk.bClk1Inv == 0 ? 2682 : 2664));
            data.Add(ImexStrings.Get(clk.bClk2PreDiv == 0 ? 27486 : 390460));
            data.Add((2 * (clk.bClk2Div + 1)).ToString());
            data.Add(ImexStrings.Get(clk.bClk2Inv == 0 ? 2682 : 2664));

            var regs = gView.sRegSettings;
            // The fourteen raw register values are written as numbers through AsText, in this
            // fixed order.
            data.Add(AsText(regs.nSWCTL));
            data.Add(AsText(regs.nTESTMODE));
            data.Add(AsText(regs.nBECCTL));
            data.Add(AsText(regs.nERRMGMT));
            data.Add(AsText(regs.nPLLCTL));
            data.Add(AsText(regs.nI2STEST));
            data.Add(AsText(regs.nGENERR));
            data.Add(AsText(regs.nRAISE));
            data.Add(AsText(regs.nBMMCFG));
            data.Add(AsText(regs.nSUSCFG));
            data.Add(AsText(regs.nMBOX0CTL));
            data.Add(AsText(regs.nMBOX1CTL));
            data.Add(AsText(regs.nTXACTL));
            data.Add(AsText(regs.nTXBCTL));

            // The device count is written before the devices. The loop runs exactly that many
            // times and reads apPeriConfig[0] through apPeriConfig[count - 1]. A count of zero or
            // less writes only the count.
            data.Add(AsText(gView.nNumPeriDevice));
            for (int device = 0; device < gView.nNumPeriDevice; device++)
            {
                var peri = gView.apPeriConfig[device];
                data.Add(ImexStrings.Get(peri.bI2CInterfaceInUse == 1 ? 2550 : 2562));
                data.Add(AsText(peri.nI2Caddr));
                // Device type codes 0 to 4 each map to their own id, checked here in the order 0,
                // 1, 3, 4, 2. Because the tests cannot overlap, that order does not change the
                // result; any other code gives 399226.
                if (peri.eDeviceType == 0)
                {
                    data.Add(ImexStrings.Get(4054));
                }
                else if (peri.eDeviceType == 1)
                {
                    data.Add(ImexStrings.Get(4042));
                }
                else if (peri.eDeviceType == 3)
                {
                    data.Add(ImexStrings.Get(4070));
                }
                else if (peri.eDeviceType == 4)
                {
                    data.Add(ImexStrings.Get(4020));
                }
                else if (peri.eDeviceType == 2)
                {
                    data.Add(ImexStrings.Get(4100));
                }
                else
                {
                    data.Add(ImexStrings.Get(399226));
                }
                data.Add(ImexStrings.Get(peri.bUseTx0 == 1 ? 2550 : 2562));
                data.Add(ImexStrings.Get(peri.bUseRx0 == 1 ? 2550 : 2562));
                data.Add(ImexStrings.Get(peri.bUseTx1 == 1 ? 2550 : 2562));
                data.Add(ImexStrings.Get(peri.bUseRx1 == 1 ? 2550 : 2562));
                data.Add(AsText(peri.nChTx0));
                data.Add(AsText(peri.nChRx0));
                data.Add(AsText(peri.nChTx1));
                data.Add(AsText(peri.nChRx1));
                // A nonzero bPgmDiscovery adds two entries: id 2550 and then sPeriConfigFileName
                // as-is. Zero adds only id 2562. As a result, each device adds 12 or 13 entries.
                if (peri.bPgmDiscovery != 0)
                {
                    data.Add(ImexStrings.Get(2550));
                    data.Add(peri.sPeriConfigFileName);
                }
                else
                {
                    data.Add(ImexStrings.Get(2562));
                }
            }
        }
    }
}
