/*
 * Timer that every 3 seconds compares ApplicationSettings.LastUpdate with the last value it
 * accepted, and raises DataChanged when the setting is newer. Start(DateTime) can only move that
 * baseline forward, and it starts ticking only while EnableChangesChecking is true.
 * SuspendChangesCheck and ResumeChangesCheck nest through a counter, and ticks do nothing while it
 * is above zero.
 */
namespace jalsaRen.Core.GUI.Controls
{
    using System;
    using System.ComponentModel;
    using jalsaRen.Core.GUI.Common.Lang;

    public class RefreshCheckTimer : System.Windows.Forms.Timer
    {
        long lastRefresh = ApplicationSettings.LastUpdate;
        private bool isDisposed;

        public RefreshCheckTimer(IContainer container)
            : base(container)
        {
            this.Interval = 3000;
        }

        public void Start(DateTime lastUpdate)
        {
            // Converted to UTC and compared as ticks with the stored value; an earlier time leaves
            // the baseline unchanged.
            lastUpdate = lastUpdate.ToUniversalTime();
            if (lastUpdate.Ticks > this.lastRefresh)
            {
                this.lastRefresh = lastUpdate.Ticks;
            }

            if (this.EnableChangesChecking && !isDisposed)
            {
                base.Start();
            }
        }

        public new void Start()
        {
            // Shadows Timer.Start so a plain Start also goes through the baseline update and the
            // EnableChangesChecking check, using the current time.
            this.Start(DateTime.Now);
        }

        private int refreshSuspendedCounter;

        public void SuspendChangesCheck()
        {
            refreshSuspendedCounter++;
        }

        public void ResumeChangesCheck()
        {
            // Extra resumes are ignored instead of driving the counter below zero.
            if (refreshSuspendedCounter > 0)
            {
                refreshSuspendedCounter--;
            }
        }

        protected override void OnTick(System.EventArgs e)
        {
            if (isDisposed || refreshSuspendedCounter != 0)
            {
                return;
            }

            var currentLastUpdate = ApplicationSettings.LastUpdate;
            if (this.lastRefresh < currentLastUpdate)
            {
                CancelEventArgs args = null;
                // With no subscriber, args stays null and the baseline still advances. If a
                // handler sets Cancel, the baseline is kept and the same change is reported again
                // on the next tick.
                this.DataChanged?.Invoke(this, args = new CancelEventArgs { Cancel = false });
                if (args == null || !args.Cancel)
                {
                    this.lastRefresh = currentLastUpdate;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DataChanged = null;
                isDisposed = true;
            }

            base.Dispose(disposing);
        }

        private bool enableChangesChecking;

        [DefaultValue(false)]
        public bool EnableChangesChecking
        {
            get { return this.enableChangesChecking; }
            set
            {
                this.enableChangesChecking = value;
                // Turning checking off also stops a running timer; turning it on does not start it
                // until Start is called.
                if (!value)
                {
                    this.Stop();
                }
            }
        }

        public event System.ComponentModel.CancelEventHandler DataChanged;
    }
}
