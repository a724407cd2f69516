using A2bControls.Transceiver.BaseViewModels;

namespace DortaTor.Plugins.SigmaStudioControls.Transceivers.A2BTransceivers.SubNode.AD243xConfigInternals.A2BMain
{
    /// <summary>
    /// Maximized SubNode's Generic view Model
    /// </summary>
    public class MaximizedSubNodeViewModel : BaseA2BViewModel
    {  
        /// <summary>
        /// Initializes a new instance of the MaximizedSubNodeViewModel class.
        /// </summary>
        public MaximizedSubNodeViewModel()
        {          
            // Holds a separate base view model instance beside the one this class inherits from.
            this.BaseA2BViewModel = new BaseA2BViewModel();
        }

        /// <summary>
        /// Gets or sets BaseA2BViewModel
        /// </summary>
        private BaseA2BViewModel BaseA2BViewModel { get; set; }      
    }
}
