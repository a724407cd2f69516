/*
 * Code-behind that builds this WPF user control from its XAML markup.
 */
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.OptoAD242xInternals
{
    public partial class Maximized : UserControl
    {
        public Maximized()
        {
            InitializeComponent();
        }
    }
}
