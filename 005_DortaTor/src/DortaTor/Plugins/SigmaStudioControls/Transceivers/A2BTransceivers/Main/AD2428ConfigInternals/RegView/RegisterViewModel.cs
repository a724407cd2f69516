/*
 * Register view model for the AD2428 configuration: it inherits BaseRegViewModel and, when
 * constructed, also creates and holds a second, separate BaseRegViewModel instance.
 */
using A2B.A2bControls.Transceiver;
using A2B.A2bControls.Transceiver.BaseViewModels.RegisterView;
using A2bControls.Transceiver.Main.AD242x.AD2428Config.viewModelHelper;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.RegView
{
    public class RegisterViewModel : BaseRegViewModel
	{
        #region Fields

        #endregion

        #region Properties

        ViewModelHelper viewModelHelper;

        private ViewModelHelper viewModelHelperImpl { get => viewModelHelper; set => viewModelHelper = value; }

		BaseRegViewModel regVM;

        /// <summary>
        /// The constructor assigns through this property into regVM, so the held instance is a
        /// different object from this view model's own inherited base state.
        /// </summary>
        private BaseRegViewModel baseRegViewModel { get => regVM; set => regVM = value; }

        #endregion

        #region Constructor

        public RegisterViewModel()
        {
            

            baseRegViewModel = new BaseRegViewModel();
            

        }
        #endregion
    }
}
