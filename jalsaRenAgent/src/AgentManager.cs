/*
 * Checks every second whether Outlook is running and, once it is not, stops the timer and closes
 * the agent form; Init must run first because the handler uses the stored form and timer.
 */
using System.Timers;
using System.Windows.Forms;

namespace jalsaRen.Applications.Agent
{
  internal class AgentManager
  {
    private static System.Timers.Timer _outlookCheckerTimer;
    private static Form _agentForm;

    public static void Init(Form agentForm)
    {
      _agentForm = agentForm;

      _outlookCheckerTimer = new System.Timers.Timer();
      _outlookCheckerTimer.Elapsed += _outlookCheckerTimer_Elapsed;
      _outlookCheckerTimer.Interval = 1000;
      _outlookCheckerTimer.AutoReset = true;
      _outlookCheckerTimer.Start();
    }

    static void _outlookCheckerTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      if (!jalsaRen.Core.Utility.IsOutlookRunning())
      {
        _outlookCheckerTimer.Stop();
        _outlookCheckerTimer.Dispose();
        // Elapsed runs on a thread-pool thread, so Close is posted to the form's own thread.
        _agentForm.BeginInvoke(new MethodInvoker(_agentForm.Close));
      }
    }
  }
}
