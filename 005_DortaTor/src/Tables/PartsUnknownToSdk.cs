// Part numbers the screens compare with that the SDK's ADI_A2B_PART_NUM_TYPE does not list and its part tables do
// not hold. The SDK never reports these values, so the branches that test for them are not taken; each keeps the
// screen's spelling and a value of its own outside the SDK enum's range.
using DortaTor.A2bSdk.Api;

public static class PartsUnknownToSdk
{
    public const ADI_A2B_PART_NUM_TYPE ADI_PART_NUM_US2 = (ADI_A2B_PART_NUM_TYPE)(-1);
    public const ADI_A2B_PART_NUM_TYPE ADI_PART_NUM_CS2 = (ADI_A2B_PART_NUM_TYPE)(-2);
    public const ADI_A2B_PART_NUM_TYPE ADI_PART_NUM_SS2 = (ADI_A2B_PART_NUM_TYPE)(-3);
    public const ADI_A2B_PART_NUM_TYPE AD2424 = (ADI_A2B_PART_NUM_TYPE)(-4);
    public const ADI_A2B_PART_NUM_TYPE PART_NUM_ADAU2500WBCPZ24 = (ADI_A2B_PART_NUM_TYPE)(-5);
    public const ADI_A2B_PART_NUM_TYPE PART_NUM_ADAU2500WBCPZ20 = (ADI_A2B_PART_NUM_TYPE)(-6);
}
