/*
 * A user control whose constructor calls an InitializeComponent that does nothing, so it holds no
 * content of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Media;

namespace A2bControls.Resources
{
    /// <summary>
    /// Colors to Design the Application
    /// </summary>
    public class ResColor : UserControl
    {
        public ResColor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {

        }
    }
}
