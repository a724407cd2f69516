/*
 * Wraps a CheckBox built in code, styled by a ControlTemplate from a resource dictionary, behind a
 * bindable Checked property. State moves both ways: the inner CheckBox's Checked and Unchecked
 * events write Checked, and a change to Checked pushes the new value back into IsChecked. The
 * round trip stops because each side reacts only to an actual change of value.
 */
namespace DortaTor.Plugins.SigmaStudioUserControls.ToggleControl
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Toggle user control
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    public class Toggle : UserControl
    {
        /// <summary>
        /// Created in the constructor, before any instance can reach OnCheckedChanged, so the
        /// callback can use it directly.
        /// </summary>
        private CheckBox checkBoxControl;

        /// <summary>
        /// Checked dependency property
        /// </summary>
        public static readonly DependencyProperty CheckedProperty =
                DependencyProperty.Register("Checked", typeof(bool), typeof(Toggle), new PropertyMetadata(new PropertyChangedCallback(OnCheckedChanged)));

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Toggle" /> is checked.
        /// </summary>
        public bool Checked
        {
            get
            {
                return (bool)this.GetValue(CheckedProperty);
            }

            set
            {
                this.SetValue(CheckedProperty, value);
            }
        }

        private static void OnCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Toggle toggle = (Toggle)d;
            // Mirrors the property into the CheckBox; writing an equal IsChecked raises no further
            // Checked or Unchecked event, which ends the loop.
            toggle.checkBoxControl.IsChecked = (bool)e.NewValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Toggle" /> class.
        /// </summary>
        public Toggle()
        {
            var resDict = new ResourceDictionary
            {
                Source = new Uri("/DortaTor.Plugins.SigmaStudioControls;component/ToggleControl/ToggleControlStyle.xaml", UriKind.RelativeOrAbsolute)
            };

            ControlTemplate template = resDict["toggleCheckboxStyle"] as ControlTemplate;
            this.checkBoxControl = new CheckBox();
            this.checkBoxControl.Template = template;
            
            // Both events feed Checked, so a click on the box reaches any binding on Checked.
            this.checkBoxControl.Checked += new RoutedEventHandler(this.CheckBox_Checked);
            this.checkBoxControl.Unchecked += new RoutedEventHandler(this.CheckBox_Unchecked);
            this.Content = this.checkBoxControl;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.Checked = true;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.Checked = false;
        }
    }
}
