/*
 * Code-behind for a WPF user control whose constructor does nothing but load the content declared
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2B.EvalAD2437B1MZInternals
{
    #region Maximized View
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
    #endregion
}
