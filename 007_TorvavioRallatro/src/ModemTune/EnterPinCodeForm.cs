/*
 * Dialog for entering a SIM-card PIN. It accepts only digits and control keys, and enables OK only
 * when the trimmed text has exactly four characters. EnterPinCode tells the caller after closing
 * whether OK ended the dialog; closing by the title bar leaves it false.
 */
using System;
using System.Windows.Forms;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Окно ввода PIN-кода SIM-карты.
	/// </summary>
	internal partial class EnterPinCodeForm : Form
	{
		/// <summary> Пользователь ввел PIN-код и нажал "ОК". </summary>
		public bool EnterPinCode { get; private set; }

		/// <summary> Введенный PIN-код. </summary>
		public string PinCode
		{
			get { return pinCodeTextBox.Text.Trim(); }
		}

		public EnterPinCodeForm()
		{
			InitializeComponent();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			EnterPinCode = true;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			EnterPinCode = false;
			Close();
		}

		private void pinCodeTextBox_TextChanged(object sender, EventArgs e)
		{
			okButton.Enabled = pinCodeTextBox.Text.Trim().Length == 4;
		}

		private void pinCodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Control characters pass through, so Backspace still works.
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
		}
	}
}
