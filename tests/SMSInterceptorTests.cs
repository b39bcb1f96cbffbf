using System;
using System.IO;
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
      Receive("+100", " alarm 1234 ");
      Assert.Equal("LOCK\nALARM ON\n", ReadDevice("phone.log"));
      Assert.True(ConfigManager.IsAnyActionEnabled);
      ConfigManager.Load();
      Assert.True(ConfigManager.LockEnabled && ConfigManager.AlarmEnabled);

      Receive("+100", "STOP 1234");
      Assert.Equal("LOCK\nALARM ON\nUNLOCK\nALARM OFF\n", ReadDevice("phone.log"));
      Assert.False(ConfigManager.IsAnyActionEnabled);
    }
  }
}
