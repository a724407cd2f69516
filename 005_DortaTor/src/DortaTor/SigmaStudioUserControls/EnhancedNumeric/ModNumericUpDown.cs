/*
 * Provides a numeric entry box flanked by decrement and increment buttons, holding a decimal value
 * that is clamped to Minimum..Maximum and snapped down to a Resolution step counted from Minimum.
 * The constructor builds the whole visual tree in code: a viewbox holding a border holding a
 * three-column grid. Typing and pasting are filtered so the text stays parseable as a number.
 * Pressing Enter or leaving the box parses the text, rounds it and stores it through Value, and
 * the buttons step by one Resolution. Each Value change is written back to the text box by
 * OnValueChanged, and TextWidth changes resize the text box, border and viewbox together.
 */
namespace DortaTor.SigmaStudioUserControls.EnhancedNumeric
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Modified Numeric updown
    /// </summary>
    public class ModNumericUpDown : UserControl
    {
        /// <summary>
        /// Refers to the same TextBox as numberTextBox; the constructor assigns it after the text
        /// box is created, and the Value setter uses it.
        /// </summary>
        private TextBox editTextBox;

        private TextBox numberTextBox;

        /// <summary>
        /// Kept as fields so OnTextWidthChanged can widen the outer containers along with the text
        /// box.
        /// </summary>
        private Viewbox viewBox;
        private Border border;

        /// <summary>
        /// Maximum property
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(decimal), typeof(ModNumericUpDown));

        /// <summary>
        /// Minimum property
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(decimal), typeof(ModNumericUpDown));

        /// <summary>
        /// Resolution Property
        /// </summary>
        public static readonly DependencyProperty ResolutionProperty = DependencyProperty.Register("Resolution", typeof(decimal), typeof(ModNumericUpDown));

        /// <summary>
        /// value property
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(ModNumericUpDown), new PropertyMetadata(new PropertyChangedCallback(OnValueChanged)));

        /// <summary>
        ///  TextWidthProperty 
        /// </summary>
        public static readonly DependencyProperty TextWidthProperty = DependencyProperty.Register("TextWidth", typeof(double), typeof(ModNumericUpDown), new PropertyMetadata(50.0, new PropertyChangedCallback(OnTextWidthChanged)));

        /// <summary>
        /// Gets the default size
        /// </summary>
        public System.Windows.Size DefaultSize => new Size(40.0, 20.0);

        /// <summary>
        /// caption of the text
        /// </summary>
        public string Caption => "SigmaStudioUserControl:ModNumericUpDown";

        /// <summary>
        /// Gets or sets Maximum
        /// </summary>
        public decimal Maximum
        {
            get
            {
                // Maximum and Minimum are registered without metadata, so both default to 0; until
                // they are set, RoundToResolution clamps every value to 0.
                return (decimal)this.GetValue(MaximumProperty);
            }

            set
            {
                this.SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets Minimum
        /// </summary>
        public decimal Minimum
        {
            get
            {
                return (decimal)this.GetValue(MinimumProperty);
            }

            set
            {
                // The text is refreshed from the current Value before the new Minimum is stored,
                // so it does not reflect any re-rounding against the new limit.
                this.numberTextBox.Text = this.Value.ToString();
                this.SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or Sets Resolution
        /// </summary>
        public decimal Resolution
        {
            get
            {
                return (decimal)this.GetValue(ResolutionProperty);
            }

            set
            {
                this.SetValue(ResolutionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets Value of TextBox
        /// </summary>
        public decimal Value
        {
            get
            {
                return (decimal)this.GetValue(ValueProperty);
            }

            set
            {
                // The KeyUp handler is removed and added again around the write, leaving exactly
                // one subscription afterwards.
                this.editTextBox.KeyUp -= new KeyEventHandler(NumberTextBox_KeyUp);
                // Bindings and styles set ValueProperty through SetValue and skip this setter, so
                // rounding happens only for writes made through the Value property itself.
                this.editTextBox.Text = RoundToResolution(value).ToString();
                // SetValue raises OnValueChanged, which writes the same rounded value into
                // numberTextBox.Text again.
                this.SetValue(ValueProperty, RoundToResolution(value));
                this.editTextBox.KeyUp += new KeyEventHandler(NumberTextBox_KeyUp);
            }
        }

        /// <summary>
        /// Gets or sets Text Width 
        /// </summary>
        public double TextWidth
        {
            get
            {
                return (double)this.GetValue(TextWidthProperty);
            }

            set
            {
                // Setting the property raises OnTextWidthChanged, which also resizes the border
                // and viewbox.
                this.SetValue(TextWidthProperty, value);
                this.numberTextBox.Width = value;
            }
        }

        /// <summary>
        /// Called when TextWidth value is changed
        /// </summary>
        /// <param name="d">sender</param>
        /// <param name="e">event handler</param>
        private static void OnTextWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModNumericUpDown modNumericBox = (ModNumericUpDown)d;
            modNumericBox.numberTextBox.Width = modNumericBox.TextWidth;
            // The extra 50 matches the two fixed 25-pixel button columns, so with the default
            // TextWidth of 50 the border and viewbox are 100 wide.
            modNumericBox.border.Width = modNumericBox.TextWidth + 50;
            modNumericBox.viewBox.Width = modNumericBox.TextWidth + 50;
        }

        /// <summary>
        /// Rounds the value to the nearest Resolution
        /// </summary>
        /// <param name="value">value to be rounded</param>
        /// <returns>rounded value</returns>
        private decimal RoundToResolution(object value)
        {
            decimal rounded;
            rounded = 0;
            // Maximum is tested first, so if Minimum exceeds Maximum, values above Maximum resolve
            // to Maximum.
            if (Convert.ToDecimal(value) > this.Maximum)
            {
                rounded = this.Maximum;
            }
            else if (Convert.ToDecimal(value) < this.Minimum)
            {
                rounded = this.Minimum;
            }
            else
            {
                // A Resolution of 0 makes this decimal remainder throw DivideByZeroException.
                // Worked example: Minimum 0, Resolution 0.5, value 2.7 gives remainder 0.2 and a
                // result of 2.5, so in-range values always snap down toward Minimum rather than to
                // the nearest step.
                decimal remainder = (Convert.ToDecimal(value) - this.Minimum) % this.Resolution;
                rounded = Convert.ToDecimal(value) - remainder;

                // In this branch the value is at least Minimum, so the remainder is non-negative
                // and this check only acts as a guard.
                if (rounded < this.Minimum)
                {
                    rounded = this.Minimum;
                }
            }

            return rounded;
        }

        /// <summary>
        /// Called when we key-in text value to TextBox
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">TextCompositionEventArgs EventArgs</param>
        private void NumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // The prospective text is rebuilt the way the keystroke would leave it: any selection
            // is removed first, then the typed text is inserted at the caret.
            string text = textBox.Text;

            if (!string.IsNullOrEmpty(textBox.SelectedText))
            {
                text = text.Remove(textBox.SelectionStart, textBox.SelectionLength);
            }

            text = text.Insert(textBox.CaretIndex, e.Text);

            try
            {
                // A lone minus sign is let through so that a negative number can be started; any
                // other text must parse as a double in the current culture.
                if (text != "-")
                {
                    Convert.ToDouble(text);
                }

                e.Handled = false;
            }
            catch (Exception)
            {
                // Marking the event handled stops the keystroke from reaching the text box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Event when Ctrl-V has been pressed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">DataObject PastingEvent Args</param>
        private void NumberTextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Paste data that is not a string is refused outright.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string val = (string)e.DataObject.GetData(typeof(string));
                TextBox textBox = (TextBox)sender;
                string text = textBox.Text;

                if (!string.IsNullOrEmpty(textBox.SelectedText))
                {
                    text = text.Remove(textBox.SelectionStart, textBox.SelectionLength);
                }

                // The pasted text is merged the same way as typed text, replacing the selection,
                // so the whole resulting text is checked rather than the fragment alone.
                val = text.Insert(textBox.CaretIndex, val);

                try
                {
                    Convert.ToDouble(val);
                }
                catch (Exception)
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Called when Value is changed
        /// </summary>
        /// <param name="d"> sender</param>
        /// <param name="e">Dependency property changed eventargs</param>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ModNumericUpDown modNumericBox = d as ModNumericUpDown;
            modNumericBox.numberTextBox.Text = modNumericBox.Value.ToString();
        }

        /// <summary>
        /// Event when a key is released in the TextBox
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"> arguments</param>
        private void NumberTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter commits the typed text immediately, using the same path as losing focus.
            if (e.Key == Key.Return)
            {
                ModNumericUpDown_LostFocus(sender);
            }
        }

        /// <summary>
        /// Event when the TextBox loses focus
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void NumberTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ModNumericUpDown_LostFocus(sender);
        }

        /// <summary>
        /// Event when lost focus from control
        /// </summary>
        /// <param name="sender">sender</param>
        private void ModNumericUpDown_LostFocus(object sender)
        {
            string text = (sender as TextBox).Text;
            decimal enteredValue;
            // Empty text counts as 0. If TryParse fails, for example on an exponent form that
            // passed the double check, enteredValue stays 0, so the text commits as 0 clamped into
            // range.
            decimal.TryParse(string.IsNullOrEmpty(text) ? "0" : text, out enteredValue);
            // Rounding again in the Value setter changes nothing, since an already rounded value
            // has a remainder of 0. With Minimum 0, Maximum 10 and Resolution 0.5, typing 2.7
            // leaves the box showing 2.5.
            this.Value = this.RoundToResolution(enteredValue);
            (sender as TextBox).Text = this.Value.ToString();
        }

        /// <summary>
        /// Event when we press the increment button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void IncrementButton_Click(object sender, RoutedEventArgs e)
        {
            decimal value = this.Value;
            // At the top the step is clamped: with Maximum 10, Resolution 1 and Value 9.5, the sum
            // 10.5 resolves to 10.
            this.Value = this.RoundToResolution(value + this.Resolution);
        }

        /// <summary>
        /// Event when we press the decrement button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void DecrementButton_Click(object sender, RoutedEventArgs e)
        {
            decimal value = this.Value;
            // At the bottom the step is clamped: with Minimum 0 and Value 0.3, the difference
            // resolves to 0.
            this.Value = this.RoundToResolution(value - this.Resolution);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModNumericUpDown" /> class.
        /// </summary>
        public ModNumericUpDown()
        {
            // The styles come from a resource dictionary in another assembly; a missing key yields
            // a null style because of the as casts.
            ResourceDictionary rd = new ResourceDictionary { Source = new Uri("/DortaTor.Plugins.SigmaStudioControls;component/Styles.xaml", UriKind.RelativeOrAbsolute) };
            // Resolution is set before any child exists, which works because its setter touches
            // only the dependency property.
            this.Resolution = 1;
            Style controlStyle = rd["ControlStyle"] as Style;
            Style buttonStyleLeft = rd["ButtonStyleL"] as Style;
            Style buttonStyleRigh = rd["ButtonStyleR"] as Style;
            Style textBoxStyle = rd["TextBoxStyle"] as Style;

            Grid outerGrid = new Grid();
            outerGrid.Height = 30;
            // Grid layout: column 0 holds the decrement button, column 1 the text box, and column
            // 2 the increment button. The button columns are fixed at 25 pixels and the text
            // column takes the rest.
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25) });

            this.numberTextBox = new TextBox();
            this.numberTextBox.Style = textBoxStyle;
            this.numberTextBox.PreviewTextInput += new TextCompositionEventHandler(this.NumberTextBox_PreviewTextInput);
            // Pasting goes through DataObject's pasting event rather than PreviewTextInput, so it
            // needs its own check.
            DataObject.AddPastingHandler(this.numberTextBox, new DataObjectPastingEventHandler(this.NumberTextBox_Pasting));
            this.numberTextBox.KeyUp += new KeyEventHandler(this.NumberTextBox_KeyUp);
            this.numberTextBox.LostFocus += new RoutedEventHandler(this.NumberTextBox_LostFocus);

            /////textbox border        
            Border textBoxBorder = new Border();
            textBoxBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            textBoxBorder.VerticalAlignment = VerticalAlignment.Center;
            textBoxBorder.Height = this.numberTextBox.Height;
            textBoxBorder.CornerRadius = new CornerRadius(3d);
            textBoxBorder.BorderThickness = new Thickness(1.5, 1.5, 1.5, 1.5);
            // The border brush matches the text box background, so only the rounded outline shows.
            textBoxBorder.BorderBrush = this.numberTextBox.Background;
            textBoxBorder.Child = this.numberTextBox;
            outerGrid.Children.Add(textBoxBorder);

            Grid.SetColumn(textBoxBorder, 1);
           

            this.editTextBox = this.numberTextBox;

            Button lowerButton = new Button();
            lowerButton.Style = buttonStyleLeft;
            lowerButton.Click += new RoutedEventHandler(this.DecrementButton_Click);
            lowerButton.VerticalAlignment = VerticalAlignment.Center;

            TextBlock buttomArrowTextBlock = new TextBlock();

            Button upperButton = new Button();
            upperButton.Style = buttonStyleRigh;
            upperButton.Click += new RoutedEventHandler(this.IncrementButton_Click);
            upperButton.VerticalAlignment = VerticalAlignment.Center;

            TextBlock upperArrowTextBlock = new TextBlock();

            outerGrid.Children.Add(lowerButton);
            Grid.SetColumn(lowerButton, 0);

            outerGrid.Children.Add(upperButton);
            Grid.SetColumn(upperButton, 2);


            ///// Border
            this.border = new Border();
            this.border.Style = controlStyle;
            // These widths come from the styled text box width at construction time; the TextWidth
            // default does not raise OnTextWidthChanged, so it does not apply here.
            this.border.Width = this.numberTextBox.Width + 50;
            this.border.Height = 30;
            this.border.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.border.VerticalAlignment = VerticalAlignment.Stretch;
            this.border.Child = outerGrid;

            this.viewBox = new Viewbox();
            this.viewBox.Height = 30;
            this.viewBox.Width = this.numberTextBox.Width + 50;
            this.viewBox.Child = this.border;
            this.viewBox.VerticalAlignment = VerticalAlignment.Center;
            this.viewBox.HorizontalAlignment = HorizontalAlignment.Center;
            // Uniform stretch scales the whole 30-pixel-high control to fit the viewbox while
            // keeping its proportions.
            this.viewBox.Stretch = Stretch.Uniform;
            this.Content = this.viewBox;
        }
    }
}
