/*
 * Debounces repeated requests into one Filter event. Active records the time of each request and
 * starts a DispatcherTimer on the first one. Each tick raises Filter only once Interval has passed
 * since the latest Active call. Postponed cancels a pending request, and after either firing or
 * cancelling, the next Active starts a fresh cycle.
 */
namespace QuariNex.Act.ProjectManagement.Client.Wpf
{
    using System;
    using System.Windows.Threading;

    internal class FilterTimer
    {
        #region Fields

        private DispatcherTimer _filterTimer;
        /// <summary>
        /// True while no cycle is running; Active uses it to choose between starting the timer and
        /// only moving the checkpoint.
        /// </summary>
        private bool _resetCheckPoint = true;
        private bool _postPoned = true;
        /// <summary>
        /// _checkPointFirst holds the Environment.TickCount of the latest Active call, and
        /// _checkPointSecond holds the tick count read at the latest tick.
        /// </summary>
        private double _checkPointFirst;
        private double _checkPointSecond;

        #endregion

        #region Event

        public event EventHandler Filter;

        #endregion

        #region Constructor

        public FilterTimer()
            : this(new TimeSpan(0, 0, 1))
        {
        }

        public FilterTimer(TimeSpan interval)
        {
            this.Interval = interval;
            this._filterTimer = new DispatcherTimer();
            this._filterTimer.Tick += this.FilterTimer_Tick;
        }

        #endregion

        #region Properties

        public TimeSpan Interval { get; set; }

        #endregion

        #region Event handler

        private void FilterTimer_Tick(object sender, EventArgs e)
        {
            if (this._postPoned == false)
            {
                this._checkPointSecond = Environment.TickCount;
                // Elapsed time is measured from the latest Active call, so every new call pushes
                // the event back. With the default one-second Interval, calls at 0 ms and 600 ms
                // give no event at a tick at 1400 ms (800 < 1000), but they do at a tick at 1600
                // ms.
                if (this._checkPointSecond - this._checkPointFirst >= this.Interval.TotalMilliseconds)
                {
                    // Stopping the timer and resetting both flags before raising the event means a
                    // handler that calls Active starts a new cycle.
                    this._filterTimer.Stop();
                    this._resetCheckPoint = true;
                    this._postPoned = true;
                    this.OnFireFilter(sender, e);
                }
            }
        }

        private void OnFireFilter(object sender, EventArgs e)
        {
            if (this.Filter != null)
            {
                this.Filter(this, e);
            }
        }

        #endregion

        #region Methods

        public void Active()
        {
            if (this._resetCheckPoint)
            {
                this._postPoned = false;
                this._resetCheckPoint = false;
                this._checkPointFirst = this._checkPointSecond = Environment.TickCount;
                this._filterTimer.Start();
            }
            else
            {
                // Later calls in the same cycle leave the running timer alone and only restart the
                // wait.
                this._checkPointFirst = Environment.TickCount;
            }
        }

        public void Postponed()
        {
            this._postPoned = true;
            this._resetCheckPoint = true;
            this._filterTimer.Stop();
        }

        #endregion
    }
}
