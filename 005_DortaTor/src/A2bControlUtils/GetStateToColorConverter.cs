// The peripheral-status colour lookup the generic-device widget uses and no file declares, written from its caller:
// one shared instance, a colour text per status. The colours are those the non-programmable device widget gives the
// same states (MinimizedControl.xaml.cs): configured light green, discovered but not configured dark green, anything
// else red.
using DortaTor.A2bSdk.Api;

namespace A2BControlUtility
{
    public class GetStateToColorConverter
    {
        private static readonly GetStateToColorConverter instance = new GetStateToColorConverter();

        public static GetStateToColorConverter GetInstance()
        {
            return instance;
        }

        public string GetColorForDevice(A2B_PERI_STATUS status)
        {
            switch (status)
            {
                case A2B_PERI_STATUS.A2B_PERI_CFG_SUCEESS:
                    return "#32CD32";
                case A2B_PERI_STATUS.A2B_PERI_CFG_NOT_CONFIGURED:
                    return "#006400";
                default:
                    return "#b00000";
            }
        }
    }
}
