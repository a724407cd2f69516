/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML
 * markup.
 */
using System.Windows.Controls;


namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2435WA1BZInternals
{
    /// <summary>
    /// Interaction logic for Maximized.xaml
    /// </summary>
    public partial class Maximized : UserControl
    {
        public Maximized()
        {
            InitializeComponent();
        }
    }
}
