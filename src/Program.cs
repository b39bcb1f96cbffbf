using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GuardMobile_core; 

namespace GuardMobile
{
  static class Program
  {
    public static string ApplicationFullname
    {
      get
      {
        return Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
      }
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [MTAThread]
    static void Main(string[] args)
    {                        
      // check if there's already a GuardMobile process running
      Process[] myProcesses = InTheHand.Diagnostics.ProcessHelper.GetProcesses();
      // Counts processes whose file name matches this module's name. The count includes this
      // process, so exactly 1 means no other instance is running.
      int nrOfProcesses = 0;
      for (int i = 0; i < myProcesses.Length; i++)
      {
        if (myProcesses[i].StartInfo.FileName.Equals(Assembly.GetExecutingAssembly().GetModules()[0].Name))
          nrOfProcesses++;
      }
      
      if ( nrOfProcesses == 1 ) // it's the only process
      {       
        // Both components must know the executable path before Load reads the settings.
        SMSInterceptor.SetFilename(ApplicationFullname);
        ConfigManager.SetApplicationFullname(ApplicationFullname);
        ConfigManager.Load();

        // Re-enables interception only if it was on before and is not already active, then starts
        // listening.
        if ((ConfigManager.WasActive) && (!SMSInterceptor.IsActive))
          SMSInterceptor.ActivateIntercepting();
        SMSInterceptor.Start();

        ConfigManager.DoSimChangeCheck();

        if (args.Length > 0)
        {
          switch (args[0].Trim().ToLower())
          {
            case "minimized":
              while (true)
              {
                Application.DoEvents();
                Thread.Sleep(1000);
                // Ends once a whole minute has passed since the last command.
                if ((DateTime.Now - SMSInterceptor.LastCommandReceived).TotalMinutes >= 1) break;
              }
              break;
            case "simcheck":
              if (ConfigManager.RebootNotificationEnabled)
                ActionManager.SendRestartNotification();
              if (ConfigManager.LockEnabled)
                ActionManager.ScreenLock();
              if (ConfigManager.AlarmEnabled)
                ActionManager.AlarmOn();
              if (ConfigManager.MonitorEnabled)
                ActionManager.StartMonitoring();
              if (ConfigManager.LocateEnabled)
                ActionManager.StartContinousLocate(ConfigManager.LocateClientToInform);
              break;
            default:
              GuardMobile startForm = new GuardMobile();
              if (!startForm.IsDisposed) Application.Run(startForm);
              break;
          }
        }
        else
        {
          // A refused PIN closes the form in its constructor, which leaves nothing to run.
          GuardMobile mainForm = new GuardMobile();
          if (!mainForm.IsDisposed) Application.Run(mainForm);
        }

        // Keeps the process alive, pumping messages, while any protection is enabled. Interception
        // stops only after all are off.
        while (ConfigManager.IsAnyActionEnabled)
        {
          Application.DoEvents();
          Thread.Sleep(1000);
        }
      
        SMSInterceptor.Stop();
      }
      else
        MessageBox.Show("Starting DorsaVia GuardMobile blocked!", "Blocked!", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);      
    } // Main
  } // class Program
} // namespace GuardMobile
