// Stand-in for the third-party InTheHand library: process list and key sending on this machine.
using System;
using System.Diagnostics;
using System.IO;

namespace InTheHand.Diagnostics
{
  /// <summary>
  /// Lists the processes of this machine.
  /// </summary>
  public static class ProcessHelper
  {
    /// <summary>
    /// Gives this machine's processes, each with StartInfo.FileName set to the file name of its
    /// main module; for a managed program run by mono, that of its .exe. A process whose module
    /// cannot be read gets an empty file name.
    /// </summary>
    public static Process[] GetProcesses()
    {
      Process[] processes = Process.GetProcesses();
      foreach (Process p in processes)
      {
        try
        {
          string file = p.MainModule.FileName;
          if (Path.GetFileName(file).StartsWith("mono"))
          {
            foreach (string argument in File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0'))
            {
              if (argument.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
              {
                file = argument;
                break;
              }
            }
          }
          p.StartInfo.FileName = Path.GetFileName(file);
        }
        catch (Exception)
        {
          p.StartInfo.FileName = "";
        }
      }
      return processes;
    }
  }
}

namespace InTheHand.Windows.Forms
{
  /// <summary>
  /// Sends keystrokes to the active window.
  /// </summary>
  public static class SendKeys
  {
    /// <summary>
    /// Hands the keys on to System.Windows.Forms.SendKeys.
    /// </summary>
    public static void Send(string keys)
    {
      System.Windows.Forms.SendKeys.Send(keys);
    }
  }
}
