/*
 * Shared state for the maximized main editor, which adds a private BaseA2BViewModel instance to
 * what it inherits from BaseA2BViewModel.
 */
using A2bControls.Transceiver.BaseViewModels;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.Main.AD243xConfigInternals.A2BMain
{
    public class MaximizedMainViewModel : BaseA2BViewModel
    {
        /// <summary>
        /// _a2BViewModel
        /// </summary>
        private BaseA2BViewModel _a2BViewModel = new BaseA2BViewModel();

        public MaximizedMainViewModel()
        {
        }
    }
}
