/*
 * Keeps a node list and a network policy object, set through UpdateNodesAndPolicy, and adjusts
 * that policy in place. UpdateHighPowerSwitchSettings scans the nodes for a node whose part number
 * contains CHIRONS_MAIN, has a nonzero high-power switch setting and is followed by a node that is
 * not locally powered, and stores the result on the policy. ValidateDiscoveryPolicy brings policy
 * fields back inside the limits fixed in the constructor, reporting each correction through the
 * supplied events object. It also forces dependent fault and trace settings off when their
 * enabling flag is off. Call UpdateNodesAndPolicy first, or the other methods act on the empty
 * list and default policy made in the constructor.
 */
using Serilog;
using System;
using System.Collections;

namespace DortaTor.A2bSdk.Discovery
{
    /// <summary>
    /// Provides class for the Discovery manager
    /// </summary>
    class DiscoveryManager
    {
        #region -- Private Variables --
        /// <summary>
        /// Private member variable to store the Nodes discovered.
        /// </summary>
        private ArrayList _nodes;

        /// <summary>
        /// Policy that every validation and setter in this class reads and writes.
        /// </summary>
        private DortaTor.A2bSdk.Api.A2bNwPolicy _nwPolicy;

        /// <summary>
        /// Constant variable, maximum value for Re-discover time.
        /// </summary>
        readonly uint _maxRediscoveryWaitTime;

        /// <summary>
        /// Constant variable, minimum value for Discovery wait time.
        /// </summary>
        readonly ushort _minDiscoveryStartDelay;

        /// <summary>
        /// Constant variable, maximum value for Discovery wait time.
        /// </summary>
        readonly ushort _maxDiscoveryStartDelay;

        /// <summary>
        /// Constant variable, minimum value for the number of attempts critical.
        /// </summary>
        readonly int _minNumAttemptsCritical;

        /// <summary>
        /// Constant variable, maximum value for the number of attempts critical.
        /// </summary>
        readonly int _maxNumAttemptsCritical;

        /// <summary>
        /// Constant variable, minimum value for the interval.
        /// </summary>
        readonly int _minRediscoveryInterval;

        /// <summary>
        /// Constant variable, maximum value for the interval.
        /// </summary>
        readonly int _maxRediscoveryInterval;
        #endregion

        #region -- Constructor --
        /// <summary>
        /// Constructor for the Discovery manager
        /// </summary>
        internal DiscoveryManager()
        {
            // Defaults let the methods run before UpdateNodesAndPolicy; with an empty list
            // IsHighPowerSwitchConfigured returns false.
            _nodes = new System.Collections.ArrayList();
            _nwPolicy = new DortaTor.A2bSdk.Api.A2bNwPolicy();
            // Upper limit for the rediscovery wait time, which the message text gives in
            // milliseconds.
            _maxRediscoveryWaitTime = 999;
            _minDiscoveryStartDelay = 10;
            _maxDiscoveryStartDelay = 255;
            // nNumAttemptsCritical is accepted from -1 to 100 inclusive; a value outside that
            // range is replaced by 1.
            _minNumAttemptsCritical = -1;
            _maxNumAttemptsCritical = 100;
            // RediscoveryInterval is accepted from 50 to 5000 inclusive; a value outside that
            // range is replaced by 50.
            _minRediscoveryInterval = 50;
            _maxRediscoveryInterval = 5000;
        }
        #endregion

        #region -- Internal Functions --

        /// <summary>
        /// Function to update the Node and A2b Policies
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="nwPolicy"></param>
        internal void UpdateNodesAndPolicy(System.Collections.ArrayList nodes, DortaTor.A2bSdk.Api.A2bNwPolicy nwPolicy)
        {
            // Later calls read these stored values, so this must run before the high-power check
            // and policy validation.
            _nodes = nodes;
            _nwPolicy = nwPolicy;
        }

        /// <summary>
        /// Function to update High power switch settings
        /// </summary>
        internal void UpdateHighPowerSwitchSettings()
        {
            // Recomputes the flag from the current node list; SetRediscoveryWaitTime reads it to
            // choose the wait time.
            _nwPolicy.IsHighPowerRediscoveryWaitTime = IsHighPowerSwitchConfigured(_nodes);
        }

        /// <summary>
        /// Method to check for high power switch settings
        /// </summary>
        /// <param name="discNodes"></param>
        /// <returns></returns>
        internal bool IsHighPowerSwitchConfigured(System.Collections.ArrayList discNodes)
        {
            bool isHighPower = false;
            // Stops one entry before the end so that i + 1 is always a valid index; a list with
            // zero or one entries returns false without entering the loop.
            for (int i = 0; i < discNodes.Count - 1; i++)
            {
                // Only the current entry is type-checked; the following entry is cast directly.
                if (discNodes[i] is DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE)
                {
                    DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE currentNode = (DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE)discNodes[i];
                    DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE nextNode = (DortaTor.A2bSdk.A2bNode.ADI_A2B_NODE)discNodes[i + 1];

                    // Matches on a substring of the part number's enum name, so any part name
                    // containing CHIRONS_MAIN qualifies.
                    if (currentNode.Policy.ePartNum.ToString().Contains("CHIRONS_MAIN"))
                    {
                        if (0 != currentNode.Policy.nHighPwrSwitchCfg)
                        {
                            // Example: entries [main with nHighPwrSwitchCfg 3, node with
                            // bLocalPowered false] give true at i = 0.
                            if (!nextNode.Policy.bLocalPowered)
                            {
                                isHighPower = true;
                                // The first matching pair is enough to decide the result.
                                break;
                            }
                        }
                    }
                }
            }

            return isHighPower;
        }

        /// <summary>
        /// Method to validate the Discovery Policy Settings
        /// </summary>
        internal void ValidateDiscoveryPolicy(DortaTor.A2bSdk.Api.A2bSdkEvents sdkEvents)
        {
            //Rediscovery Wait Time validation
            if (_nwPolicy.RediscoveryWaitTimeInMilliSeconds > _maxRediscoveryWaitTime)
            {
                // Example: 1500 is lowered to 999.
                _nwPolicy.RediscoveryWaitTimeInMilliSeconds = _maxRediscoveryWaitTime;
                DortaTor.A2bSdk.Utility.MessageBox.Show("Reacquisition Wait Time can be upto " + _maxRediscoveryWaitTime + " Milli Seconds only. \nValue increased to 999.", sdkEvents);
            }
            else
            {
                _nwPolicy.RediscoveryWaitTimeInMilliSeconds = _nwPolicy.RediscoveryWaitTimeInMilliSeconds;
            }

            //Discovery Start Delay validation
            if (_nwPolicy.nDiscoveryStartDelay < _minDiscoveryStartDelay)
            {
                // Together with the next check this clamps the delay to 10..255; for example 5
                // becomes 10 and 300 becomes 255.
                _nwPolicy.nDiscoveryStartDelay = _minDiscoveryStartDelay;
                DortaTor.A2bSdk.Utility.MessageBox.Show("Discovery Wait Time can be in between " + _minDiscoveryStartDelay + " and " + _maxDiscoveryStartDelay + " unit values. \n Discovery Wait Time is increased to 10 ms.", sdkEvents);
            }

            if (_nwPolicy.nDiscoveryStartDelay > _maxDiscoveryStartDelay)
            {
                _nwPolicy.nDiscoveryStartDelay = _maxDiscoveryStartDelay;
                DortaTor.A2bSdk.Utility.MessageBox.Show("Discovery Wait Time can be in between " + _minDiscoveryStartDelay + " and " + _maxDiscoveryStartDelay + " unit values. \n Discovery Wait Time is increased to 10 ms.", sdkEvents);
            }

            //Faults config settings validation
            if ((_nwPolicy.oLineFaultDbSettings.nNumAttemptsCritical < _minNumAttemptsCritical) || (_nwPolicy.oLineFaultDbSettings.nNumAttemptsCritical > _maxNumAttemptsCritical))
            {
                // Example: 150 becomes 1, while -1 is inside the accepted range and stays as it
                // is.
                _nwPolicy.oLineFaultDbSettings.nNumAttemptsCritical = 1;
                DortaTor.A2bSdk.Utility.MessageBox.Show("Number of Attempts Critical can be in between 0 and 100. \nNumber of Attempts Critical value increased to 1.", sdkEvents);
            }

            // Example: 20 or 6000 both become 50.
            if ((_nwPolicy.oLineFaultDbSettings.RediscoveryInterval < _minRediscoveryInterval) || (_nwPolicy.oLineFaultDbSettings.RediscoveryInterval > _maxRediscoveryInterval))
            {
                _nwPolicy.oLineFaultDbSettings.RediscoveryInterval = _minRediscoveryInterval;
                DortaTor.A2bSdk.Utility.MessageBox.Show("Rediscovery Interval value can be in between 50 and 5000 ms. \nRediscovery Interval value increased to 50 ms.", sdkEvents);
            }

            // These fault settings are applied after the range checks above, so in both branches
            // below they override whatever those checks left.
            if (_nwPolicy.oLineFaultDbSettings.bEnablePostDiscFaultDiag == true)
            {
                if (_nwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault == false)
                {
                    // With post-discovery diagnosis on but automatic rediscovery off, partial
                    // discovery is disabled and attempts and interval take the fixed values 0 and
                    // 100.
                    _nwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery = false;
                    _nwPolicy.oLineFaultDbSettings.nNumAttemptsCritical = 0;
                    _nwPolicy.oLineFaultDbSettings.RediscoveryInterval = 100;
                }
            }
            else
            {
                // With post-discovery diagnosis off, automatic rediscovery is also cleared, along
                // with the same fixed values as the branch above.
                _nwPolicy.oLineFaultDbSettings.bAutoDiscoveryOnPDFault = false;
                _nwPolicy.oLineFaultDbSettings.CanPerformPartialDiscovery = false;
                _nwPolicy.oLineFaultDbSettings.nNumAttemptsCritical = 0;
                _nwPolicy.oLineFaultDbSettings.RediscoveryInterval = 100;
            }

            //Debug settings validation
            if (false == _nwPolicy.oStackDebug.bTrace)
            {
                // When tracing is off, every level and domain entry is cleared so none stays
                // selected.
                for (uint i = 0; i < _nwPolicy.oStackDebug.TraceLevel.Length; i++)
                {
                    _nwPolicy.oStackDebug.TraceLevel[i] = false;
                }

                for (uint i = 0; i < _nwPolicy.oStackDebug.TraceDomain.Length; i++)
                {
                    _nwPolicy.oStackDebug.TraceDomain[i] = false;
                }
            }

            // Advance discovery validation
            if (_nwPolicy.DsvryMode == DortaTor.A2bSdk.Api.ADI_A2B_DISCOVERY_MODE.A2B_ADVANCED_DISCOVERY && false == _nwPolicy.bNwContainsChironsMain)
            {
                // Advanced mode needs bNwContainsChironsMain; without it the mode falls back to
                // simple and a message is shown.
                _nwPolicy.DsvryMode = DortaTor.A2bSdk.Api.ADI_A2B_DISCOVERY_MODE.A2B_SIMPLE_DISCOVERY;
                DortaTor.A2bSdk.Utility.MessageBox.Show("Advanced Discovery Mode is not supported in chains that does not contain any Chiron Main devices. \n \nAdvanced Discovery Mode has been set to Simple Discovery Mode.", sdkEvents);
            }

            // Modified Mode Validation
            if (_nwPolicy.DsvryMode == DortaTor.A2bSdk.Api.ADI_A2B_DISCOVERY_MODE.A2B_OPTIMIZED_DISCOVERY || _nwPolicy.DsvryMode == DortaTor.A2bSdk.Api.ADI_A2B_DISCOVERY_MODE.A2B_MODIFIED_DISCOVERY)
            {
                // Falls back to simple mode only when all of these hold: the mode is optimized or
                // modified, a Plutus main is present, no LPS is connected to the main, and
                // PwrMainVin is below 6.5; for example 5.0 switches mode, 12.0 keeps it.
                if (true == _nwPolicy.bNwContainsPlutusMain && false == _nwPolicy.bNwLpsConnectedToMain)
                {
                    if (_nwPolicy.PwrMainVin < 6.5)
                    {
                        _nwPolicy.DsvryMode = DortaTor.A2bSdk.Api.ADI_A2B_DISCOVERY_MODE.A2B_SIMPLE_DISCOVERY;
                        DortaTor.A2bSdk.Utility.MessageBox.Show("To use Modified A2B or Optimized A2B mode, LPS either needs to be connected to Plutus or enable Power Main. \n \nModified A2B or Optimized A2B mode has been set to Simple A2B mode.", sdkEvents);
                    }
                }
            }

        }

        /// <summary>
        /// Function to control re-discovery on fault triggers
        /// </summary>
        void SetRediscoveryWaitTime()
        {
            // Chooses 250 when the high-power flag is set and 25 otherwise; both are within the
            // 999 upper limit used in ValidateDiscoveryPolicy.
            if (_nwPolicy.IsHighPowerRediscoveryWaitTime)
            {
                _nwPolicy.RediscoveryWaitTimeInMilliSeconds = 250;
            }
            else
            {
                _nwPolicy.RediscoveryWaitTimeInMilliSeconds = 25;
            }
        }
        #endregion
    }
}
