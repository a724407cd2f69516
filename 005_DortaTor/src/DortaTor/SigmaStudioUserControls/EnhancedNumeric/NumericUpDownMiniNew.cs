/*
 * Builds a decimal-only numeric spin box in code: a text box beside two stacked buttons, inside a
 * Viewbox that scales uniformly. Maximum, Minimum, Resolution and Value are dependency properties.
 * The buttons, Return in the text box and outside writes to Value all pass through the Value
 * setter, which clamps and snaps the number with toValidValue and writes the text. Keystrokes and
 * pastes are blocked when the text they would produce would not parse as a double.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DortaTor.SigmaStudioUserControls.EnhancedNumeric
{
	public class NumericUpDownMiniNew : UserControl
	{
		public NumericUpDownMiniNew()
		{
			var resourceDictionary = new ResourceDictionary
			{
				Source = new Uri("/DortaTor.Plugins.SigmaStudioControls;component/Controls/AnalogControls.xaml", UriKind.RelativeOrAbsolute)
			};
			var style = resourceDictionary["Border_Style"] as Style;
			var style2 = resourceDictionary["Button_Style_Up"] as Style;
			var style3 = resourceDictionary["Button_Style_Down"] as Style;
			var style4 = resourceDictionary["TextBox_Style_Default"] as Style;
			var grid = new Grid
			{
				Width = 70.0,
				Height = 25.0
			};
			grid.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = new GridLength(50.0)
			});
			grid.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = new GridLength(20.0)
			});
			textBox = new TextBox
			{
				Style = style4
			};
			textBox.PreviewTextInput += PreviewTextInput;
			DataObject.AddPastingHandler(textBox, TextBox_Pasting);
			textBox.KeyUp += textBox_KeyUp;
			textBox.Text = "0";
			var border = new Border
			{
				HorizontalAlignment = HorizontalAlignment.Stretch,
				VerticalAlignment = VerticalAlignment.Center,
				Height = textBox.Height,
				CornerRadius = new CornerRadius(2.0),
				BorderThickness = new Thickness(1.5, 1.5, 1.5, 1.5),
				BorderBrush = textBox.Background,
				Child = textBox
			};
			grid.Children.Add(border);
			Grid.SetColumn(border, 0);
			TbxNumeric = textBox;
			textBox.VerticalAlignment = VerticalAlignment.Center;
			textBox.HorizontalAlignment = HorizontalAlignment.Center;
			var dockPanel = new DockPanel();
			var button = new Button
			{
				Style = style3
			};
			button.Click += ButtonUpClick;
			DockPanel.SetDock(button, Dock.Top);
			var button2 = new Button
			{
				Style = style2
			};
			button2.Click += ButtonDownClick;
			DockPanel.SetDock(button2, Dock.Bottom);
			dockPanel.Children.Add(button);
			dockPanel.Children.Add(button2);
			grid.Children.Add(dockPanel);
			Grid.SetColumn(dockPanel, 1);
			bdrContainer = new Border
			{
				Style = style,
				Width = 70.0,
				Height = 25.0,
				HorizontalAlignment = HorizontalAlignment.Stretch,
				VerticalAlignment = VerticalAlignment.Stretch,
				Child = grid
			};
			vwbContainer = new Viewbox
			{
				Width = 70.0,
				Height = 25.0,
				Child = bdrContainer,
				VerticalAlignment = VerticalAlignment.Center,
				HorizontalAlignment = HorizontalAlignment.Center,
				Stretch = Stretch.Uniform
			};
			Content = vwbContainer;
			// The step is 0.01. Maximum and Minimum have no registered default and start at 0, so
			// values clamp to 0 until Maximum is set.
			Resolution = 0.01m;
		}

		public Size DefaultSize
		{
			get
			{
				return new Size(40.0, 20.0);
			}
		}

		public string Caption
		{
			get
			{
				return "Enhanced Numeric [Filter coefficient]";
			}
		}

		public decimal Maximum
		{
			get
			{
				return (decimal)GetValue(MaximumProperty);
			}
			set
			{
				SetValue(MaximumProperty, value);
			}
		}

		public decimal Minimum
		{
			get
			{
				return (decimal)GetValue(MinimumProperty);
			}
			set
			{
				// Only the shown text takes the new minimum; Value is not reclamped until the next
				// commit.
				textBox.Text = value.ToString();
				SetValue(MinimumProperty, value);
			}
		}

		public decimal Resolution
		{
			get
			{
				return (decimal)GetValue(ResolutionProperty);
			}
			set
			{
				// A zero step is ignored, so the modulo in toValidValue never divides by zero.
				if (value != 0m)
				{
					SetValue(ResolutionProperty, value);
				}
			}
		}

		public decimal Value
		{
			get
			{
				return (decimal)GetValue(ValueProperty);
			}
			set
			{
				textBox.KeyUp -= textBox_KeyUp;
				// The text is written before the property; if the value changed,
				// valueChangedCallback writes the same number again. Decimal keeps the input's
				// scale, so 1.237 snapped to 0.01 shows as 1.230.
				textBox.Text = toValidValue(value).ToString();
				SetValue(ValueProperty, toValidValue(value));
				textBox.KeyUp += textBox_KeyUp;
			}
		}

		/// <summary>
		/// Clamps to [Minimum, Maximum], then truncates onto the grid Minimum + k·Resolution. With
		/// Minimum 0 and Resolution 0.01, input 1.237 leaves remainder 0.007 and returns 1.230.
		/// Values clamped to a bound are returned as they are, even when they lie off the grid.
		/// </summary>
		private decimal toValidValue(object val)
		{
			var result = default(decimal);
			if (Convert.ToDecimal(val) > Maximum)
			{
				result = Maximum;
			}
			else if (Convert.ToDecimal(val) < Minimum)
			{
				result = Minimum;
			}
			else
			{
				if (Resolution == 0m)
				{
					Resolution = 0.01m;
				}
				var d = (Convert.ToDecimal(val) - Minimum) % Resolution;
				result = Convert.ToDecimal(val) - d;
				if (result < Minimum)
				{
					result = Minimum;
				}
			}
			return result;
		}

		private void PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			var textbox = (TextBox)sender;
			var text = textbox.Text;
			if (!string.IsNullOrEmpty(textbox.SelectedText))
			{
				text = text.Remove(textbox.SelectionStart, textbox.SelectionLength);
			}
			// The typed text goes in at the caret after the selection is removed, so the check
			// sees exactly what the box would hold.
			text = text.Insert(textbox.CaretIndex, e.Text);
			try
			{
				// A lone minus sign is let through so a negative number can be started; other text
				// must parse as a double or the keystroke is blocked.
				if (text != "-")
				{
					Convert.ToDouble(text);
				}
				e.Handled = false;
			}
			catch (Exception)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Builds the text the paste would produce and cancels the paste unless it parses as a
		/// double. Non-string data is always cancelled.
		/// </summary>
		private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
		{
			if (e.DataObject.GetDataPresent(typeof(string)))
			{
				string text = (string)e.DataObject.GetData(typeof(string));
				var textBox = (TextBox)sender;
				var text2 = textBox.Text;
				if (!string.IsNullOrEmpty(textBox.SelectedText))
				{
					text2 = text2.Remove(textBox.SelectionStart, textBox.SelectionLength);
				}
				text = text2.Insert(textBox.CaretIndex, text);
				try
				{
					Convert.ToDouble(text);
					return;
				}
				catch (Exception)
				{
					e.CancelCommand();
					return;
				}
			}
			e.CancelCommand();
		}

		private static void valueChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var numericUpDownMiniNew = sender as NumericUpDownMiniNew;
			// Shows Value as stored, including changes made without the CLR setter, for example
			// through a binding.
			numericUpDownMiniNew.textBox.Text = numericUpDownMiniNew.Value.ToString();
		}

		private void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Only Return commits typed text; other keys leave Value unchanged.
			if (e.Key == Key.Return)
			{
				sendValue(sender);
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			sendValue(sender);
		}

		/// <summary>
		/// Empty text, or text that does not parse (such as a lone minus sign), commits as 0,
		/// which is then clamped into range.
		/// </summary>
		private void sendValue(object sender)
		{
			decimal.TryParse(string.IsNullOrEmpty((sender as TextBox).Text)
				? "0"
				: (sender as TextBox).Text, out decimal enteredValue);
			// The setter clamps again. The text is then rewritten from Value, so a rejected or
			// out-of-range entry is replaced by the committed number, even when Value did not
			// change.
			Value = toValidValue(enteredValue);
			(sender as TextBox).Text = Value.ToString();
		}

		private void ButtonUpClick(object sender, RoutedEventArgs e)
		{
			var value = Value;
			// With Minimum 0, Maximum 1 and Resolution 0.01, Value 1 steps to 1.01 and clamps back
			// to 1.
			Value = toValidValue(value + Resolution);
		}

		private void ButtonDownClick(object sender, RoutedEventArgs e)
		{
			var value = Value;
			Value = toValidValue(value - Resolution);
		}

		/// <summary>
		/// The text box that the handlers and the Value setter read and write; TbxNumeric holds the
		/// same instance.
		/// </summary>
		private TextBox textBox;

		private TextBox TbxNumeric;

		private Viewbox vwbContainer;

		private Border bdrContainer;

		public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum",
			typeof(decimal), typeof(NumericUpDownMiniNew));

		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum",
			typeof(decimal), typeof(NumericUpDownMiniNew));

		public static readonly DependencyProperty ResolutionProperty = DependencyProperty.Register("Resolution",
			typeof(decimal), typeof(NumericUpDownMiniNew));

		/// <summary>
		/// Value's callback keeps the text in step with every change to the property, not just
		/// those made through the setter.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal),
			typeof(NumericUpDownMiniNew), new PropertyMetadata(valueChangedCallback));
	}
}
