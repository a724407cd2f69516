/*
 * Code-behind that builds a WPF user control from its XAML markup.
 */
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1NZInternals
{
    public partial class Maximized : UserControl
    {
        public Maximized()
        {
            InitializeComponent();
        }
    }
}
