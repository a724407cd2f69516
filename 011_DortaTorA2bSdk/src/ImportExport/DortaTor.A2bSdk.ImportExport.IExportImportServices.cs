/*
 * Contract for building a ROMInfo command list: add one command or a list of them, clear them all,
 * or add one command from an operation, a package, a data width and a cell name.
 */
using DortaTor.A2bSdk.Api;
using static DortaTor.A2bSdk.Utility.ROMGenerate;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
	public interface IExportImportServices
	{
		ROMInfo commandInfo
		{
			get;
			set;
		}

		void AddCmd(ROMInfo.CommandInfo cmd);

		void AddRange(List<ROMInfo.CommandInfo> cmds);

		void ClearCmds();

		void AddCmd(string Operation, A2bSdkPackage Pack, int nDataWidth, string cellName, string CommInterface = "I2C");
	}
}
