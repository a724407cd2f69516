/*
 * Block kinds of a module information layout, valued 0 to 5 starting from Configuration_Header.
 */
namespace DortaTor.A2bSdk.Extension.TrxInfo
{
	public enum ModuleInfoBlockType
	{
		Configuration_Header,
		Module_Information_Block,
		Peripheral_Information_BLock,
		Peripheral_Configuration_Block,
		Periphear_Configuration_Branched_Block,
		Peripheral_Configuration_Units
	}
}
