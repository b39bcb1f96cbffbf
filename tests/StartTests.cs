using System;
using System.Diagnostics;
using Xunit;

namespace GuardMobile.Tests
{
  public class StartTests : ProgramTest
  {
    [Fact]
    public void ASecondStartIsBlocked()
    {
      Process first = Launch("");
      Process second = null;
      try
      {
        // Waits for the first instance's PIN dialog so that it is running before the second start.
        Assert.NotEqual(IntPtr.Zero, WaitForWindow("PIN needed!"));
        second = Launch("");
        Assert.NotEqual(IntPtr.Zero, WaitForWindow("Blocked!"));
      }
      finally
      {
        // Kills both instances so that neither stays running.
        first.Kill();
        first.WaitForExit();
        if (second != null)
          second.Kill();
        if (second != null)
          second.WaitForExit();
      }
    }

    [Fact]
    public void ACancelledPinEndsTheProgramQuietly()
    {
      Process program = Launch("");
      Key(WaitForWindow("PIN needed!"), "Return");
      Key(WaitForWindow("GuardMobile"), "F2");
      Assert.True(program.WaitForExit(20000));
      Assert.Equal(0, program.ExitCode);
      // Cancelling must end the program without an exception on standard error.
      Assert.DoesNotContain("Exception", program.StandardError.ReadToEnd());
    }
  }
}
