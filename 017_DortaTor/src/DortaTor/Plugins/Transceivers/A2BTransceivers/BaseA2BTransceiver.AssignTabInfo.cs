/*
 * Holds the text for a pin-assignment table: one assignment value, seven row labels and a set of
 * free-text comments. Each value sits in a private string field behind a plain get/set property.
 * The constructor gives every property a default: "Up" for IO0assign, label text such as "SDA" for
 * the _row properties, and "--" for every comment. Because of this, a new instance holds none of
 * the empty strings that the field initializers set. Copy returns a second instance that can be
 * edited without changing the first. The partial BaseA2BTransceiver declaration here adds no
 * members.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using System.Data;
using DortaTor.Plugins;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Events;
using DortaTor.TypeDefinitions.Plugins;
using System.Timers;
using RestSharp;
using System.Windows;

namespace DortaTor.Plugins.Transceivers.A2BTransceivers
{
    public abstract partial class BaseA2BTransceiver : BaseTransceiver, IYesNoPopupEventSource
    {
    }

    public class AssignTabInfo
    {
        /// <summary>
        /// These backing fields start as empty strings. C# runs the initializers before the
        /// constructor body, which then overwrites each field with its default.
        /// </summary>
        private string _IO0assign = "";
        private string _IO0assignComment = "";
        private string _ADR1IO1assignComment = "";
        private string _ADR2IO2assignComment = "";
        private string _DTx0IO3assignComment = "";
        private string _DTx1IO4assignComment = "";
        private string _DRx0IO5assignComment = "";
        private string _DRx1IO6assignComment = "";
        private string _IO7assignComment = "";
        /// <summary>
        /// This is the only property whose default is neither "--" nor a row label. The constructor
        /// sets it to "Up".
        /// </summary>
        public string IO0assign
        {
            get
            {
                return _IO0assign;
            }
            set
            {
                _IO0assign = value;
            }
        }
        /// <summary>
        /// None of the setters check their input. They store whatever they receive, including null
        /// or an empty string, so code that reads these values must handle both.
        /// </summary>
        public string IO0assignComment
        {
            get
            {
                return _IO0assignComment;
            }
            set
            {
                _IO0assignComment = value;
            }
        }
        public string ADR1IO1assignComment
        {
            get
            {
                return _ADR1IO1assignComment;
            }
            set
            {
                _ADR1IO1assignComment = value;
            }
        }
        public string ADR2IO2assignComment
        {
            get
            {
                return _ADR2IO2assignComment;
            }
            set
            {
                _ADR2IO2assignComment = value;
            }
        }
        public string DTx0IO3assignComment
        {
            get
            {
                return _DTx0IO3assignComment;
            }
            set
            {
                _DTx0IO3assignComment = value;
            }
        }
        public string DTx1IO4assignComment
        {
            get
            {
                return _DTx1IO4assignComment;
            }
            set
            {
                _DTx1IO4assignComment = value;
            }
        }
        public string DRx0IO5assignComment
        {
            get
            {
                return _DRx0IO5assignComment;
            }
            set
            {
                _DRx0IO5assignComment = value;
            }
        }
        public string DRx1IO6assignComment
        {
            get
            {
                return _DRx1IO6assignComment;
            }
            set
            {
                _DRx1IO6assignComment = value;
            }
        }
        public string IO7assignComment
        {
            get
            {
                return _IO7assignComment;
            }
            set
            {
                _IO7assignComment = value;
            }
        }
        /// <summary>
        /// This runs after every field initializer, including those for the fields declared below
        /// it. C# executes all initializers before any constructor body, wherever they appear in
        /// the class. Every one of the properties is assigned here, so the values set here are the
        /// ones a new instance holds.
        /// </summary>
        public AssignTabInfo()
        {
            // For example, a new instance has IO0assign equal to "Up" and IO0assignComment equal
            // to "--".
            IO0assign = "Up";
            IO0assignComment = "--";
            ADR1IO1assignComment = "--";
            ADR2IO2assignComment = "--";
            DTx0IO3assignComment = "--";
            DTx1IO4assignComment = "--";
            DRx0IO5assignComment = "--";
            DRx1IO6assignComment = "--";
            IO7assignComment = "--";
            // Each of sda_row and scl_row gets its own label.
            sda_row = "SDA";
            scl_row = "SCL";
            // The address rows are labelled "ADR1" and "ADR2", the same text their comment
            // properties carry in their names. However, these label properties are separate from
            // those comment properties.
            adr1_row = "ADR1";
            adr2_row = "ADR2";
            miso_row = "MISO";
            mosi_row = "MOSI";
            sck_row = "SCK";
            // The remaining thirteen comment properties also start as "--", so every comment in
            // both groups begins with the same placeholder.
            SIO0assignComment = "--";
            SIO1assignComment = "--";
            SIO2assignComment = "--";
            SIO3assignComment = "--";
            SIO4assignComment = "--";
            GPIO7assignComment = "--";
            SDAassignComment = "--";
            SCLassignComment = "--";
            MISOassignComment = "--";
            MOSIassignComment = "--";
            SCKassignComment = "--";
            ADR1assignComment = "--";
            ADR2assignComment = "--";
        }

        /// <summary>
        /// These fields are declared after the constructor but are still set to "" before it runs.
        /// The constructor then replaces each one with its label.
        /// </summary>
        private string _sda_row = "";
        private string _scl_row = "";
        private string _adr1_row = "";
        private string _adr2_row = "";
        private string _miso_row = "";
        private string _mosi_row = "";
        private string _sck_row = "";

        /// <summary>
        /// These are backing fields for the second group of comments. They are independent of the
        /// IO-numbered comment fields above, even where the names overlap.
        /// </summary>
        private string _SIO0assignComment = "";
        private string _SIO1assignComment = "";
        private string _SIO2assignComment = "";
        private string _SIO3assignComment = "";
        private string _SIO4assignComment = "";
        private string _GPIO7assignComment = "";
        private string _SDAassignComment = "";
        private string _SCLassignComment = "";
        private string _MISOassignComment = "";
        private string _MOSIassignComment = "";
        private string _SCKassignComment = "";
        private string _ADR1assignComment = "";
        private string _ADR2assignComment = "";

        /// <summary>
        /// These are the row label properties. Unlike the comment properties, each has distinct
        /// default text: sda_row is "SDA", miso_row is "MISO" and sck_row is "SCK".
        /// </summary>
        public string sda_row
        {
            get
            {
                return _sda_row;
            }
            set
            {
                _sda_row = value;
            }
        }
        public string scl_row
        {
            get
            {
                return _scl_row;
            }
            set
            {
                _scl_row = value;
            }
        }
        public string adr1_row
        {
            get
            {
                return _adr1_row;
            }
            set
            {
                _adr1_row = value;
            }
        }
        public string adr2_row
        {
            get
            {
                return _adr2_row;
            }
            set
            {
                _adr2_row = value;
            }
        }
        public string miso_row
        {
            get
            {
                return _miso_row;
            }
            set
            {
                _miso_row = value;
            }
        }
        public string mosi_row
        {
            get
            {
                return _mosi_row;
            }
            set
            {
                _mosi_row = value;
            }
        }
        public string sck_row
        {
            get
            {
                return _sck_row;
            }
            set
            {
                _sck_row = value;
            }
        }
        /// <summary>
        /// The SIO comments run from 0 to 4, and GPIO7assignComment follows. No property covers the
        /// numbers in between.
        /// </summary>
        public string SIO0assignComment
        {
            get
            {
                return _SIO0assignComment;
            }
            set
            {
                _SIO0assignComment = value;
            }
        }
        public string SIO1assignComment
        {
            get
            {
                return _SIO1assignComment;
            }
            set
            {
                _SIO1assignComment = value;
            }
        }
        public string SIO2assignComment
        {
            get
            {
                return _SIO2assignComment;
            }
            set
            {
                _SIO2assignComment = value;
            }
        }
        public string SIO3assignComment
        {
            get
            {
                return _SIO3assignComment;
            }
            set
            {
                _SIO3assignComment = value;
            }
        }
        public string SIO4assignComment
        {
            get
            {
                return _SIO4assignComment;
            }
            set
            {
                _SIO4assignComment = value;
            }
        }
        public string GPIO7assignComment
        {
            get
            {
                return _GPIO7assignComment;
            }
            set
            {
                _GPIO7assignComment = value;
            }
        }
        /// <summary>
        /// Each comment from here to the end of the class has a label property with matching text,
        /// except ADR1 and ADR2, whose labels are set by adr1_row and adr2_row.
        /// </summary>
        public string SDAassignComment
        {
            get
            {
                return _SDAassignComment;
            }
            set
            {
                _SDAassignComment = value;
            }
        }
        public string SCLassignComment
        {
            get
            {
                return _SCLassignComment;
            }
            set
            {
                _SCLassignComment = value;
            }
        }
        public string MISOassignComment
        {
            get
            {
                return _MISOassignComment;
            }
            set
            {
                _MISOassignComment = value;
            }
        }
        public string MOSIassignComment
        {
            get
            {
                return _MOSIassignComment;
            }
            set
            {
                _MOSIassignComment = value;
            }
        }
        public string SCKassignComment
        {
            get
            {
                return _SCKassignComment;
            }
            set
            {
                _SCKassignComment = value;
            }
        }
        /// <summary>
        /// ADR1assignComment and ADR2assignComment are stored apart from ADR1IO1assignComment and
        /// ADR2IO2assignComment. Setting one pair leaves the other pair as it was.
        /// </summary>
        public string ADR1assignComment
        {
            get
            {
                return _ADR1assignComment;
            }
            set
            {
                _ADR1assignComment = value;
            }
        }
        public string ADR2assignComment
        {
            get
            {
                return _ADR2assignComment;
            }
            set
            {
                _ADR2assignComment = value;
            }
        }

        /// <summary>
        /// This makes a shallow, field-by-field copy. Every field is a string, and each setter
        /// replaces the stored reference rather than changing the string itself. So setting a
        /// property on the copy leaves the original's value unchanged.
        /// </summary>
        public AssignTabInfo Copy()
        {
            // MemberwiseClone does not run the constructor. The copy therefore keeps the current
            // values rather than resetting to "Up", "--" and the row labels.
            return (AssignTabInfo)this.MemberwiseClone();
        }
    }
}
