/*
 * View model for a bit-error-rate test panel: it holds the settings a view binds to (check boxes,
 * numeric ranges, combo box items, results text and chart series) and raises PropertyChanged for
 * most of them. A few setters also switch related enable flags, so one check box can turn another
 * control on or off. The owner is expected to assign NodeNames first, which builds the node list
 * and one chart series per node. Then each non-null BertCalcResult assignment appends a text block
 * per node to TxtBERTResults and one point per node to the series, and it can start a background
 * beep loop when a node reports errors. Setting BertCalcStart to true empties the text and the
 * points and makes the next result print the explanatory note header again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using LiveCharts;
using LiveCharts.Wpf;
using System.Windows.Media;
using DortaTor.A2bSdk.Api;
using DortaTor.Plugins.SigmaStudioControls.Properties;

namespace DortaTor.Plugins.SigmaStudioControls.Channels.A2B
{
    // The transceiver plug-ins (referenced for AssignTabInfo) declare the namespace DortaTor.Plugins.Resources, which
    // would otherwise hide this assembly's own table.
    using Resources = DortaTor.Plugins.SigmaStudioControls.Properties.Resources;

    /// <summary>
    /// Bindable state for the test panel; all notifications go through the hand-written
    /// PropertyChanged accessors and NotifyPropertyChange below.
    /// </summary>
    public class BertCalViewModel : INotifyPropertyChanged
    {
        #region Member Variables            
        /// <summary>
        /// Backing delegate for the PropertyChanged event. The add and remove accessors change it
        /// only through compare-and-swap, and NotifyPropertyChange invokes it.
        /// </summary>
        PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Tooltip text kept as a plain internal field rather than a property, so changing it
        /// raises no notification.
        /// </summary>
        internal String Bert_RunBtnTooltip = "This starts BER test";
        #endregion

        #region Constructor

        /// <summary>
        /// Sets the starting values of the panel. No handler can be attached while the constructor
        /// runs, so every NotifyPropertyChange call made here goes nowhere and only the stored
        /// values matter.
        /// </summary>
        public BertCalViewModel()
        {

            //CheckBox enable
            EnblBitStreamRDO = true;
            // Only the pseudo-random choice is set; BertCalcRdoAudio keeps its default of false.
            BertCalcRdoPseudoRandom = true;
            EnblNodetoNodeChecking = true;
            BertCalcEnablePrbsNodetoNodeChecking = true;
            EnblBERTCheckbox = true;
            BertCalcEnableDCRCERR = true;
            BertCalcEnableICRCERR = true;
            // Each numeric setting comes as a group of value, minimum, maximum and step. Here the
            // update rate starts at 2 within 1..30 in steps of 1. The setters clamp nothing; the
            // limits are only published for binding.
            CntDisplayUpdateRate = 2;
            CntDisplayUpdateRateMin = 1;
            CntDisplayUpdateRateMax = 30;
            CntDisplayUpdateRateRes = 1;
            // Auto-reset interval starts at 2 within 1..100. BertCalcEnableAutoReset is not
            // assigned here, so it stays false even though the interval control below starts out
            // enabled.
            BertCalcAutoResetInterval = 2;
            CntAutoResetIntervalMin = 1;
            CntAutoResetIntervalMax = 100;
            CntAutoResetIntervalRes = 1;
            // Frequency that PlayErrorTone copies into the shared freq field and passes to
            // Console.Beep as hertz. It starts at 1000 within 20..20000 in steps of 10.
            CntFrequency = 1000;
            CntFrequencyMin = 20;
            CntFrequencyMax = 20000;
            CntFrequencyRes = 10;
            // Beep duration in seconds; PlayErrorTone multiplies it by 1000, so 1 becomes 1000 ms
            // and the 0.5 step gives 500 ms steps.
            CntDuration = 1;
            CntDurationMin = 0.5;
            CntDurationMax = 10;
            CntDurationRes = 0.5;
            EnblBeepOnBitError = true;
            EnblShowErrorDiff = true;
            EnblAutoResetInterval = true;
            // Going through the property also runs ChkBeepOnBitErrorchange, which already sets
            // EnblIfBeepOnBitError to true.
            ChkBeepOnBitError = true;
            EnblCntAutoResetInterval = true;
            EnblIfBeepOnBitError = true;

            // Graph mode choices. AddChartData compares SItemGraphDisplay by string equality with
            // the bit-error-count item; any other value plots the ratio.
            CmbGraphDisplay = new ObservableCollection<string>
            {
                Resources.BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM,
                Resources.BERT_GRAPH_BITERRRATIO_COMBOBOX_ITEM
            };
            SItemGraphDisplay = Resources.BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM;

            // Created here so the collection exists before NodeNames can be assigned, because that
            // setter clears and refills it in place.
            CmbSelectNode = new ObservableCollection<string>
            {
                Resources.BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM,
                Resources.BERT_GRAPH_SELECTALLNODE_COMBOBOX_ITEM
            };
            // Starts on the all-nodes entry, one of the two fixed items the NodeNames setter
            // always puts back first.
            SItemSelectNode = Resources.BERT_GRAPH_SELECTALLNODE_COMBOBOX_ITEM;

            // Repeats several assignments made above with the same values; the final state is the
            // same as after the first assignment.
            EnblBERTCheckbox = true;
            EnblNodetoNodeChecking = true;
            EnblIfBeepOnBitError = true;
            EnblBitStreamRDO = true;
            EnblShowErrorDiff = true;
            EnblCntAutoResetInterval = true;
            EnblIfBeepOnBitError = true;
            EnblBeepOnBitError = true;
            // Both start out true. They only become mutually exclusive once
            // BertCalcAutoGenerateBusErrors is assigned and its helper runs.
            EnblAutoGenerateBusErrors = true;
            EnblGenerateButton = true;

            // Trigger - time Settings
            CntTimeMin = 1.00;
            CntTimeMax = 999;
            CntTimeRes = 1;
            BertCalcTriggerTimeInterval = 1;
            EnNuTriggertime = true;
            BertCalcRdBtnTriggerTime = true;
            // Run text matches the not-running state; the BertCalcRun setter switches it between
            // the run and stop texts later.
            BertRunBtnText = Resources.BERT_BERT_RUN_BUTTON_TEXT;
            // BertCalcLinkStatus has a plain setter, so this only stores true.
            BertCalcLinkStatus = true;
            // Step 1 is also what Clear and ItemChecked use for short series.
            XAxisStep = 1;

        }
        #endregion

        #region Set and Get
        /// <summary>
        /// Event accessors that update the shared delegate without a lock, so handlers can be
        /// attached or detached from several threads without losing one another's changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Snapshot of the current invocation list; the combined delegate is built from
                // this snapshot, never from the live field.
                PropertyChangedEventHandler oldHandler = propertyChanged;
                PropertyChangedEventHandler newHandler =
                    (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                // CompareExchange stores newHandler only if the field still holds oldHandler. It
                // returns what was there, so a different value means another thread changed the
                // list in between.
                while (Interlocked.CompareExchange
                            (ref propertyChanged, newHandler, oldHandler) !=
                    oldHandler)
                {
                    // Retry with the fresh list. Combining against the stale snapshot would drop
                    // the other thread's handler.
                    oldHandler = propertyChanged;
                    newHandler = (PropertyChangedEventHandler)
                        Delegate.Combine(oldHandler, value);
                }
            }
            // Same compare-and-swap retry as add, but with Delegate.Remove. Removing a handler
            // that is not attached leaves the list unchanged.
            remove
            {
                PropertyChangedEventHandler oldHandler = propertyChanged;
                PropertyChangedEventHandler newHandler =
                    (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                // Loop exits once the field still equals the snapshot the removal was computed
                // from.
                while (Interlocked.CompareExchange
                            (ref propertyChanged, newHandler, oldHandler) !=
                    oldHandler)
                {
                    oldHandler = propertyChanged;
                    newHandler = (PropertyChangedEventHandler)
                        Delegate.Remove(oldHandler, value);
                }
            }
        }      

        /// <summary>
        /// Raises PropertyChanged for the given name on the calling thread; with no handlers
        /// attached it does nothing. Callers pass the property name as a literal string, so a
        /// renamed property also needs its string changed.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this,
                                new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Chart axis title. AddChartData sets it to the count or the ratio label on every node it
        /// processes.
        /// </summary>
        private string _YAxisTitle;
        /// <summary>
        /// Get/Set The Graph yaxis title
        /// </summary>
        public string YAxisTitle
        {
            get
            {
                return _YAxisTitle;
            }
            set
            {
                _YAxisTitle = value;
                NotifyPropertyChange("YAxisTitle");
            }
        }

        /// <summary>
        /// One LineSeries per node, indexed by node number. AddChartData writes node cnt into
        /// SeriesCollection[cnt], and ItemChecked sizes the X step from series 0.
        /// </summary>
        private SeriesCollection _seriesCollection;
        /// <summary>
        /// Get/Set the Seriescollection chartvalues
        /// </summary>
        public SeriesCollection SeriesCollection
        {
            get
            {
                return _seriesCollection;
            }
            set
            {
                _seriesCollection = value;
                NotifyPropertyChange("SeriesCollection");
            }
        }

        /// <summary>
        /// Assigning a non-null dictionary rebuilds both CmbSelectNode and the chart series. Only
        /// its Count is used; the names stored in it are never read.
        /// </summary>
        private Dictionary<int, string> _nodenames;
        /// <summary>
        /// Get/Set the Nodenames based on Number of nodes
        /// </summary>
        public Dictionary<int, string> NodeNames
        {
            get
            {
                return _nodenames;
            }
            set
            {
                _nodenames = value;
                // A null assignment is stored but leaves the combo items and the series as they
                // were.
                if (_nodenames != null)
                {
                    // Clears and refills the existing collection instead of replacing it, so the
                    // view bound to CmbSelectNode keeps the same instance.
                    CmbSelectNode.Clear();
                    CmbSelectNode.Add(Resources.BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM);
                    CmbSelectNode.Add(Resources.BERT_GRAPH_SELECTALLNODE_COMBOBOX_ITEM);
                    // Replaces the series collection with a single first series; the loop below
                    // appends the rest.
                    Chartdata();
                    // Adds Count - 1 series and names, so the first series from Chartdata plus
                    // these gives Count series. For example, Count 3 adds series and items
                    // MASTER_NODE+0 and MASTER_NODE+1. The comparison of a uint with an int is
                    // done as long, so Count 0 gives -1 and the loop does not run.
                    for (uint i = 0; i < (_nodenames.Count) - 1; i++)
                    {
                        // A new empty series per node; a null PointGeometry draws the line without
                        // point markers.
                        SeriesCollection.Add(new LineSeries
                        {
                            Title = Resources.MASTER_NODE + i,
                            Values = new ChartValues<double>(),
                            PointGeometry = null
                        });
                        // Node entry shown in the selection list; concatenation puts the loop
                        // index after the resource text.
                        CmbSelectNode.Add(Resources.MASTER_NODE + i);
                    }
                    // The list always ends with this all item, after the per-node entries.
                    CmbSelectNode.Add(Resources.BERT_GRAPH_SELECTNODE_COMBOBOX_ITEM_ALL);
                }
            }
        }

        /// <summary>
        /// Label formatter for the Y axis. Its setter raises no notification, and nothing in this
        /// class assigns or reads it.
        /// </summary>
        private Func<double, string> _YFormatter;
        /// <summary>
        /// Get/Set the YFormatter based on Graph Display Enum
        /// </summary>
        public Func<double, string> YFormatter
        {
            get
            {
                return _YFormatter;
            }
            set
            {
                _YFormatter = value;
            }
        }

        /// <summary>
        /// Builds a new collection holding one empty series titled with the all-nodes item. It
        /// becomes series 0, which AddChartData fills with node 0 and ItemChecked measures.
        /// </summary>
        public void Chartdata()
        {
            var SeriesCollectionVariable = new SeriesCollection
                            {
                                new LineSeries
                                    {
                                        Title = Resources.BERT_GRAPH_SELECTALLNODE_COMBOBOX_ITEM,
                                        Values = new ChartValues<double>(),
                                        PointGeometry = null
                                    }
                            };

            // Assigned through the property so bound charts are notified of the new instance;
            // previously plotted points are dropped with the old collection.
            SeriesCollection = SeriesCollectionVariable;
        }

        /// <summary>
        /// Plain enable flag for the bit error rate section; this class only stores it and
        /// notifies.
        /// </summary>
        private bool _EnblBitErrorRate_section;
        /// <summary>
        /// Get/Set the enblBitErrorRate_section enable /Disable 
        /// </summary>
        public bool EnblBitErrorRate_section
        {
            get
            {
                return _EnblBitErrorRate_section;
            }
            set
            {
                _EnblBitErrorRate_section = value;
                NotifyPropertyChange("EnblBitErrorRate_section");
            }
        }

        /// <summary>
        /// Enable flags such as this one only store their value and notify; nothing else in this
        /// class reads them.
        /// </summary>
        private bool _EnblBitStreamRDO;
        /// <summary>
        /// Get/Set the Enable /Disable default Enable(This property binded)
        /// </summary>
        public bool EnblBitStreamRDO
        {
            get
            {
                return _EnblBitStreamRDO;
            }
            set
            {
                _EnblBitStreamRDO = value;
                NotifyPropertyChange("EnblBitStreamRDO");
            }
        }

        private bool _BertCalcRdoPseudoRandom;
        /// <summary>
        /// Get/Set the Enable /Disable default Enable(This property binded)
        /// </summary>
        public bool BertCalcRdoPseudoRandom
        {
            get
            {
                return _BertCalcRdoPseudoRandom;
            }
            set
            {
                _BertCalcRdoPseudoRandom = value;
                NotifyPropertyChange("BertCalcRdoPseudoRandom");
            }
        }

        /// <summary>
        /// Stays false unless the view sets it; nothing here reads it.
        /// </summary>
        private bool _BertCalcRdoAudio;
        /// <summary>
        /// Get/Set the Enable /Disable default Enable(This property binded)
        /// </summary>
        public bool BertCalcRdoAudio
        {
            get
            {
                return _BertCalcRdoAudio;
            }
            set
            {
                _BertCalcRdoAudio = value;
                NotifyPropertyChange("BertCalcRdoAudio");
            }
        }

        private bool _EnblNodetoNodeChecking;
        /// <summary>
        /// Get/Set the Enable /Disable Node-Node checking(This property binded)
        /// </summary>
        public bool EnblNodetoNodeChecking
        {
            get
            {
                return _EnblNodetoNodeChecking;
            }
            set
            {
                _EnblNodetoNodeChecking = value;
                NotifyPropertyChange("EnblNodetoNodeChecking");
            }
        }

        private bool _BertCalcEnablePrbsNodetoNodeChecking;
        /// <summary>
        /// Get/Set the Enable /Disable  Node-Node checking(This property binded)
        /// </summary>
        public bool BertCalcEnablePrbsNodetoNodeChecking
        {
            get
            {
                return _BertCalcEnablePrbsNodetoNodeChecking;
            }
            set
            {
                _BertCalcEnablePrbsNodetoNodeChecking = value;
                NotifyPropertyChange("BertCalcEnablePrbsNodetoNodeChecking");
            }
        }

        private bool _EnblBERTCheckbox;
        /// <summary>
        /// Get/Set the Enable /Disable Node BERT Check box(This property binded)
        /// </summary>
        public bool EnblBERTCheckbox
        {
            get
            {
                return _EnblBERTCheckbox;
            }
            set
            {
                _EnblBERTCheckbox = value;
                NotifyPropertyChange("EnblBERTCheckbox");
            }
        }

        private bool _BertCalcEnableDCRCERR;
        /// <summary>
        /// Get/Set the Enable /Disable Node DCRCERR (This property binded)
        /// </summary>
        public bool BertCalcEnableDCRCERR
        {
            get
            {
                return _BertCalcEnableDCRCERR;
            }
            set
            {
                _BertCalcEnableDCRCERR = value;
                NotifyPropertyChange("BertCalcEnableDCRCERR");
            }
        }

        private bool _BertCalcEnableICRCERR;
        /// <summary>
        /// Get/Set the Enable /Disable Node ICRCERR(This property binded)
        /// </summary>
        public bool BertCalcEnableICRCERR
        {
            get
            {
                return _BertCalcEnableICRCERR;
            }
            set
            {
                _BertCalcEnableICRCERR = value;
                NotifyPropertyChange("BertCalcEnableICRCERR");
            }
        }

        private bool _BertCalcEnableDDERR;
        /// <summary>
        /// Get/Set the Enable /Disable Node DDERR(This property binded)
        /// </summary>
        public bool BertCalcEnableDDERR
        {
            get
            {
                return _BertCalcEnableDDERR;
            }
            set
            {
                _BertCalcEnableDDERR = value;
                NotifyPropertyChange("BertCalcEnableDDERR");
            }
        }

        private bool _BertCalcEnableDPERR;
        /// <summary>
        /// Get/Set the Enable /Disable Node DPERR(This property binded)
        /// </summary>
        public bool BertCalcEnableDPERR
        {
            get
            {
                return _BertCalcEnableDPERR;
            }
            set
            {
                _BertCalcEnableDPERR = value;
                NotifyPropertyChange("BertCalcEnableDPERR");
            }
        }

        /// <summary>
        /// Besides notifying, the setter keeps EnblCntAutoResetInterval equal to this value through
        /// BertCalcAutoReset.
        /// </summary>
        private bool _BertCalcEnableAutoReset;
        /// <summary>
        /// Get/Set the Enable /Disable AutoReset(This property binded)
        /// </summary>
        public bool BertCalcEnableAutoReset
        {
            get
            {
                return _BertCalcEnableAutoReset;
            }
            set
            {
                _BertCalcEnableAutoReset = value;
                NotifyPropertyChange("BertCalcEnableAutoReset");
                // Runs after the notification, so a handler reacting to the check box still sees
                // the old interval enable state.
                BertCalcAutoReset();
            }
        }

        private bool _EnblAutoResetInterval;
        /// <summary>
        /// Get/Set the Enable /Disable AutoReset interval(This property binded)
        /// </summary>
        public bool EnblAutoResetInterval
        {
            get
            {
                return _EnblAutoResetInterval;
            }
            set
            {
                _EnblAutoResetInterval = value;
                NotifyPropertyChange("EnblAutoResetInterval");
            }
        }

        /// <summary>
        /// Plain enable flag; this class only stores it and notifies.
        /// </summary>
        private bool _EnblShowErrorDiff;
        /// <summary>
        /// Get/Set the Enable /Disable  "Beep on Bit Error. Play sound"(This property binded)
        /// </summary>
        public bool EnblShowErrorDiff
        {
            get
            {
                return _EnblShowErrorDiff;
            }
            set
            {
                _EnblShowErrorDiff = value;
                NotifyPropertyChange("EnblShowErrorDiff");
            }
        }

        /// <summary>
        /// Stored and notified only; AddChartData's text and plot do not depend on it.
        /// </summary>
        private bool _BertCalcEnableShowErrorDiff;
        /// <summary>
        /// Get/Set the Enable /Disable "Show errors without bit error rate in Percentage".
        /// </summary>
        public bool BertCalcEnableShowErrorDiff
        {
            get
            {
                return _BertCalcEnableShowErrorDiff;
            }
            set
            {
                _BertCalcEnableShowErrorDiff = value;
                NotifyPropertyChange("BertCalcEnableShowErrorDiff");
            }
        }

        private bool _EnblBeepOnBitError;
        /// <summary>
        /// Get/Set the Enable /Disable  "Beep on Bit Error rate"(This property binded)
        /// </summary>
        public bool EnblBeepOnBitError
        {
            get
            {
                return _EnblBeepOnBitError;
            }
            set
            {
                _EnblBeepOnBitError = value;
                NotifyPropertyChange("EnblBeepOnBitError");
            }
        }

        /// <summary>
        /// Beep switch read by PlayErrorTone each time a node reports errors. Its setter mirrors
        /// the value into EnblIfBeepOnBitError.
        /// </summary>
        private bool _ChkBeepOnBitError;
        /// <summary>
        /// Get/Set the Enable /Disable  "Beep on Bit Error rate"(This property binded)
        /// </summary>
        public bool ChkBeepOnBitError
        {
            get
            {
                return _ChkBeepOnBitError;
            }
            set
            {
                _ChkBeepOnBitError = value;
                NotifyPropertyChange("ChkBeepOnBitError");
                // Unchecking does not stop a running beep thread by itself; that happens on the
                // next PlayErrorTone call or when bPlaySoundOnBitError turns false.
                ChkBeepOnBitErrorchange();
            }
        }

        private bool _EnblCntAutoResetInterval;
        /// <summary>
        /// Get/Set the Enable /Disable AutoReset interval(This property binded)
        /// </summary>
        public bool EnblCntAutoResetInterval
        {
            get
            {
                return _EnblCntAutoResetInterval;
            }
            set
            {
                _EnblCntAutoResetInterval = value;
                NotifyPropertyChange("EnblCntAutoResetInterval");
            }
        }

        /// <summary>
        /// Driven only by ChkBeepOnBitError through ChkBeepOnBitErrorchange, apart from the
        /// constructor.
        /// </summary>
        private bool _EnblIfBeepOnBitError;
        /// <summary>
        /// Get/Set the Enable /Disable AutoReset interval(This property binded)
        /// </summary>
        public bool EnblIfBeepOnBitError
        {
            get
            {
                return _EnblIfBeepOnBitError;
            }
            set
            {
                _EnblIfBeepOnBitError = value;
                NotifyPropertyChange("EnblIfBeepOnBitError");
            }
        }

        /// <summary>
        /// Update rate value published for binding; no timer in this class reads it.
        /// </summary>
        private int _CntDisplayUpdateRate;
        /// <summary>
        /// Get/Set the Display CntDisplayUpdateRate (This property binded)
        /// </summary>
        public int CntDisplayUpdateRate
        {
            get
            {
                return _CntDisplayUpdateRate;
            }
            set
            {
                _CntDisplayUpdateRate = value;
                NotifyPropertyChange("CntDisplayUpdateRate");
            }
        }

        private int _CntDisplayUpdateRateMin;
        /// <summary>
        /// Get/Set the CntDisplayUpdateRateMin (This property binded)
        /// </summary>
        public int CntDisplayUpdateRateMin
        {
            get
            {
                return _CntDisplayUpdateRateMin;
            }
            set
            {
                _CntDisplayUpdateRateMin = value;
                // Notify the property changed.
                NotifyPropertyChange("CntDisplayUpdateRateMin");
            }
        }

        private int _CntDisplayUpdateRateMax;
        /// <summary>
        /// Get/Set the CntDisplayUpdateRateMax (This property binded)
        /// </summary>
        public int CntDisplayUpdateRateMax
        {
            get
            {
                return _CntDisplayUpdateRateMax;
            }
            set
            {
                _CntDisplayUpdateRateMax = value;
                // Notify the property changed.
                NotifyPropertyChange("CntDisplayUpdateRateMax");
            }
        }

        private int _CntDisplayUpdateRateRes;
        /// <summary>
        /// Get/Set the CntDisplayUpdateRateRes (This property binded)
        /// </summary>
        public int CntDisplayUpdateRateRes
        {
            get
            {
                return _CntDisplayUpdateRateRes;
            }
            set
            {
                _CntDisplayUpdateRateRes = value;
                // Notify the property changed.
                NotifyPropertyChange("CntDisplayUpdateRateRes");
            }
        }

        /// <summary>
        /// Interval value published for binding; this class does not run any reset on it.
        /// </summary>
        private int _BertCalcAutoResetInterval;
        /// <summary>
        /// Get/Set the Display BertCalcAutoResetInterval (This property binded)
        /// </summary>
        public int BertCalcAutoResetInterval
        {
            get
            {
                return _BertCalcAutoResetInterval;
            }
            set
            {
                _BertCalcAutoResetInterval = value;
                NotifyPropertyChange("BertCalcAutoResetInterval");
            }
        }

        private int _CntAutoResetIntervalMin;
        /// <summary>
        /// Get/Set the CntAutoResetIntervalMin (This property binded)
        /// </summary>
        public int CntAutoResetIntervalMin
        {
            get
            {
                return _CntAutoResetIntervalMin;
            }
            set
            {
                _CntAutoResetIntervalMin = value;
                // Notify the property changed.
                NotifyPropertyChange("CntAutoResetIntervalMin");
            }
        }

        private int _CntAutoResetIntervalMax;
        /// <summary>
        /// Get/Set the CntAutoResetIntervalMax (This property binded)
        /// </summary>
        public int CntAutoResetIntervalMax
        {
            get
            {
                return _CntAutoResetIntervalMax;
            }
            set
            {
                _CntAutoResetIntervalMax = value;
                // Notify the property changed.
                NotifyPropertyChange("CntAutoResetIntervalMax");
            }
        }

        private int _CntAutoResetIntervalRes;
        /// <summary>
        /// Get/Set the CntAutoResetIntervalRes (This property binded)
        /// </summary>
        public int CntAutoResetIntervalRes
        {
            get
            {
                return _CntAutoResetIntervalRes;
            }
            set
            {
                _CntAutoResetIntervalRes = value;
                // Notify the property changed.
                NotifyPropertyChange("CntAutoResetIntervalRes");
            }
        }

        /// <summary>
        /// Read by PlayErrorTone only when an error is found, so a change takes effect at the next
        /// error, not in a beep loop already running.
        /// </summary>
        private int _CntFrequency;
        /// <summary>
        /// Get/Set the Display CntFrequency (This property binded)
        /// </summary>
        public int CntFrequency
        {
            get
            {
                return _CntFrequency;
            }
            set
            {
                _CntFrequency = value;
                NotifyPropertyChange("CntFrequency");
            }
        }

        private int _CntFrequencyMin;
        /// <summary>
        /// Get/Set the CntFrequencyMin (This property binded)
        /// </summary>
        public int CntFrequencyMin
        {
            get
            {
                return _CntFrequencyMin;
            }
            set
            {
                _CntFrequencyMin = value;
                // Notify the property changed.
                NotifyPropertyChange("CntFrequencyMin");
            }
        }

        private int _CntFrequencyMax;
        /// <summary>
        /// Get/Set the CntFrequencyMax (This property binded)
        /// </summary>
        public int CntFrequencyMax
        {
            get
            {
                return _CntFrequencyMax;
            }
            set
            {
                _CntFrequencyMax = value;
                // Notify the property changed.
                NotifyPropertyChange("CntFrequencyMax");
            }
        }

        private int _CntFrequencyRes;
        /// <summary>
        /// Get/Set the CntFrequencyRes (This property binded)
        /// </summary>
        public int CntFrequencyRes
        {
            get
            {
                return _CntFrequencyRes;
            }
            set
            {
                _CntFrequencyRes = value;
                // Notify the property changed.
                NotifyPropertyChange("CntFrequencyRes");
            }
        }

        /// <summary>
        /// Seconds, turned into milliseconds by PlayErrorTone, and read at the same time as
        /// CntFrequency.
        /// </summary>
        private double _CntDuration;
        /// <summary>
        /// Get/Set the Display CntDuration (This property binded)
        /// </summary>
        public double CntDuration
        {
            get
            {
                return _CntDuration;
            }
            set
            {
                _CntDuration = value;
                NotifyPropertyChange("CntDuration");
            }
        }

        private double _CntDurationMin;
        ///  <summary>
        /// /  Get/Set the DurationMin (This property binded)
        /// </summary>
        public double CntDurationMin
        {
            get
            {
                return _CntDurationMin;
            }
            set
            {
                _CntDurationMin = value;
                // Notify the property changed.
                NotifyPropertyChange("CntDurationMin");
            }
        }

        private double _CntDurationMax;
        /// <summary>
        /// Get/Set the CntDurationMax (This property binded)
        /// </summary>
        public double CntDurationMax
        {
            get
            {
                return _CntDurationMax;
            }
            set
            {
                _CntDurationMax = value;
                // Notify the property changed.
                NotifyPropertyChange("CntDurationMax");
            }
        }

        private double _CntDurationRes;
        /// <summary>
        /// Get/Set the CntDurationRes (This property binded)
        /// </summary>
        public double CntDurationRes
        {
            get
            {
                return _CntDurationRes;
            }
            set
            {
                _CntDurationRes = value;
                // Notify the property changed.
                NotifyPropertyChange("CntDurationRes");
            }
        }

        private ObservableCollection<string> _CmbGraphDisplay;
        /// <summary>
        /// Get/Set the Graph Display (This property binded) Bit Error Count , Bit Error Ratio
        /// </summary>
        public ObservableCollection<string> CmbGraphDisplay
        {
            get
            {
                return _CmbGraphDisplay;
            }
            set
            {
                _CmbGraphDisplay = value;
                NotifyPropertyChange("CmbGraphDisplay");
            }
        }

        /// <summary>
        /// Selected graph mode. AddChartData reads it for each node, so changing it mid-run mixes
        /// counts and ratios within the same series.
        /// </summary>
        private string _SItemGraphDisplay;
        /// <summary>
        /// Get/Set the Graph Display Enum (This property binded) Bit Error Count , Bit Error Ratio
        /// </summary>
        public string SItemGraphDisplay
        {
            get
            {
                return _SItemGraphDisplay;
            }
            set
            {
                _SItemGraphDisplay = value;
                NotifyPropertyChange("SItemGraphDisplay");
            }
        }

        private bool _BertCalcRdBtnTriggerTime;
        /// <summary>
        /// /// Get/Set the BertCalcRdBtnTriggerTime radiobutton (This property binded)
        /// </summary>
        public bool BertCalcRdBtnTriggerTime
        {
            get
            {
                return _BertCalcRdBtnTriggerTime;
            }
            set
            {
                _BertCalcRdBtnTriggerTime = value;
                NotifyPropertyChange("BertCalcRdBtnTriggerTime");
            }
        }

        private bool _EnNuTriggertime;
        /// <summary>
        /// Get/Set the EnNuTriggertime enable/disable (This property binded)
        /// </summary>
        public bool EnNuTriggertime
        {
            get
            {
                return _EnNuTriggertime;
            }
            set
            {
                _EnNuTriggertime = value;
                NotifyPropertyChange("EnNuTriggertime");
            }
        }

        /// <summary>
        /// Besides its own setter, this is also re-notified by BertCalcAutoGenerateBusErrors so
        /// views re-read it when auto generation is toggled.
        /// </summary>
        private double _BertCalcTriggerTimeInterval;
        /// <summary>
        /// Get/Set the BertCalcTriggerTimeInterval (This property binded)
        /// </summary>
        public double BertCalcTriggerTimeInterval
        {
            get
            {
                return _BertCalcTriggerTimeInterval;
            }
            set
            {
                _BertCalcTriggerTimeInterval = value;
                NotifyPropertyChange("BertCalcTriggerTimeInterval");
            }
        }

        private double _CntTimeMin;
        /// <summary>
        /// Get/Set the TimeMin (This property binded)
        /// </summary>
        public double CntTimeMin
        {
            get
            {
                return _CntTimeMin;
            }
            set
            {
                _CntTimeMin = value;
                // Notify the property changed.
                NotifyPropertyChange("CntTimeMin");
            }
        }

        private double _CntTimeMax;
        /// <summary>
        /// Get/Set the CntTimeMax (This property binded)
        /// </summary>
        public double CntTimeMax
        {
            get
            {
                return _CntTimeMax;
            }
            set
            {
                _CntTimeMax = value;
                // Notify the property changed.
                NotifyPropertyChange("CntTimeMax");
            }
        }

        private double _CntTimeRes;
        /// <summary>
        /// Get/Set the TimeMax (This property binded)
        /// </summary>
        public double CntTimeRes
        {
            get
            {
                return _CntTimeRes;
            }
            set
            {
                _CntTimeRes = value;
                // Notify the property changed.
                NotifyPropertyChange("CntTimeRes");
            }
        }

        private bool _EnblAutoGenerateBusErrors;
        /// <summary>
        /// /// Get/Set the EnblAutoGenerateBusErrors checkbox (This property binded)
        /// </summary>
        public bool EnblAutoGenerateBusErrors
        {
            get
            {
                return _EnblAutoGenerateBusErrors;
            }
            set
            {
                _EnblAutoGenerateBusErrors = value;
                NotifyPropertyChange("EnblAutoGenerateBusErrors");
            }
        }

        /// <summary>
        /// Toggling auto generation switches the two generate-related enable flags through
        /// BertCalcAutoGenerateBusErrorschange.
        /// </summary>
        private bool _BertCalcAutoGenerateBusErrors;
        /// <summary>
        /// /// Get/Set the BertCalcAutoGenerateBusErrors (This property binded)
        /// </summary>
        public bool BertCalcAutoGenerateBusErrors
        {
            get
            {
                return _BertCalcAutoGenerateBusErrors;
            }
            set
            {
                _BertCalcAutoGenerateBusErrors = value;
                NotifyPropertyChange("BertCalcAutoGenerateBusErrors");
                // Runs after this property's own notification, so dependents are updated after the
                // view has seen the new check state.
                BertCalcAutoGenerateBusErrorschange();
                // Raised without changing the interval value; bound views only re-read it.
                NotifyPropertyChange("BertCalcTriggerTimeInterval");
            }
        }

        /// <summary>
        /// Set only by BertCalcAutoGenerateBusErrorschange, always to the opposite of
        /// EnblGenerateButton.
        /// </summary>
        private bool _EnblIfAutoGenerateBusErrors;
        /// <summary>
        /// /// Get/Set the EnblIfAutoGenerateBusErrors (This property binded)
        /// </summary>
        public bool EnblIfAutoGenerateBusErrors
        {
            get
            {
                return _EnblIfAutoGenerateBusErrors;
            }
            set
            {
                _EnblIfAutoGenerateBusErrors = value;
                NotifyPropertyChange("EnblIfAutoGenerateBusErrors");
            }
        }

        private bool _EnblGenerateButton;
        /// <summary>
        /// /// Get/Set the EnblGenerateButton (This property binded)
        /// </summary>
        public bool EnblGenerateButton
        {
            get
            {
                return _EnblGenerateButton;
            }
            set
            {
                _EnblGenerateButton = value;
                NotifyPropertyChange("EnblGenerateButton");
            }
        }

        private bool _BertCalcGenDCRCERR;
        /// <summary>
        ///  Get/Set the BertCalcGenDCRCERR (This property binded)
        /// </summary>
        public bool BertCalcGenDCRCERR
        {
            get
            {
                return _BertCalcGenDCRCERR;
            }
            set
            {
                _BertCalcGenDCRCERR = value;
                NotifyPropertyChange("BertCalcGenDCRCERR");
            }
        }

        private bool _BertCalcGenICRCERR;
        /// <summary>
        /// Get/Set the BertCalcGenICRCERR (This property binded)
        /// </summary>
        public bool BertCalcGenICRCERR
        {
            get
            {
                return _BertCalcGenICRCERR;
            }
            set
            {
                _BertCalcGenICRCERR = value;
                NotifyPropertyChange("BertCalcGenICRCERR");
            }
        }

        private bool _BertCalcGenDDERR;
        /// <summary>
        /// Get/Set the BertCalcGenDDERR (This property binded)
        /// </summary>
        public bool BertCalcGenDDERR
        {
            get
            {
                return _BertCalcGenDDERR;
            }
            set
            {
                _BertCalcGenDDERR = value;
                NotifyPropertyChange("BertCalcGenDDERR");
            }
        }

        private bool _BertCalcGenDPERR;
        /// <summary>
        /// Get/Set the BertCalcGenDPERR (This property binded)
        /// </summary>
        public bool BertCalcGenDPERR
        {
            get
            {
                return _BertCalcGenDPERR;
            }
            set
            {
                _BertCalcGenDPERR = value;
                NotifyPropertyChange("BertCalcGenDPERR");
            }
        }

        /// <summary>
        /// Node index for error generation, only stored and notified here.
        /// </summary>
        private int _BertCalcGenErrSelNode;
        /// <summary>
        /// Get/Set the BertCalcGenErrSelNode (This property binded)
        /// </summary>
        public int BertCalcGenErrSelNode
        {
            get
            {
                return _BertCalcGenErrSelNode;
            }
            set
            {
                _BertCalcGenErrSelNode = value;
                NotifyPropertyChange("BertCalcGenErrSelNode");
            }
        }

        /// <summary>
        /// Node selection list. After the constructor its items are changed in place by the
        /// NodeNames setter, not replaced.
        /// </summary>
        private ObservableCollection<string> _CmbSelectNode;
        /// <summary>
        /// Get/Set the CmbGraphDisplay (This property binded) SelectNode , All Node
        /// </summary>
        public ObservableCollection<string> CmbSelectNode
        {
            get
            {
                return _CmbSelectNode;
            }
            set
            {
                _CmbSelectNode = value;
                NotifyPropertyChange("CmbSelectNode");
            }
        }

        /// <summary>
        /// Selected node entry, stored and notified only; the chart still gets a point for every
        /// node.
        /// </summary>
        private string _SItemSelectNode;
        /// <summary>
        /// Get/Set the SItemSelectNode (This property binded) SelectNode , All Node
        /// </summary>
        public string SItemSelectNode
        {
            get
            {
                return _SItemSelectNode;
            }
            set
            {
                _SItemSelectNode = value;
                NotifyPropertyChange("SItemSelectNode");
            }
        }

        private bool _BertCalcGenerateError;
        /// <summary>
        //// Get/Set the BertCalcGenerateError (This property binded)
        /// </summary>
        public bool BertCalcGenerateError
        {
            get
            {
                return _BertCalcGenerateError;
            }
            set
            {
                _BertCalcGenerateError = value;
                NotifyPropertyChange("BertCalcGenerateError");
            }
        }

        /// <summary>
        /// Result log. AddChartData appends to it piece by piece, and each += goes through this
        /// setter, so every piece raises its own notification.
        /// </summary>
        private string _TxtBERTResults;
        /// <summary>
        /// Get/Set the TxtBERTResults (This property binded)
        /// </summary>
        public string TxtBERTResults
        {
            get
            {
                return _TxtBERTResults;
            }
            set
            {
                _TxtBERTResults = value;
                NotifyPropertyChange("TxtBERTResults");
            }
        }

        /// <summary>
        /// X axis label step. The setter raises no notification, so a view only sees the new value
        /// when it reads the property again.
        /// </summary>
        private int _XAxisStep;
        /// <summary>
        /// Get/Set the _XAxisStep (This property binded)
        /// </summary>
        public int XAxisStep
        {
            get
            {
                return _XAxisStep;
            }
            set
            {
                _XAxisStep = value;
            }
        }

        /// <summary>
        /// Color for the results text. It is overwritten many times inside AddChartData and raises
        /// no notification; after a call it holds the last node's choice: red if that node had
        /// errors, otherwise blue.
        /// </summary>
        private SolidColorBrush _ResultTextColor;
        /// <summary>
        /// Get/Set the ResultTextColor (This property binded)
        /// </summary>
        public SolidColorBrush ResultTextColor
        {
            get
            {
                return _ResultTextColor;
            }
            set
            {
                _ResultTextColor = value;
            }
        }

        /// <summary>
        /// Latest result set. Assigning a non-null value appends it to the log and the chart
        /// straight away, on the assigning thread.
        /// </summary>
        private A2bBertResults _bertCalcResult;

        /// <summary>
        /// Bert Cal Result
        /// </summary>
        public A2bBertResults BertCalcResult
        {
            get
            {
                return _bertCalcResult;
            }
            set
            {
                _bertCalcResult = value;
                // A null assignment is stored without touching the text or the chart.
                if (_bertCalcResult != null)
                    AddChartData();
            }
        }

        private string _bertRunBtnText;

        /// <summary>
        /// Bert Cal Run Button Text
        /// </summary>
        public string BertRunBtnText
        {
            get
            {
                return _bertRunBtnText;
            }
            set
            {
                _bertRunBtnText = value;
                NotifyPropertyChange("BertRunBtnText");
            }
        }

        /// <summary>
        /// Running state. Only code in this assembly can set it, and each assignment also updates
        /// the run button text.
        /// </summary>
        bool _BertCalcRun;
        /// <summary>
        /// Bert Cal Run
        /// </summary>
        public bool BertCalcRun
        {
            get
            {
                return _BertCalcRun;
            }
            internal set
            {
                _BertCalcRun = value;
                // Picks the stop text while running and the run text otherwise, so the same button
                // starts and stops the test.
                if (_BertCalcRun)
                {
                    BertRunBtnText = Resources.BERT_BERT_STOP_BUTTON_TEXT;
                }
                else
                {
                    BertRunBtnText = Resources.BERT_BERT_RUN_BUTTON_TEXT;
                }

                NotifyPropertyChange("BertCalcRun");
            }
        }

        /// <summary>
        /// Link status flag with a plain setter; it raises no notification.
        /// </summary>
        private bool _BertCalcLinkStatus;
        /// <summary>
        /// Bert Cal LinkStatus
        /// </summary>
        public bool BertCalcLinkStatus
        {
            get { return _BertCalcLinkStatus; }
            set { _BertCalcLinkStatus = value; }
        }

        /// <summary>
        /// Backing field of BertCalcStart despite its name.
        /// </summary>
        private bool _btnClear;

        /// <summary>
        /// Bert Cal Start
        /// </summary>
        public bool BertCalcStart
        {
            get { return _btnClear; }
            // Setting true clears the log and the points; setting false only notifies.
            set
            {
                _btnClear = value;
                NotifyPropertyChange("BertCalcStart");
                // Clear runs after the notification, on the assigning thread.
                if (_btnClear)
                    Clear();
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Change EnblCntAutoResetInterval based on BertCalcEnableAutoReset 
        /// </summary>
        private void BertCalcAutoReset()
        {
            // Copies BertCalcEnableAutoReset into EnblCntAutoResetInterval, so the interval
            // control is enabled exactly when auto reset is checked.
            if (BertCalcEnableAutoReset)
            {
                EnblCntAutoResetInterval = true;
            }
            else
            {
                EnblCntAutoResetInterval = false;
            }
        }

        /// <summary>
        /// Change EnblIfBeepOnBitError based on ChkBeepOnBitError 
        /// </summary>
        private void ChkBeepOnBitErrorchange()
        {
            // Mirrors ChkBeepOnBitError into EnblIfBeepOnBitError so the frequency and duration
            // inputs follow the beep check box.
            if (ChkBeepOnBitError)
            {
                EnblIfBeepOnBitError = true;
            }
            else
            {
                EnblIfBeepOnBitError = false;
            }
        }

        /// <summary>
        /// Change EnblIfAutoGenerateBusErrors & EnblGenerateButton 
        /// </summary>
        private void BertCalcAutoGenerateBusErrorschange()
        {
            // Auto generation on enables the auto options and disables the manual generate button;
            // off does the reverse. The two flags are always opposite after this runs.
            if (BertCalcAutoGenerateBusErrors)
            {
                EnblIfAutoGenerateBusErrors = true;
                EnblGenerateButton = false;
            }
            else
            {
                EnblIfAutoGenerateBusErrors = false;
                EnblGenerateButton = true;
            }
        }

        /// <summary>
        /// Clear the Result text box
        /// </summary>
        private void Clear()
        {
            // Re-arms the note header so the next non-empty result starts with the explanation
            // block again.
            _ResCleanFlag = true;
            TxtBERTResults = string.Empty;
            // Empties each series but keeps the series, so the node-to-index mapping used by
            // AddChartData stays intact. It expects SeriesCollection to have been built through
            // NodeNames or Chartdata, since foreach over null would throw.
            foreach (var series in SeriesCollection)
            {
                series.Values.Clear();
                // Resets the step to 1 to match the now empty series.
                XAxisStep = 1;
            }
        }

        /// <summary>
        /// Get the Data from Native and Update the data 
        /// </summary>
        private void AddChartData()
        {
            // Results with an empty BitErrorCount list add nothing, not even a blank line. The
            // loop below indexes SeriesCollection by node, so it must hold at least NumNodes
            // series, which NodeNames provides when its Count matches NumNodes.
            if (BertCalcResult.BitErrorCount.Count > 0)
            {
                // Blank-line separator appended between blocks.
                string strBERTResults = Environment.NewLine;
                // Only the first result after construction or Clear gets the note header; the flag
                // then stays false until Clear sets it again.
                if (_ResCleanFlag)
                {
                    ResultTextColor = Brushes.Blue;
                    TxtBERTResults += strBERTResults;
                    TxtBERTResults += string.Format(Resources.BERT_NOTE);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BULLET_1);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BULLET_2);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BULLET_3);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BULLET_4);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BULLET_5);
                    _ResCleanFlag = false;
                }
                ResultTextColor = Brushes.Blue;
                TxtBERTResults += strBERTResults;

                // One text block and one chart point per node, from index 0 to NumNodes - 1. The
                // per-node lists in the result are read with the same index.
                for (int cnt = 0; cnt < BertCalcResult.NumNodes; cnt++)
                {
                    // Reset for every node, so the flag ends up reflecting the last node
                    // processed. With counts [5, 0], node 0 turns it on and starts the beep
                    // thread, and node 1 turns it off again, ending the beep loop after its
                    // current tone.
                    bPlaySoundOnBitError = false;
                    // Any nonzero error count for a node triggers the tone handling for that node.
                    if (BertCalcResult.BitErrorCount[cnt] != 0)
                    {
                        bPlaySoundOnBitError = true;
                        PlayErrorTone();
                    }
                    ResultTextColor = Brushes.Black;
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_TIME + "[" + BertCalcResult.Time[cnt] + "]" + Environment.NewLine);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_NODENAME + "[" + BertCalcResult.NodeName[cnt] + "]" + Environment.NewLine);
                    // N0 formats with group separators and no decimals in the current culture,
                    // e.g. 1234567 as 1,234,567 under en-US.
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_ANALYZEBITS + "[" + string.Format("{0:N0}", BertCalcResult.AnalyzedBits[cnt]) + "]" + Environment.NewLine);

                    // Red marks nodes with errors, blue marks clean ones.
                    ResultTextColor = BertCalcResult.BitErrorCount[cnt] != 0 ? Brushes.Red : Brushes.Blue;
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BITERROR_COUNT + "[" + string.Format("{0:N0}", BertCalcResult.BitErrorCount[cnt]) + "]" + Environment.NewLine);
                    TxtBERTResults += string.Format(Resources.BERT_NOTE_BITERROR_RATIO + "[" + BertCalcResult.BitErrorRatio[cnt] + "]" + Environment.NewLine);
                    TxtBERTResults += strBERTResults;

                    // Recomputed per node, so the step follows the point count of series 0 as it
                    // grows.
                    ItemChecked();
                    // Anything other than the count item gives the ratio title, matching the value
                    // choice on the next line.
                    YAxisTitle = this.SItemGraphDisplay == Resources.BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM ? Resources.BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM : Resources.BERT_GRAPH_BITERRRATIO_COMBOBOX_ITEM;

                    // Appends this node's count or ratio, converted to double, as the next point
                    // of series cnt; one result therefore adds one point per node, and the X
                    // position is the result number since the last clear.
                    SeriesCollection[cnt].Values.Add(this.SItemGraphDisplay == Resources.BERT_GRAPH_BITERRCNT_COMBOBOX_ITEM ? (double)BertCalcResult.BitErrorCount[cnt] : (double)BertCalcResult.BitErrorRatio[cnt]);
                }
            }
        }

        /// <summary>
        /// Updat the XAxis step based Chart count 
        /// </summary>
        private void ItemChecked()
        {
            // Picks the label step from the number of points in series 0: for example 10 points
            // give 1, 30 give 2, 75 give 5 and 150 give 10.
            if (SeriesCollection[0].Values.Count < 20)
            {
                XAxisStep = 1;
            }
            else if (SeriesCollection[0].Values.Count > 20 && SeriesCollection[0].Values.Count < 50)
            {
                XAxisStep = 2;
            }
            else if (SeriesCollection[0].Values.Count > 50 && SeriesCollection[0].Values.Count < 100)
            {
                XAxisStep = 5;
            }
            else if (SeriesCollection[0].Values.Count > 100)
            {
                XAxisStep = 10;
            }
        }

        /// <summary>
        /// Play Beep Sound 
        /// </summary>
        /// <param name="c">thread parameter</param>
        private void Play(Object c)
        {
            // Beep loop run on BeepThread. It repeats tones while bPlaySoundOnBitError stays true
            // and checks the flag only between tones, so it stops at most one duration after the
            // flag turns false.
            while (bPlaySoundOnBitError)
            {
                // Console.Beep blocks for the duration, taking the frequency in hertz and the
                // duration in milliseconds from the static fields copied by PlayErrorTone.
                Console.Beep(freq, dur);
            }
        }

        /// <summary>
        /// Start BEEP Thread if BeepOnBitError Chk box enabled and stop BEEP Thread when BeepOnBitError Chk box disabled 
        /// </summary>
        private void PlayErrorTone()
        {
            // Called for each node with errors. If beeping is enabled it updates the tone and
            // starts the loop thread when none is running; otherwise it stops any running loop.
            if (ChkBeepOnBitError)
            {
                freq = CntFrequency;
                // Seconds to milliseconds, truncated: 1.5 becomes 1500 and 0.5 becomes 500.
                dur = (int)(CntDuration * 1000);
                // Starts a thread only when none is alive, so repeated errors share one beep loop.
                // A running loop picks up new freq and dur values at its next tone because it
                // reads the shared fields each time.
                if (BeepThread == null || !BeepThread.IsAlive)
                {
                    BeepThread = new Thread(Play);
                    BeepThread.Start();
                }
            }
            else
            {
                // Beeping is disabled, so any loop still running is ended.
                if (BeepThread != null && BeepThread.IsAlive)
                {
                    BeepThread.Abort();
                }
                // Also clears the flag, so a loop started later does not run with a stale true.
                bPlaySoundOnBitError = false;
            }
        }
        #endregion

        #region Public Thread
        /// <summary>
        /// Thread running Play; created and replaced only by PlayErrorTone.
        /// </summary>
        public Thread BeepThread;
        #endregion

        #region Private
        /// <summary>
        /// Shared between AddChartData, PlayErrorTone and the beep thread; Play keeps looping while
        /// it is true.
        /// </summary>
        public bool bPlaySoundOnBitError;
        /// <summary>
        /// True until the first non-empty result prints the note header; Clear sets it back.
        /// </summary>
        private bool _ResCleanFlag = true;
        /// <summary>
        /// Tone settings copied from CntFrequency and CntDuration. They are static, so every
        /// instance and beep thread shares the last values written.
        /// </summary>
        private static int freq = 1000, dur = 1000;
        #endregion
    }
}
