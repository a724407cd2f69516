/*
 * Builds pin-function tables: each FuncAssign pairs a pin name and pin-number resource with the
 * functions that pin may take and a GPIO IONumber resource, all read from Resources.Strings. The
 * AD243x and AD2430_38 builders return a fresh list on every call and touch no shared state. The
 * AD242x builder instead fills VariantDictionary with four option sets keyed by variant name,
 * adding only keys not yet present, and then returns the stored list for the requested variant or
 * null. The constructor also fills five GPIO label collections whose length and order follow the
 * pin order of the AD243x (13 entries) and AD2430_38 (9 entries) builders.
 */
using Serilog;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    /// <summary>
    /// Each instance starts with its own empty VariantDictionary, so the AD242x variants cached by
    /// one helper are not seen by another.
    /// </summary>
    public class FunctionAssignHelper
    {
        /// <summary>
        /// Cache of AD242x pin tables keyed by variant name, using the default case-sensitive
        /// string comparison; within this class only CreateFuncAssignInfoAD242x adds to it, but the
        /// field is public so callers can also read or change it.
        /// </summary>
        public Dictionary<string, List<FuncAssign>> VariantDictionary;

        /// <summary>
        /// Holds 13 labels, one per pin of CreateFuncAssignInfoAD243x in that builder's order; each
        /// label repeats that pin's IONumber GPIO (Gpio0, Gpio1, Gpio2, Gpio3, Gpio0, Gpio8, ...),
        /// with Gpio0 wherever the pin's IONumber is Gpio0val.
        /// </summary>
        public ObservableCollection<string> GpioOnSPI;
        /// <summary>
        /// Uses the same 13-slot layout as GpioOnSPI, but has Gpio6 in slot 0, Gpio5 and Gpio4 in
        /// slots 6 and 7, Gpio0 in slots 8 to 11 and Gpio7 in slot 12.
        /// </summary>
        public ObservableCollection<string> GpioOnI2CRx;
        /// <summary>
        /// Matches GpioOnI2CRx except in slots 0 and 4, where the two lists swap Gpio6 and Gpio0:
        /// here slot 0 is Gpio0 and slot 4, the Pin6 position of the AD243x table, is Gpio6.
        /// </summary>
        public ObservableCollection<string> GpioOnI2CTx;
        /// <summary>
        /// Holds 9 labels, one per pin of CreateFuncAssignInfoAD2430_38 in that builder's order.
        /// They equal those pins' IONumber GPIOs except in slot 4 (Pin6), which holds Gpio0 instead
        /// of Gpio7.
        /// </summary>
        public ObservableCollection<string> GPIO4OnADR1;
        /// <summary>
        /// Matches GPIO4OnADR1 with slots 2 and 4 swapped: Gpio0 now sits on Pin26 and Gpio7 on
        /// Pin6. Gpio7 still appears once, but on a different pin than in GPIO4OnADR1.
        /// </summary>
        public ObservableCollection<string> GPIO4OnSIO4;

        /// <summary>
        /// Reads the resource strings once, when the helper is constructed. The collections then
        /// hold those string values and are not re-read from the resources afterwards.
        /// </summary>
        public FunctionAssignHelper()
        {
            // SPI
            GpioOnSPI = new ObservableCollection<string>
            {
                Resources.Strings.Gpio0 ,
                 Resources.Strings.Gpio1 ,
                 Resources.Strings.Gpio2 ,
                 Resources.Strings.Gpio3 ,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio8,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio4,
                 Resources.Strings.Gpio5,
                 Resources.Strings.Gpio6,
                 Resources.Strings.Gpio7,
                 Resources.Strings.Gpio0
            };

            GpioOnI2CRx = new ObservableCollection<string>
            {
                Resources.Strings.Gpio6 ,
                 Resources.Strings.Gpio1 ,
                 Resources.Strings.Gpio2 ,
                 Resources.Strings.Gpio3 ,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio8,
                 Resources.Strings.Gpio5,
                 Resources.Strings.Gpio4,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio7
            };

            GpioOnI2CTx = new ObservableCollection<string>
            {
                Resources.Strings.Gpio0 ,
                 Resources.Strings.Gpio1 ,
                 Resources.Strings.Gpio2 ,
                 Resources.Strings.Gpio3 ,
                 Resources.Strings.Gpio6,
                 Resources.Strings.Gpio8,
                 Resources.Strings.Gpio5,
                 Resources.Strings.Gpio4,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio0,
                 Resources.Strings.Gpio7
            };

            GPIO4OnADR1 = 
            new ObservableCollection<string>
            {
                Resources.Strings.Gpio4 ,
                Resources.Strings.Gpio5 ,
                Resources.Strings.Gpio7 ,
                Resources.Strings.Gpio8 ,
                Resources.Strings.Gpio0,
                Resources.Strings.Gpio3,
                Resources.Strings.Gpio1 ,
                Resources.Strings.Gpio6 ,
                Resources.Strings.Gpio2
            }; 

            GPIO4OnSIO4 = 
            new ObservableCollection<string>
            {
                Resources.Strings.Gpio4 ,
                Resources.Strings.Gpio5 ,
                Resources.Strings.Gpio0,
                Resources.Strings.Gpio8,
                Resources.Strings.Gpio7,
                Resources.Strings.Gpio3,
                Resources.Strings.Gpio1 ,
                Resources.Strings.Gpio6 ,
                Resources.Strings.Gpio2
            }; 

            // Starts empty. It holds no variants until CreateFuncAssignInfoAD242x has run at least
            // once.
            VariantDictionary = new Dictionary<string, List<FuncAssign>>();
        }




        #region AD243x
        /// <summary>
        /// Returns a new 13-pin list on every call and caches nothing, so a caller may edit the
        /// result without affecting later calls. Every entry lists gpio0d as its last option. The
        /// pins whose IONumber is Gpio0val (Pin27, Pin6, Pin33, Pin34, Pin20) are exactly the slots
        /// GpioOnSPI fills with Gpio0.
        /// </summary>
        public List<FuncAssign> CreateFuncAssignInfoAD243x()
        {
            var list = new List<FuncAssign>();
            FuncAssign func = new FuncAssign();


            // The order of these Add calls fixes each pin's index in the returned list, and
            // GpioOnSPI and the two I2C label lists follow that same order. Inserting, removing or
            // moving an entry here would break their slot-for-slot match.
            func = new FuncAssign() { pinname = Resources.Strings.Pin27, pinNumber = Resources.Strings.Pin27val, Options = new ObservableCollection<string> { Resources.Strings.txrx1, Resources.Strings.mosi, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio0val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin31, pinNumber = Resources.Strings.Pin31val, Options = new ObservableCollection<string> { Resources.Strings.gpio1d, Resources.Strings.miso, Resources.Strings.mosi, Resources.Strings.txrx0, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio1val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin29, pinNumber = Resources.Strings.Pin29val, Options = new ObservableCollection<string> { Resources.Strings.gpio2d, Resources.Strings.ss0, Resources.Strings.miso, Resources.Strings.mosi, Resources.Strings.txrx1d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio2val };
            list.Add(func);

            // Pin35 is the only pin in this table that offers ss or scl0.
            func = new FuncAssign() { pinname = Resources.Strings.Pin35, pinNumber = Resources.Strings.Pin35val, Options = new ObservableCollection<string> { Resources.Strings.ss, Resources.Strings.scl0, Resources.Strings.ss0, Resources.Strings.miso, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio3val };
            list.Add(func);

            // Pin names are shared between builders but pin-number resources are not. This table
            // uses Pin6val, AD2430_38 uses Pin6valAD243038 and AD242x uses Pin6valAD242x, so the
            // same pinname can carry a different number and options in each table.
            func = new FuncAssign() { pinname = Resources.Strings.Pin6, pinNumber = Resources.Strings.Pin6val, Options = new ObservableCollection<string> { Resources.Strings.ss1, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio0val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin8, pinNumber = Resources.Strings.Pin8val, Options = new ObservableCollection<string> { Resources.Strings.gpio8d, Resources.Strings.sio4, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio8val };
            list.Add(func);

            // Pin33 and Pin34 are identical apart from their names and numbers: both offer gpio11d
            // and gpio0d, and both have IONumber Gpio0val.
            func = new FuncAssign() { pinname = Resources.Strings.Pin33, pinNumber = Resources.Strings.Pin33val, Options = new ObservableCollection<string> { Resources.Strings.gpio11d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio0val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin34, pinNumber = Resources.Strings.Pin34val, Options = new ObservableCollection<string> { Resources.Strings.gpio11d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio0val };
            list.Add(func);

            // Pin14, Pin16 and Pin18 offer the same options except for the irq entry (irq0, irq1,
            // irq2), and their IONumbers run Gpio4, Gpio5, Gpio6 in that order.
            func = new FuncAssign() { pinname = Resources.Strings.Pin14, pinNumber = Resources.Strings.Pin14val, Options = new ObservableCollection<string> { Resources.Strings.enstxrc, Resources.Strings.gpio4opt1d, Resources.Strings.irq0, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio4val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin16, pinNumber = Resources.Strings.Pin16val, Options = new ObservableCollection<string> { Resources.Strings.enstxrc, Resources.Strings.gpio4opt1d, Resources.Strings.irq1, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio5val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin18, pinNumber = Resources.Strings.Pin18val, Options = new ObservableCollection<string> { Resources.Strings.enstxrc, Resources.Strings.gpio4opt1d, Resources.Strings.irq2, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio6val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin22, pinNumber = Resources.Strings.Pin22val, Options = new ObservableCollection<string> { Resources.Strings.enprd, Resources.Strings.sda1, Resources.Strings.policy, Resources.Strings.gpio12, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);

            func = new FuncAssign() { pinname = Resources.Strings.Pin20, pinNumber = Resources.Strings.Pin20val, Options = new ObservableCollection<string> { Resources.Strings.en8chd, Resources.Strings.gpio9d, Resources.Strings.scl1, Resources.Strings.gpio13d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio0val };
            list.Add(func);
            // The caller owns the returned list; no other member of this class keeps a reference
            // to it.
            return list;
        }
        #endregion

        #region AD2430~38
        /// <summary>
        /// Like the AD243x builder, returns a new 9-pin list on every call and leaves
        /// VariantDictionary untouched. Its pin order gives the slot positions used by GPIO4OnADR1
        /// and GPIO4OnSIO4.
        /// </summary>
        public List<FuncAssign> CreateFuncAssignInfoAD2430_38()
        {
            var list = new List<FuncAssign>();
            FuncAssign func = new FuncAssign();
            // Pin16 and Pin18 offer only gpio11d and gpio0d. Their IONumbers, Gpio4val and
            // Gpio5val, match slots 0 and 1 of both GPIO4 label lists.
            func = new FuncAssign() { pinname = Resources.Strings.Pin16, pinNumber = Resources.Strings.Pin16valAD243038, Options = new ObservableCollection<string> { Resources.Strings.gpio11d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio4val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin18, pinNumber = Resources.Strings.Pin18valAD243038, Options = new ObservableCollection<string> { Resources.Strings.gpio11d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio5val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin26, pinNumber = Resources.Strings.Pin26valAD243038, Options = new ObservableCollection<string> { Resources.Strings.enprd, Resources.Strings.sda1, Resources.Strings.irq0, Resources.Strings.gpio8d, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin28, pinNumber = Resources.Strings.Pin28valAD243038, Options = new ObservableCollection<string> { Resources.Strings.en8chd, Resources.Strings.scl1, Resources.Strings.irq1, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio8val };
            list.Add(func);

            // Pin6 and Pin26 both carry IONumber Gpio7val, so IONumber is not unique within this
            // table. Each GPIO4 label list gives one of the two Gpio0 instead: Pin6 in
            // GPIO4OnADR1, Pin26 in GPIO4OnSIO4.
            func = new FuncAssign() { pinname = Resources.Strings.Pin6, pinNumber = Resources.Strings.Pin6valAD243038, Options = new ObservableCollection<string> { Resources.Strings.gpio4d, Resources.Strings.ss1, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);
            // This option list is AD243x's Pin35 list with irq2 added in front, and the IONumber
            // is the same Gpio3val.
            func = new FuncAssign() { pinname = Resources.Strings.Pin8, pinNumber = Resources.Strings.Pin8valAD243038, Options = new ObservableCollection<string> { Resources.Strings.irq2, Resources.Strings.ss, Resources.Strings.scl0, Resources.Strings.ss0, Resources.Strings.miso, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio3val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin14, pinNumber = Resources.Strings.Pin14valAD243038, Options = new ObservableCollection<string> { Resources.Strings.gpio1d, Resources.Strings.txrx0, Resources.Strings.miso, Resources.Strings.mosi, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio1val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin20, pinNumber = Resources.Strings.Pin20valAD243038, Options = new ObservableCollection<string> { Resources.Strings.txrx1, Resources.Strings.mosi, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio6val };
            list.Add(func);
            // Pin22 is the only pin in this table that offers sio4, and it lists sio4 first.
            func = new FuncAssign() { pinname = Resources.Strings.Pin22, pinNumber = Resources.Strings.Pin22valAD243038, Options = new ObservableCollection<string> { Resources.Strings.sio4, Resources.Strings.gpio2d, Resources.Strings.ss0, Resources.Strings.miso, Resources.Strings.mosi, Resources.Strings.gpio0d }, IONumber = Resources.Strings.Gpio2val };
            list.Add(func);
            return list;
        }
        #endregion

        #region AD242x
        /// <summary>
        /// On every call, builds all four AD242x option sets and stores a copy under each variant
        /// name not yet in VariantDictionary. It then returns the stored list for trx, or null when
        /// there is no such key. An existing key is never overwritten, so the kept lists are the
        /// ones added first; later calls build their sets and discard them.
        /// </summary>
        public List<FuncAssign> CreateFuncAssignInfoAD242x(string trx)
        {
            var list = new List<FuncAssign>();
            FuncAssign func = new FuncAssign();
            // In every AD242x set, each pin's last option is the capitalised GpioN label that
            // matches its IONumber (Gpio6 with Gpio6val, and so on), not gpio0d as in the AD243x
            // tables. In this first set every pin has at least one other function, e.g. Pin6
            // offers txrx1 and mosi, and Pin8 offers sio4 and gpio8d.
            func = new FuncAssign() { pinname = Resources.Strings.Pin1, pinNumber = Resources.Strings.Pin1valAD242x, Options = new ObservableCollection<string> { Resources.Strings.txrx0d, Resources.Strings.Gpio6 }, IONumber = Resources.Strings.Gpio6val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin2, pinNumber = Resources.Strings.Pin2valAD242x, Options = new ObservableCollection<string> { Resources.Strings.sda1, Resources.Strings.Gpio1 }, IONumber = Resources.Strings.Gpio1val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin3, pinNumber = Resources.Strings.Pin3valAD242x, Options = new ObservableCollection<string> { Resources.Strings.scl1, Resources.Strings.Gpio2 }, IONumber = Resources.Strings.Gpio2val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin4, pinNumber = Resources.Strings.Pin4valAD242x, Options = new ObservableCollection<string> { Resources.Strings.ss1, Resources.Strings.Gpio3 }, IONumber = Resources.Strings.Gpio3val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin5, pinNumber = Resources.Strings.Pin5valAD242x, Options = new ObservableCollection<string> { Resources.Strings.ss, Resources.Strings.Gpio7 }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin6, pinNumber = Resources.Strings.Pin6valAD242x, Options = new ObservableCollection<string> { Resources.Strings.txrx1, Resources.Strings.mosi, Resources.Strings.Gpio4 }, IONumber = Resources.Strings.Gpio4val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin7, pinNumber = Resources.Strings.Pin7valAD242x, Options = new ObservableCollection<string> { Resources.Strings.gpio1d, Resources.Strings.miso, Resources.Strings.Gpio5 }, IONumber = Resources.Strings.Gpio5val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin8, pinNumber = Resources.Strings.Pin8valAD242x, Options = new ObservableCollection<string> { Resources.Strings.sio4, Resources.Strings.gpio8d, Resources.Strings.Gpio8 }, IONumber = Resources.Strings.Gpio8val };
            list.Add(func);

            // Each key gets its own copy made with the List copy constructor. Storing list itself
            // would leave the entry emptied by list.Clear() below and then refilled with the next
            // set's pins.
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7081iWx))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7081iWx, new List<FuncAssign>(list));
            }
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7083iWx))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7083iWx, new List<FuncAssign>(list));
            }
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_1883bC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_1883bC, new List<FuncAssign>(list));
            }
            // The one working list is cleared and reused for each set; the copies already stored
            // keep their contents.
            list.Clear();

            // Second set: Pin4 and Pin5 lose ss1 and ss and keep only their GPIO label, Pin6 drops
            // mosi, Pin7 drops miso, and Pin8 drops gpio8d but keeps sio4. Pin1 to Pin3 match the
            // first set.
            func = new FuncAssign() { pinname = Resources.Strings.Pin1, pinNumber = Resources.Strings.Pin1valAD242x, Options = new ObservableCollection<string> { Resources.Strings.txrx0d, Resources.Strings.Gpio6 }, IONumber = Resources.Strings.Gpio6val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin2, pinNumber = Resources.Strings.Pin2valAD242x, Options = new ObservableCollection<string> { Resources.Strings.sda1, Resources.Strings.Gpio1 }, IONumber = Resources.Strings.Gpio1val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin3, pinNumber = Resources.Strings.Pin3valAD242x, Options = new ObservableCollection<string> { Resources.Strings.scl1, Resources.Strings.Gpio2 }, IONumber = Resources.Strings.Gpio2val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin4, pinNumber = Resources.Strings.Pin4valAD242x, Options = new ObservableCollection<string> { Resources.Strings.Gpio3 }, IONumber = Resources.Strings.Gpio3val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin5, pinNumber = Resources.Strings.Pin5valAD242x, Options = new ObservableCollection<string> { Resources.Strings.Gpio7 }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin6, pinNumber = Resources.Strings.Pin6valAD242x, Options = new ObservableCollection<string> { Resources.Strings.txrx1, Resources.Strings.Gpio4 }, IONumber = Resources.Strings.Gpio4val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin7, pinNumber = Resources.Strings.Pin7valAD242x, Options = new ObservableCollection<string> { Resources.Strings.gpio1d, Resources.Strings.Gpio5 }, IONumber = Resources.Strings.Gpio5val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin8, pinNumber = Resources.Strings.Pin8valAD242x, Options = new ObservableCollection<string> { Resources.Strings.sio4, Resources.Strings.Gpio8 }, IONumber = Resources.Strings.Gpio8val };
            list.Add(func);

            // Four variant names share this second set, and each receives its own copy of the
            // list.
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7063iC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7063iC, new List<FuncAssign>(list));
            }
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7083iC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7083iC, new List<FuncAssign>(list));
            }
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7061iC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7061iC, new List<FuncAssign>(list));
            }
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7081iC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7081iC, new List<FuncAssign>(list));
            }
            list.Clear();

            // Third set, registered only under AD2421_7065iC: Pin1 offers only Gpio6, Pin7 gains
            // ss1 after miso, and Pin8 offers gpio8d but not sio4. Pin2 to Pin6 match the first
            // set.
            func = new FuncAssign() { pinname = Resources.Strings.Pin1, pinNumber = Resources.Strings.Pin1valAD242x, Options = new ObservableCollection<string> { Resources.Strings.Gpio6 }, IONumber = Resources.Strings.Gpio6val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin2, pinNumber = Resources.Strings.Pin2valAD242x, Options = new ObservableCollection<string> { Resources.Strings.sda1, Resources.Strings.Gpio1 }, IONumber = Resources.Strings.Gpio1val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin3, pinNumber = Resources.Strings.Pin3valAD242x, Options = new ObservableCollection<string> { Resources.Strings.scl1, Resources.Strings.Gpio2 }, IONumber = Resources.Strings.Gpio2val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin4, pinNumber = Resources.Strings.Pin4valAD242x, Options = new ObservableCollection<string> { Resources.Strings.ss1, Resources.Strings.Gpio3 }, IONumber = Resources.Strings.Gpio3val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin5, pinNumber = Resources.Strings.Pin5valAD242x, Options = new ObservableCollection<string> { Resources.Strings.ss, Resources.Strings.Gpio7 }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin6, pinNumber = Resources.Strings.Pin6valAD242x, Options = new ObservableCollection<string> { Resources.Strings.txrx1, Resources.Strings.mosi, Resources.Strings.Gpio4 }, IONumber = Resources.Strings.Gpio4val };
            list.Add(func);
            // Pin7 is the only AD242x pin with four options. It makes ss1 available on both Pin4
            // and Pin7 in this set.
            func = new FuncAssign() { pinname = Resources.Strings.Pin7, pinNumber = Resources.Strings.Pin7valAD242x, Options = new ObservableCollection<string> { Resources.Strings.gpio1d, Resources.Strings.miso, Resources.Strings.ss1, Resources.Strings.Gpio5 }, IONumber = Resources.Strings.Gpio5val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin8, pinNumber = Resources.Strings.Pin8valAD242x, Options = new ObservableCollection<string> { Resources.Strings.gpio8d, Resources.Strings.Gpio8 }, IONumber = Resources.Strings.Gpio8val };
            list.Add(func);

            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7065iC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7065iC, new List<FuncAssign>(list));
            }
            list.Clear();

            // Fourth and narrowest set: Pin1, Pin4 and Pin5 offer only their GPIO label, and Pin6,
            // Pin7 and Pin8 each keep a single function (txrx1, gpio1d, gpio8d) besides the label.
            // Pin2 and Pin3 still offer sda1 and scl1.
            func = new FuncAssign() { pinname = Resources.Strings.Pin1, pinNumber = Resources.Strings.Pin1valAD242x, Options = new ObservableCollection<string> { Resources.Strings.Gpio6 }, IONumber = Resources.Strings.Gpio6val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin2, pinNumber = Resources.Strings.Pin2valAD242x, Options = new ObservableCollection<string> { Resources.Strings.sda1, Resources.Strings.Gpio1 }, IONumber = Resources.Strings.Gpio1val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin3, pinNumber = Resources.Strings.Pin3valAD242x, Options = new ObservableCollection<string> { Resources.Strings.scl1, Resources.Strings.Gpio2 }, IONumber = Resources.Strings.Gpio2val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin4, pinNumber = Resources.Strings.Pin4valAD242x, Options = new ObservableCollection<string> { Resources.Strings.Gpio3 }, IONumber = Resources.Strings.Gpio3val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin5, pinNumber = Resources.Strings.Pin5valAD242x, Options = new ObservableCollection<string> { Resources.Strings.Gpio7 }, IONumber = Resources.Strings.Gpio7val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin6, pinNumber = Resources.Strings.Pin6valAD242x, Options = new ObservableCollection<string> { Resources.Strings.txrx1, Resources.Strings.Gpio4 }, IONumber = Resources.Strings.Gpio4val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin7, pinNumber = Resources.Strings.Pin7valAD242x, Options = new ObservableCollection<string> { Resources.Strings.gpio1d, Resources.Strings.Gpio5 }, IONumber = Resources.Strings.Gpio5val };
            list.Add(func);
            func = new FuncAssign() { pinname = Resources.Strings.Pin8, pinNumber = Resources.Strings.Pin8valAD242x, Options = new ObservableCollection<string> { Resources.Strings.gpio8d, Resources.Strings.Gpio8 }, IONumber = Resources.Strings.Gpio8val };
            list.Add(func);

            // AD2421_7085iC and AD2421_4865bC share this set, and each receives its own copy of
            // the list.
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_7085iC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_7085iC, new List<FuncAssign>(list));
            }
            if (!VariantDictionary.ContainsKey(Resources.Strings.AD2421_4865bC))
            {
                VariantDictionary.Add(Resources.Strings.AD2421_4865bC, new List<FuncAssign>(list));
            }
            // Only staging is lost here; every stored entry is a separate list.
            list.Clear();
            // The lookup runs after all sets are registered, so any of the ten names added above
            // is found on the first call. trx must match a variant resource string exactly,
            // including case; a null trx makes ContainsKey throw ArgumentNullException.
            if (VariantDictionary.ContainsKey(trx))
            {
                // Returns the cached list itself, not a copy. A caller that adds, removes or
                // reorders pins in it changes what later calls for the same trx receive.
                return VariantDictionary[trx];
            }
            // An unknown variant yields null rather than an empty list, so callers must check the
            // result before iterating it.
            return null;
        }
        #endregion
    }
}
