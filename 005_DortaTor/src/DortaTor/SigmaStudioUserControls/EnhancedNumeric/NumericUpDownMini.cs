/*
 * Builds a small numeric spin box entirely in code: a text box beside two stacked buttons, inside
 * a Viewbox that scales uniformly. Maximum, Minimum, Resolution, DisplayHex and Value are
 * dependency properties. The buttons, Return in the text box and outside writes to Value all go
 * through the Value setter. That setter clamps and snaps the number with toValidValue and shows it
 * as decimal or as 0x-prefixed hex. Keystrokes and pastes are checked against the text they would
 * produce and blocked when that text would not parse.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DortaTor.SigmaStudioUserControls.EnhancedNumeric
{
	public class NumericUpDownMini : UserControl
	{
		public NumericUpDownMini()
		{
			var resourceDictionary = new ResourceDictionary
			{
				Source = new Uri("/DortaTor.Plugins.SigmaStudioControls;component/Controls/AnalogControls.xaml", UriKind.RelativeOrAbsolute)
			};
			var style = resourceDictionary["Border_Style"] as Style;
			var style2 = resourceDictionary["Button_Style_Up"] as Style;
			var style3 = resourceDictionary["Button_Style_Down"] as Style;
			var style4 = resourceDictionary["TextBox_Style_Default"] as Style;
			// Fixed 70x25 layout: column 0, 50 wide, holds the bordered text box; column 1, 20
			// wide, holds the two buttons.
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
			// The top button is wired to ButtonUpClick and raises Value by one Resolution step;
			// the bottom button lowers it.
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
			// Resolution has no registered default and starts at 0, so this sets the step to 1.
			// Maximum and Minimum stay at 0 until assigned, so until then every value clamps to 0.
			Resolution = 1m;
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
				// Only the shown text takes the new minimum; Value is not reclamped, so the box
				// can differ from Value until the next commit.
				textBox.Text = value.ToString();
				SetValue(MinimumProperty, value);
			}
		}

		public bool DisplayHex
		{
			get
			{
				return (bool)GetValue(DisplayHexProperty);
			}
			set
			{
				SetValue(DisplayHexProperty, value);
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
				// KeyUp is detached while the value and text are rewritten, then reattached, which
				// leaves exactly one subscription.
				textBox.KeyUp -= textBox_KeyUp;
				// When the value changes, valueChangedCallback also writes the text; the writes
				// below refresh the text even when the value is unchanged.
				SetValue(ValueProperty, toValidValue(value));
				if (DisplayHex)
				{
					// The cast to ulong drops any fraction, so 255.7 shows as 0xFF.
					textBox.Text = "0x" + ((ulong)Value).ToString("X", CultureInfo.CurrentCulture);
				}
				else
				{
					textBox.Text = toValidValue(value).ToString();
				}
				textBox.KeyUp += textBox_KeyUp;
			}
		}

		/// <summary>
		/// Clamps to [Minimum, Maximum], then truncates onto the grid Minimum + k·Resolution. With
		/// Minimum 0.5 and Resolution 1, input 3.2 leaves (3.2 − 0.5) % 1 = 0.7 and returns 2.5. A
		/// clamped bound is returned unsnapped: with Minimum 0, Resolution 1 and Maximum 10.5,
		/// input 11 returns 10.5.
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
					Resolution = 1m;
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
			try
			{
				// When the box holds only the prefix, the check runs on "0" and the caret is
				// clamped to its length, so typing F yields "0F", which parses as hex.
				if (text == "0x")
				{
					text = "0";
				}
				text = text.Insert(Math.Min(textbox.CaretIndex, text.Length), e.Text);
				if (DisplayHex)
				{
					// Base-16 Convert.ToUInt64 accepts a leading 0x, so longer hex text can keep
					// its prefix. Any parse exception is caught below and blocks the keystroke.
					Convert.ToUInt64(text, 16);
				}
				else if (text != "-")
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
		/// double, in hex mode as well. Non-string data is always cancelled.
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
			var numericUpDownMini = sender as NumericUpDownMini;
			if (numericUpDownMini.DisplayHex)
			{
				numericUpDownMini.textBox.Text = "0x" + ((ulong)numericUpDownMini.toValidValue(numericUpDownMini.Value)).ToString("X", CultureInfo.CurrentCulture);
				return;
			}
			numericUpDownMini.textBox.Text = numericUpDownMini.Value.ToString();
		}

		/// <summary>
		/// Re-renders the current value in the newly chosen format; Value itself is not changed.
		/// </summary>
		private static void displayHexChangedHandler(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			var numericUpDownMini = sender as NumericUpDownMini;
			var d = numericUpDownMini.toValidValue(numericUpDownMini.Value);
			if (numericUpDownMini.DisplayHex)
			{
				numericUpDownMini.textBox.Text = "0x" + ((ulong)d).ToString("X", CultureInfo.CurrentCulture);
				return;
			}
			numericUpDownMini.textBox.Text = d.ToString(CultureInfo.CurrentCulture);
		}

		private void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				sendValue(sender);
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			sendValue(sender);
		}

		private void sendValue(object sender)
		{
			decimal value;
			// Hex text is not clamped here; the Value setter clamps it. A parse failure, including
			// a number too large for ulong, commits 0, which the setter then clamps into range.
			if (DisplayHex)
			{
				try
				{
					value = Convert.ToUInt64(string.IsNullOrEmpty((sender as TextBox).Text)
						? "0"
						: (sender as TextBox).Text, 16);
				}
				catch (Exception)
				{
					value = default;
				}
			}
			else
			{
				try
				{
					value = toValidValue(Convert.ToDecimal(string.IsNullOrEmpty((sender as TextBox).Text)
						? "0"
						: (sender as TextBox).Text));
				}
				catch (Exception)
				{
					value = default;
				}
			}
			Value = value;
		}

		private void ButtonUpClick(object sender, RoutedEventArgs e)
		{
			var value = Value;
			// With Minimum 0.5, Resolution 1 and Maximum 10, Value 9.5 steps to 10.5, which clamps
			// to 10.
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

		/// <summary>
		/// Only DisplayHex registers a default, so the decimal properties start at 0.
		/// </summary>
		public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum",
			typeof(decimal), typeof(NumericUpDownMini));

		public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum",
			typeof(decimal), typeof(NumericUpDownMini));

		public static readonly DependencyProperty ResolutionProperty = DependencyProperty.Register("Resolution",
			typeof(decimal), typeof(NumericUpDownMini));

		public static readonly DependencyProperty DisplayHexProperty = DependencyProperty.Register("DisplayHex",
			typeof(bool), typeof(NumericUpDownMini), new PropertyMetadata(false, displayHexChangedHandler));

		/// <summary>
		/// The callback keeps the text in step even when Value changes without the CLR setter, for
		/// example through a binding.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal),
			typeof(NumericUpDownMini), new PropertyMetadata(valueChangedCallback));
	}
}
