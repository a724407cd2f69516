/*
 * A register view model that extends BaseRegViewModel and, on construction, creates a
 * ViewModelHelper and a second BaseRegViewModel, keeping both in private properties.
 */
using A2B.A2bControls.Transceiver.BaseViewModels.RegisterView;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.RegView
{
    public class RegisterViewModel : BaseRegViewModel
    {
        public RegisterViewModel()
        {
            this.CurrentProtocolViewHelper = new ViewModelHelper();
            // This is a new, separate BaseRegViewModel object, distinct from the state this
            // instance inherits.
            this.BaseView = new BaseRegViewModel();
        }

        private ViewModelHelper CurrentProtocolViewHelper { get; set; }

        private BaseRegViewModel BaseView { get; set; }
    }
}
