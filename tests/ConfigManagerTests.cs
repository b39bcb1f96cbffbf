using System;
using System.IO;
using System.Windows.Forms;
using GuardMobile_core;
using Microsoft.Win32;
using Xunit;

namespace GuardMobile.Tests
{
  public class ConfigManagerTests : ProgramTest
  {
    [Fact]
    public void SettingsAreSavedCancelKeepsTheTextsAndAllSurvivesARestart()
    {
      GuardMobile form = Open();
      DialogStep save = delegate(Form dialog)
      {
        // An unregistered copy shows DEMOVERSION as Client1, and the PIN box cannot be changed.
        Assert.Equal("DEMOVERSION", Ui.Field<TextBox>(dialog, "TB_allowedclient1").Text);
        Assert.False(Ui.Field<TextBox>(dialog, "TB_PIN").Enabled);
        Ui.Field<TextBox>(dialog, "TB_devicename").Text = "Phone A";
        Ui.Field<CheckBox>(dialog, "CHB_rebootnot").Checked = true;
        Ui.Click(dialog, "Save");
      };
      // Each dialog that opens, in order, takes one step; the settings dialog is the fourth.
      using (Ui ui = new Ui("OK", "1234>Enter", "No", save, "No"))
        Ui.ClickField(form, "MI_settings");
      DialogStep cancel = delegate(Form dialog)
      {
        Assert.Equal("Phone A", Ui.Field<TextBox>(dialog, "TB_devicename").Text);
        Ui.Field<TextBox>(dialog, "TB_devicename").Text = "Phone B";
        Ui.Field<CheckBox>(dialog, "CHB_rebootnot").Checked = false;
        Ui.Click(dialog, "Cancel");
      };
      using (Ui ui = new Ui("OK", "1234>Enter", "No", cancel))
      {
        Ui.ClickField(form, "MI_settings");
        // Done shows that no step was left over when the Cancel was answered.
        Assert.True(ui.Done, ui.ToString());
      }
      Close(form);
      // Closing the main form also disposes the dialogs it kept in these fields.
      Assert.True(Ui.Field<Form>(form, "pcd").IsDisposed);
      Assert.True(Ui.Field<Form>(form, "cfd").IsDisposed);

      ConfigManager.Load();
      // The name typed before Cancel is dropped.
      Assert.Equal("Phone A", ConfigManager.DeviceName);
      Assert.Equal("DEMOVERSION", ConfigManager.Client1);
      Assert.Equal("1234", ConfigManager.SecretPIN);
      // The reboot notice unticked before Cancel is what Load reads back.
      Assert.False(ConfigManager.RebootNotificationEnabled);
    }

    [Fact]
    public void GermanTranslatesTheMainFormAndStaysAfterARestart()
    {
      GuardMobile form = Open();
      using (Ui ui = new Ui("German>OK"))
        Ui.ClickField(form, "MI_lang");
      Assert.Equal("Menü", Ui.Field<Button>(form, "BTN_action2").Text);
      Assert.Equal("Einstellungen", Ui.Field<MenuItem>(form, "MI_settings").Text);
      // The status text is translated as well.
      Assert.Equal("INAKTIV", Ui.Field<Label>(form, "LBL_status").Text);
      Close(form);

      ConfigManager.Load();
      // The chosen language is stored and read back by Load.
      Assert.Equal("German", ConfigManager.LangID);
      using (Ui ui = new Ui("OK", "1234>OK", "No"))
      {
        form = new GuardMobile();
        // A new main form shows the unregistered notice in German.
        Assert.Contains("Unregistrierte Version", ui.ToString());
      }
      Close(form);
      ConfigManager.LangID = "English";
    }

    [Fact]
    public void OnlyTheStoredPinOpensAndTheThirdWrongOneClosesTheForm()
    {
      GuardMobile form = Open();
      // Each wrong PIN is followed by two messages; the third wrong one ends the form.
      using (Ui ui = new Ui("OK", "9999>Enter", "OK", "OK", "4321>Enter", "OK", "OK", "0000>Enter", "OK"))
      {
        Ui.ClickField(form, "MI_clearfail");
        Assert.True(ui.Done, ui.ToString());
        // The message after the third wrong PIN counts 3/3.
        Assert.Contains("3/3", ui.ToString());
      }
      Assert.True(form.IsDisposed);
      // Close skips a form that is already disposed.
      Close(form);
    }

    [Fact]
    public void TheFailLogShowsOnTheMainFormAndIsCleared()
    {
      SMSInterceptor.Start();
      Receive("+555", "LOCK 0000");
      // The newest entry of the fail log is the last one.
      string line = ConfigManager.FailLogGet(ConfigManager.FailLogCount - 1);
      Assert.Contains("+555: wrong PIN", line);

      GuardMobile form = Open();
      form.Refresh();
      // A non-empty fail log enables the clear menu item.
      Assert.True(Ui.Field<MenuItem>(form, "MI_clearfail").Enabled);
      using (Ui ui = new Ui("OK", "1234>Enter"))
        Ui.ClickField(form, "MI_clearfail");
      Close(form);

      ConfigManager.Load();
      // After clearing, every entry reads "" even after Load.
      for (int i = 0; i < ConfigManager.FailLogCount; i++)
        Assert.Equal("", ConfigManager.FailLogGet(i));
    }

    [Fact]
    public void ARegistrationCodeIsKeptButUnlocksNothing()
    {
      GuardMobile form;
      using (Ui ui = new Ui("OK", "1234>Enter", "Yes", "ABC-123>OK"))
        form = new GuardMobile();
      // The code is stored, but registration stays off.
      Assert.Equal("ABC-123", ConfigManager.regcode);
      Assert.False(ConfigManager.IsRegistered);
      // A Cancel in the registration form leaves the stored code unchanged.
      using (Ui ui = new Ui("Cancel"))
        GuardMobile.ShowRegistrationForm();
      form.Show();
      Close(form);

      ConfigManager.Load();
      Assert.Equal("ABC-123", ConfigManager.regcode);
      Assert.False(ConfigManager.IsRegistered);
    }

    [Fact]
    public void AboutShowsNameAndVersion()
    {
      GuardMobile form = Open();
      using (Ui ui = new Ui("OK"))
      {
        Ui.ClickField(form, "MI_about");
        // The version shown comes from the assembly.
        Assert.Contains("About: GuardMobile " + typeof(ConfigManager).Assembly.GetName().Version, ui.ToString());
      }
      Close(form);
    }

    [Fact]
    public void ActivationTurnsTheSmsBubbleOffOnYesAndThenNoLongerAsks()
    {
      // The SMS bubble is left on so that activation asks about it.
      ConfigManager.DisableSMSBubble(false);
      GuardMobile form = Open();
      using (Ui ui = new Ui("OK", "1234>Enter", "Yes", "OK"))
      {
        Ui.ClickField(form, "BTN_action1");
        Assert.Contains("SMS Bubble enabled", ui.ToString());
      }
      Assert.False(ConfigManager.SMSBubbleEnabled);
      // Deactivating lets the next click activate again.
      SMSInterceptor.DeactivateIntercepting();
      using (Ui ui = new Ui("OK", "1234>Enter", "OK"))
      {
        Ui.ClickField(form, "BTN_action1");
        Assert.True(ui.Done, ui.ToString());
        Assert.DoesNotContain("SMS Bubble", ui.ToString());
      }
      SMSInterceptor.DeactivateIntercepting();
      Close(form);
    }

    [Fact]
    public void AllowUninstallWritesTheRegistryEachTimeItIsSet()
    {
      ConfigManager.AllowUninstall = false;
      // The value is stored as the string "0" or "1".
      Assert.Equal("0", Registry.LocalMachine.OpenSubKey("Software\\DorsaVia\\GuardMobile").GetValue("ua"));
      ConfigManager.AllowUninstall = true;
      Assert.Equal("1", Registry.LocalMachine.OpenSubKey("Software\\DorsaVia\\GuardMobile").GetValue("ua"));
    }

    [Fact]
    public void AMissingOrDamagedSettingsFileGivesTheDefaults()
    {
      ConfigManager.SecretPIN = "4321";
      ConfigManager.LockEnabled = true;
      ConfigManager.Save();
      // Without a settings file, Load gives PIN 1234 and Lock off.
      File.Delete(Path.Combine(Folder, "GuardMobile.cfg"));
      ConfigManager.Load();
      Assert.Equal("1234", ConfigManager.SecretPIN);
      Assert.False(ConfigManager.LockEnabled);

      // Lines without a key and values that are not booleans are skipped; the other lines still
      // load.
      File.WriteAllText(Path.Combine(Folder, "GuardMobile.cfg"), "garbage\n=x\nLock=maybe\nDeviceName=Phone C\n");
      ConfigManager.Load();
      Assert.False(ConfigManager.LockEnabled);
      Assert.Equal("Phone C", ConfigManager.DeviceName);
      Assert.Equal("1234", ConfigManager.SecretPIN);
    }

    [Fact]
    public void ALanguageFileThatLacksAStringGivesTheEnglishText()
    {
      string file = Path.Combine(Path.Combine(Folder, "lang"), "Partial.lang");
      // The line without "=" is skipped.
      File.WriteAllText(file, "Menu=Menü\nno separator here\n");
      try
      {
        Assert.Contains("Partial", ConfigManager.LangIDs);
        ConfigManager.LangID = "Partial";
        Assert.Equal("Menü", ConfigManager.myLanguageManager.Translate("Menu"));
        // A key missing from the file gives the English text.
        Assert.Equal("Exit", ConfigManager.myLanguageManager.Translate("Exit"));
      }
      finally
      {
        File.Delete(file);
        ConfigManager.LangID = "English";
      }
    }
  }
}
