/*
 * A register view model deriving from BaseRegViewModel that keeps a private ViewModelHelper
 * reference and a second, separately constructed BaseRegViewModel.
 */
namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.RegView
{
    using A2B.A2bControls.Transceiver.BaseViewModels.RegisterView;
    using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;
    public class RegisterViewModel : BaseRegViewModel
    {
        #region ViewModelHelper
        private ViewModelHelper vmHelper;

        private ViewModelHelper VmHelper
        {
            get => vmHelper;
            set => vmHelper = value;
        }
        #endregion
        #region BaseViemModel
        private BaseRegViewModel viewModelHelper;
        private BaseRegViewModel regNodeContrlr
        {
            get => viewModelHelper;
            set => viewModelHelper = value;
        }
        #endregion
        #region Constructor
        public RegisterViewModel()

        {
            // The inner BaseRegViewModel is created here, so regNodeContrlr is non-null once
            // construction finishes; it is a separate object from this instance's own base part.
            regNodeContrlr = new BaseRegViewModel();
        }

        #endregion
    }
}
