/*
 * A WPF user control with no state or logic of its own; its constructor only builds the layout
 * defined in the matching XAML.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Controls;
using DortaTor.TypeDefinitions.Events;


namespace DortaTor.Plugins.SigmaStudioControls.Platforms.A2BAnalyzer.AnalyzerPlatformInternals
{
    /// <summary>
    /// Interaction logic for Maximized.xaml
    /// </summary>
    public partial class Maximized : UserControl
    {
        public Maximized()
        {
            // Without this generated call the XAML elements are never created and the control
            // shows nothing.
            InitializeComponent();
        }
    }
}
