using A2bControls.Transceiver.BaseViewModels;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD2428ConfigInternals.A2BMain
{
    /// <summary>
    /// Holds the View model for the maximized main transceiver view.
    /// </summary>
    public class MaximizedMainViewModel : BaseA2BViewModel
    {
        /// <summary>
        /// Inner base view model.
        /// </summary>
        private BaseA2BViewModel _innerViewModel;

        /// <summary>
        /// Holds a separate base view model created together with this one.
        /// </summary>
        private BaseA2BViewModel InnerViewModel
        {
            get { return _innerViewModel; }
            set { _innerViewModel = value; }
        }

        public MaximizedMainViewModel()
        {
            InnerViewModel = new BaseA2BViewModel();
        }

    }
}
