using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using GuardMobile_core;
using Xunit;

namespace GuardMobile.Tests
{
  public class SMSInterceptorTests : ProgramTest
  {
    [Fact]
    public void LockAlarmAndStopAreCarriedOut()
    {
      SMSInterceptor.Start();
      Receive("+100", "LOCK 1234");
      // Lower case and surrounding spaces are accepted.
      Receive("+100", " alarm 1234 ");
      Assert.Equal("LOCK\nALARM ON\n", ReadDevice("phone.log"));
      Assert.True(ConfigManager.IsAnyActionEnabled);
      // Load shows that both states were saved.
      ConfigManager.Load();
      Assert.True(ConfigManager.LockEnabled && ConfigManager.AlarmEnabled);

      Receive("+100", "STOP 1234");
      // STOP unlocks and then turns the alarm off.
      Assert.Equal("LOCK\nALARM ON\nUNLOCK\nALARM OFF\n", ReadDevice("phone.log"));
      Assert.False(ConfigManager.IsAnyActionEnabled);
    }
  
    [Fact]
    public void MonitoringForwardsOrdinaryMessagesToClient1UntilStop()
    {
      ConfigManager.Client1 = "+111";
      SMSInterceptor.Start();
      // Messages before MONITOR and after STOP are not forwarded.
      Receive("+200", "before");
      Receive("+111", "MONITOR 1234");
      Receive("+200", "hello there");
      Receive("+111", "STOP 1234");
      Receive("+200", "after");
      Assert.Equal("+111: +200: hello there\n", ReadDevice("outbox.txt"));
    }

    [Fact]
    public void RefusedMessagesAreLoggedAndNotCarriedOut()
    {
      SMSInterceptor.Start();
      Receive("+300", "LOCK 9999");
      Assert.Contains("+300: wrong PIN", ConfigManager.FailLogGet(ConfigManager.FailLogCount - 1));
      // A missing PIN is logged as a wrong PIN.
      Receive("+301", "LOCK");
      Assert.Contains("+301: wrong PIN", ConfigManager.FailLogGet(ConfigManager.FailLogCount - 1));
      Receive("+302", "UNLOCK 1234");
      // UNLOCK 1234 adds no log entry, and as phone.log shows, it does nothing.
      Assert.Contains("+301", ConfigManager.FailLogGet(ConfigManager.FailLogCount - 1));

      // With the restriction on, only listed clients are obeyed.
      ConfigManager.ClientRestrictionEnabled = true;
      ConfigManager.Client3 = "+333";
      Receive("+303", "LOCK 1234");
      Assert.Contains("+303: unknown sender", ConfigManager.FailLogGet(ConfigManager.FailLogCount - 1));
      Assert.Equal("", ReadDevice("phone.log"));
      Receive("+333", "LOCK 1234");
      Assert.Equal("LOCK\n", ReadDevice("phone.log"));
      ConfigManager.Load();
      // The three refusals were saved, so +300 is third from the end after Load.
      Assert.Contains("+300", ConfigManager.FailLogGet(ConfigManager.FailLogCount - 3));
    }

    [Fact]
    public void ActivateSurvivesARestartAndDeactivateReversesIt()
    {
      // With the bubble already off, activation asks nothing about it.
      ConfigManager.DisableSMSBubble(true);
      GuardMobile form = Open();
      using (Ui ui = new Ui("OK", "1234>Enter", "OK"))
        Ui.ClickField(form, "BTN_action1");
      // Activation adds a launcher entry that starts the program minimized.
      Assert.Equal(Program + " minimized\n", ReadDevice("launcher.txt"));
      Close(form);

      ConfigManager.Load();
      Assert.True(ConfigManager.WasActive);
      form = Open();
      Assert.Equal("ACTIVE", Ui.Field<Label>(form, "LBL_status").Text);
      using (Ui ui = new Ui("OK", "1234>Enter", "OK"))
        Ui.ClickField(form, "BTN_action1");
      // Deactivation removes the launcher entry.
      Assert.False(File.Exists(Path.Combine(DeviceFolder, "launcher.txt")));
      Assert.Equal("Activate", Ui.Field<Button>(form, "BTN_action1").Text);
      Close(form);
    }

    [Fact]
    public void AMinimizedStartReactivatesServesTheInboxAndEndsAfterStop()
    {
      SMSInterceptor.ActivateIntercepting();
      // Saved while active, so the launched program finds that it was active.
      ConfigManager.Save();
      SMSInterceptor.DeactivateIntercepting();
      WriteDevice("position.txt", "52.5 13.4");
      WriteDevice("inbox/1.txt", "+400\nLOCATE 1234");
      Process program = Launch("minimized");
      try
      {
        Assert.True(Ui.WaitFor(delegate { return ReadDevice("outbox.txt").Length > 0; }, 20));
        Assert.True(SMSInterceptor.IsActive);
        // A minimized start opens no window.
        Assert.Equal(IntPtr.Zero, GuardMobile.FindWindow(null, "GuardMobile"));
        // The process keeps running for 62 seconds, and in that time locate sends a second
        // position.
        Assert.False(program.WaitForExit(62000));
        Assert.Equal("+400: GuardMobile: position 52.5 13.4\n+400: GuardMobile: position 52.5 13.4\n", ReadDevice("outbox.txt"));
        WriteDevice("inbox/2.txt", "+400\nSTOP 1234");
        Assert.True(program.WaitForExit(10000));
        Assert.Equal(0, program.ExitCode);
      }
      finally
      {
        if (!program.HasExited)
          program.Kill();
      }
    }
  }
}
