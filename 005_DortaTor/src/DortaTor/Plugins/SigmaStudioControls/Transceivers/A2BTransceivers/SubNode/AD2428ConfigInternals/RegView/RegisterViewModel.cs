/*
 * Defines a register view model that inherits BaseRegViewModel and, on construction, also creates
 * and holds its own separate BaseRegViewModel instance.
 */
using A2B.A2bControls.Transceiver.BaseViewModels.RegisterView;
using System.Windows;
using CONFIG = A2bControls.Transceiver.Main.AD242x.AD2428Config;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD2428ConfigInternals.RegView 
{      
    public class RegisterViewModel : BaseRegViewModel
    {
        private CONFIG.viewModelHelper.ViewModelHelper  Helper {get;set;}
        private BaseRegViewModel RegViewModel {get;set;}
        public RegisterViewModel()
        {
            // A new object distinct from this instance, so its state is separate from what this
            // class inherits.
            RegViewModel = new BaseRegViewModel();
        }
    }
}
