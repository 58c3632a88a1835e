using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;    // This gives the DebuggerStepThrough attribute


namespace iObbevex_Programmer.Class_Source {
/// <summary>
/// Wraps a hidden-scale NumericUpDown whose internal value is ten times the shown value, so the
/// text box shows one decimal place; the spinner range 0 to 350 shows as 0.0 to 35.0.
/// </summary>
internal class PPCNumericUpDown: Control {
internal delegate void ValueChangeHandler();
internal event ValueChangeHandler ValueChanged;

internal PPCNumericUpDown() {
    this.textBox1 = new TextBox();
    // Four characters fit the "00.0" format written by numericUpDown_ValueChanged.
    textBox1.MaxLength = 4;
    textBox1.Height = 24; // Need to set this to something for the OnResize()
    textBox1.Font = new Font("Arial", 10, FontStyle.Regular);
    textBox1.TextAlign = HorizontalAlignment.Right;
    textBox1.Validated += new EventHandler(this.textBox1_Validated);
    textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
    textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
    textBox1.KeyUp += new KeyEventHandler(this.textBox1_KeyUp);

    numericUpDown = new NumericUpDown();
    numericUpDown.ReadOnly = true;
    numericUpDown.Top = textBox1.Top;
    numericUpDown.Left = textBox1.Width;
    numericUpDown.Height = textBox1.Height;
    numericUpDown.Width = 32;

    numericUpDown.Minimum = 0;
    numericUpDown.Maximum = 350;
    numericUpDown.Value = 0;
    numericUpDown.ValueChanged +=new EventHandler(this.numericUpDown_ValueChanged);

    this.Controls.Add(this.textBox1);
    this.Controls.Add(this.numericUpDown);

    // Setting the size fires OnResize, which lays out both child controls, so it has to run after
    // they exist.
    this.Width = 50;  // These need to stay after the controls are added
    this.Height = 24;
	}

protected override void OnResize(EventArgs e)
	{
	// Restrict the control to a minimum size
	if (this.Width < 60) this.Width = 60;
	if (this.Height < 20) this.Height = 20;
	
    base.OnResize(e);
    textBox1.Height = this.Height; 
    numericUpDown.Height = this.Height;
    numericUpDown.Left = (this.Width - numericUpDown.Width);
    // The text box is 6 pixels wider than the space left, so it runs under the spinner's edge.
    textBox1.Width = this.Width - numericUpDown.Width + 6;
	}

private void textBox1_Validated(object sender, EventArgs e)
	{
	// Text that does not parse, or a value outside the range, leaves Value as it was.
	try {this.Value = Convert.ToDecimal(this.textBox1.Text);}
	catch {}
	}

#region	private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)......
bool nonNumberEntered;
/// <summary>
/// Only digits, Backspace and a single period get through; the flag set here makes KeyPress drop
/// everything else.
/// </summary>
private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
	this.nonNumberEntered = false;
	if( ( e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9 ) &&
		( e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9 ) &&
		e.KeyCode != Keys.Back ) 
		{
		// Is it the period?
		if (e.KeyValue == 190)
			{
			// Jump out if there is already a period
			if (this.textBox1.Text.IndexOf(".") >= 0) 
				{
				nonNumberEntered = true;
				return;
				}
			}
		else
			{
			nonNumberEntered = true;		
			}
		}
	}
#endregion	End of - private void textBox1_KeyDown....

#region	private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
	if(nonNumberEntered == true)
		{
		e.Handled = true;
		}
	}
#endregion	End of - private void textBox1_KeyPress....
	
bool updatingFromText;
private void textBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	{
	// Updates Value on every key release, so the spinner follows typing without waiting for focus
	// to leave.
	updatingFromText = true;
	try {this.Value = Convert.ToDecimal(this.textBox1.Text);}
	catch {}
	updatingFromText = false;
	}

private void numericUpDown_ValueChanged(object sender, EventArgs e)
	{
	// Converts back from tenths, e.g. an internal 125 shows as "12.5".
	decimal temp = numericUpDown.Value/10;
	// Rewriting Text moves the caret, so its position is saved first and restored afterwards.
	if (!updatingFromText)
		{
		int cursor = this.textBox1.SelectionStart;
		this.textBox1.Text = temp.ToString("00.0");
		this.textBox1.SelectionStart = cursor;
		}
	// A change that the form makes in answer to the typed value is shown again.
	updatingFromText = false;
	if (ValueChanged != null)
		{
		ValueChanged();
		}
	}

/// <summary>
/// Get / Set the lower limit of acceptable values that have been set.
/// </summary>
internal decimal Minimum
	{
	get{return (numericUpDown.Minimum / 10);}
	// The cast to int drops the fraction before scaling, so 2.7 becomes a limit of 2.0.
	set{this.numericUpDown.Minimum = ((int)value*10);}
	}

/// <summary>
/// Get / Set the upper limit of acceptable values that have been set.
/// </summary>
	internal decimal Maximum
		{
		get{return (numericUpDown.Maximum / 10);}
		set{this.numericUpDown.Maximum = ((int)value*10);}
		}

/// <summary>
/// Get / Set the value of the NumericUpDown.
/// </summary>
	internal decimal Value
	{
	get{return (numericUpDown.Value / 10);}
	// Scaled without truncation, so 1.25 becomes an internal 12.5.
	set{numericUpDown.Value = value*10;}
	}

NumericUpDown numericUpDown;
private TextBox textBox1;

}
}
