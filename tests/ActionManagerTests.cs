using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GuardMobile_core;
using Xunit;

namespace GuardMobile.Tests
{
  public class ActionManagerTests : ProgramTest
  {
    [Fact]
    public void LocateSendsThePositionOrSaysThereIsNoFix()
    {
      WriteDevice("position.txt", "52.52 13.405");
      SMSInterceptor.Start();
      Receive("+400", "LOCATE 1234");
      // After the first LOCATE, the sender is stored as the client to inform.
      Assert.Equal("+400", ConfigManager.LocateClientToInform);
      // Without position.txt, the next LOCATE is answered with "no GPS fix" instead of a position.
      File.Delete(Path.Combine(DeviceFolder, "position.txt"));
      Receive("+401", "LOCATE 1234");
      // The outbox holds one "recipient: text" line per SMS, in the order sent.
      Assert.Equal("+400: GuardMobile: position 52.52 13.405\n+401: GuardMobile: no GPS fix\n", ReadDevice("outbox.txt"));
      Receive("+401", "STOP 1234");
      Assert.False(ConfigManager.LocateEnabled);
    }

    [Fact]
    public void ASimcheckStartNotifiesClient1AndLocksAgain()
    {
      ConfigManager.Client1 = "+111";
      ConfigManager.DeviceName = "Phone A";
      ConfigManager.RebootNotificationEnabled = true;
      ConfigManager.LockEnabled = true;
      ConfigManager.Save();
      Process program = Launch("simcheck");
      try
      {
        // Under simcheck, the program locks the phone on its own; the start can take up to 20
        // seconds.
        Assert.True(Ui.WaitFor(delegate { return ReadDevice("phone.log") == "LOCK\n"; }, 20));
        Assert.Equal("+111: Phone A: device restarted\n", ReadDevice("outbox.txt"));
        WriteDevice("inbox/1.txt", "+111\nSTOP 1234");
        // A STOP from Client1 ends the launched process.
        Assert.True(program.WaitForExit(10000));
      }
      finally
      {
        // Kills the process when an assertion fails, so that no process is left running.
        if (!program.HasExited)
          program.Kill();
      }
    }

    [Fact]
    public void AChangedSimIsReportedToClient1AndStored()
    {
      // The first check has no Client1 and reports nothing.
      WriteDevice("sim.txt", "AAA");
      ConfigManager.DoSimChangeCheck();
      ConfigManager.Client1 = "+111";
      // The trailing newline is not part of the reported SIM.
      WriteDevice("sim.txt", "BBB\n");
      ConfigManager.DoSimChangeCheck();
      // After Load, the same SIM gives no second report.
      ConfigManager.Load();
      ConfigManager.DoSimChangeCheck();
      Assert.Equal("+111: GuardMobile: SIM card changed, new SIM BBB\n", ReadDevice("outbox.txt"));

      // With no Client1, a changed SIM sends no SMS.
      ConfigManager.Client1 = "";
      WriteDevice("sim.txt", "CCC");
      ConfigManager.DoSimChangeCheck();
      Assert.Equal("+111: GuardMobile: SIM card changed, new SIM BBB\n", ReadDevice("outbox.txt"));
    }

    [Fact]
    public void TheWiggleAlarmArmsAfterTheCountdownAndGoesOffOnMovement()
    {
      ConfigManager.Client1 = "+111";
      GuardMobile form = Open();
      using (Ui ui = new Ui("OK"))
      {
        Ui.ClickField(form, "MI_wigglealarm");
        // Without motion.txt, the alarm cannot start.
        Assert.Contains("Unsupported!", ui.ToString());
      }

      WriteDevice("motion.txt", "0 0 1");
      using (Ui ui = new Ui("Yes"))
        Ui.ClickField(form, "MI_wigglealarm");
      // Arming waits for a countdown, so this allows up to 15 seconds.
      Assert.True(Ui.WaitFor(delegate { return ActionManager.WiggleAlarmEnabled; }, 15));
      Assert.True(Ui.Field<Button>(form, "BTN_stopwigglealarm").Visible);
      // A tilt of 0.3 stays below the trigger; 1.2 sets it off.
      WriteDevice("motion.txt", "0.3 0 1");
      Assert.False(Ui.WaitFor(delegate { return ReadDevice("phone.log").Length > 0; }, 2));
      WriteDevice("motion.txt", "0 1.2 1");
      Assert.True(Ui.WaitFor(delegate { return ReadDevice("phone.log") == "ALARM ON\n"; }, 3));
      // The condition never holds, so this only pumps messages for one second while the SMS is
      // written.
      Ui.WaitFor(delegate { return false; }, 1);
      Assert.Equal("+111: GuardMobile: wiggle alarm\n", ReadDevice("outbox.txt"));

      // Stopping the alarm needs the notice and the PIN.
      using (Ui ui = new Ui("OK", "1234>Enter"))
        Ui.ClickField(form, "BTN_stopwigglealarm");
      Assert.Equal("ALARM ON\nALARM OFF\n", ReadDevice("phone.log"));
      Assert.False(ActionManager.WiggleAlarmEnabled);
      Close(form);
    }
  }
}
