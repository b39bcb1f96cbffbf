using System;
using System.Drawing;
using System.Windows.Forms;

using GuardMobile_core;
using DorsaVia;

namespace GuardMobile
{
  public partial class PinConfirmationDialog : Form
  {
    private string pin = "";

    public PinConfirmationDialog()
    {
      InitializeComponent();
    }

    private void PinConfirmationDialog_Resize(object sender, EventArgs e)
    {
      // Centres the box horizontally, below the title, the 1-pixel separator and the description.
      TB_pin.Location = new Point((this.Width - TB_pin.Width)/2, panel3.Height + label1.Height + label2.Height);
    }

    private void BTN_action1_Click(object sender, EventArgs e)
    {
      if (TB_pin.Text.Trim().Length > 0)
        pin = TB_pin.Text.Trim();
      else
        pin = "";
      // Clears the box so the entered PIN does not stay in the control.
      TB_pin.Text = "";

      this.Close();
    }

    private void BTN_action2_Click(object sender, EventArgs e)
    {
      pin = "";
      TB_pin.Text = "";
      this.Close();
    }

    public string PIN
    {
      get
      {
        // A blank entry or Cancel yields null. Otherwise the trimmed text is returned.
        if (pin.Trim().Length > 0)
          return pin.Trim();
        else
          return null;
      }
    }

    private void PinConfirmationDialog_Load(object sender, EventArgs e)
    {
      TB_pin.Text = "";
      pin = "";
      BTN_action1.Text = ConfigManager.myLanguageManager.Translate("Enter");
      BTN_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");

      label1.Text = ConfigManager.myLanguageManager.Translate("Please enter device PIN:");
      label2.Text = ConfigManager.myLanguageManager.Translate("To change settings of GuardMobile, you need to enter the device PIN of this device.");
      // Any exception from enabling the input panel is ignored, so loading still completes.
      try { inputPanel1.Enabled = true; }
      catch (Exception) { }
      TB_pin.Focus();
    }

    private void BTN_key_Click(object sender, EventArgs e)
    {
      inputPanel1.Enabled = !inputPanel1.Enabled;
      TB_pin.Focus();
    }

    private void PinConfirmationDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      inputPanel1.Enabled = false;
    }

    /// <summary>
    /// F1 acts as Enter and F2 as Cancel. KeyPreview lets the form see these keys first.
    /// </summary>
    private void PinConfirmationDialog_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == System.Windows.Forms.Keys.F1)
      {
        BTN_action1_Click(sender, e);
        e.Handled = true;
      }
      if (e.KeyCode == System.Windows.Forms.Keys.F2)
      {
        BTN_action2_Click(sender, e);
        e.Handled = true;
      }
    }

    /// <summary>
    /// The task bar is hidden only while this dialog is active and restored when it loses focus.
    /// </summary>
    private void PinConfirmationDialog_Deactivate(object sender, EventArgs e)
    {
      this.Text = "";
      DorsaVia.TaskBarHelper.Show();
    }

    private void PinConfirmationDialog_Activated(object sender, EventArgs e)
    {
      this.Text = "GuardMobile";
      DorsaVia.TaskBarHelper.Hide();
      this.Refresh();
    }
  } // class PinConfirmationDialog
}
