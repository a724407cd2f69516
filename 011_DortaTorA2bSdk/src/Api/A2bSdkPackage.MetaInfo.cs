using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Kind of command a package carries (A2bChain.WriteRemotePeri marks peripheral writes).
    /// </summary>
    public enum CommandClass
    {
        PERIPHERAL_WR
    }

    /// <summary>
    /// Names and notes the access manager, the stack manager and the exporters attach to a package.
    /// </summary>
    public partial class A2bSdkPackage
    {
        private string cellName = "";
        private readonly List<string> logEntries = new List<string>();

        /// <summary>
        /// Kind of command this package carries.
        /// </summary>
        public CommandClass cmdType { get; set; }

        /// <summary>
        /// Entries added with AddLogEntry, oldest first.
        /// </summary>
        public IList<string> LogEntries { get { return logEntries; } }

        /// <summary>
        /// Names the transaction: the name is kept as the package's cell name and shown as the
        /// parameter name of its meta information.
        /// </summary>
        public void UpdateMetaInfo(string name)
        {
            cellName = name;
            MetaInfo.ParamName = name;
        }

        /// <summary>
        /// The name last given with UpdateMetaInfo.
        /// </summary>
        public string GetCellName()
        {
            return cellName;
        }

        /// <summary>
        /// Register name of the transaction (the package's parameter name).
        /// </summary>
        public void SetRegName(string regName)
        {
            ParamName = regName;
        }

        public string GetRegName()
        {
            return ParamName;
        }

        /// <summary>
        /// Describes the transaction in the notes of its meta information.
        /// </summary>
        public void SetDescription(string description)
        {
            MetaInfo.Notes = description;
        }

        public void AddLogEntry(string entry)
        {
            logEntries.Add(entry);
        }
    }
}
