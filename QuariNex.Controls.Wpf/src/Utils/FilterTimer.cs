/*
 * Raises Filter once calls to Active have stopped for at least Interval. Each Active call moves
 * the last-activity mark, and each DispatcherTimer tick compares the current tick count with that
 * mark. Once enough time has passed, the tick stops the timer, resets the flags and raises Filter.
 * Postponed cancels a pending run.
 */
using System;
using System.Windows.Threading;

namespace QuariNex.Controls.Wpf.Utils
{
    public class FilterTimer
    {
        private DispatcherTimer _filterTimer;
        private double _checkPointFirst;
        private double _checkPointSecond;
        private bool _resetCheckPoint = true;
        private bool _postPoned = true;

        public event EventHandler Filter;

        public FilterTimer()
            : this(new TimeSpan(0, 0, 1))
        { }
        public FilterTimer(TimeSpan interval)
        {
            Interval = interval;
            _filterTimer = new DispatcherTimer();
            _filterTimer.Tick += new EventHandler(FilterTimer_Tick);
        }
        public TimeSpan Interval { get; set; }

        /// <summary>
        /// Example with a one-second Interval: Active at 1000 ms and again at 1600 ms moves the
        /// mark to 1600. A tick at 2200 sees 600 ms and waits, and a tick at 2700 sees 1100 ms and
        /// fires.
        /// </summary>
        private void FilterTimer_Tick(object sender, EventArgs e)
        {
            if (_postPoned == false)
            {
                _checkPointSecond = Environment.TickCount;

                if (_checkPointSecond - _checkPointFirst >= Interval.TotalMilliseconds)
                {
                    _filterTimer.Stop();
                    _resetCheckPoint = true;
                    _postPoned = true;
                    OnFireFilter(sender, e);
                }
            }
        }

        private void OnFireFilter(object sender, EventArgs e)
        {
            if (Filter != null)
            {
                Filter(this, e);
            }
        }

        /// <summary>
        /// Only the first call after a reset starts the timer; later calls just push the mark
        /// forward.
        /// </summary>
        public void Active()
        {
            if (_resetCheckPoint)
            {
                _postPoned = false;
                _resetCheckPoint = false;
                _checkPointFirst = _checkPointSecond = Environment.TickCount;
                _filterTimer.Start();
            }
            else
            {
                _checkPointFirst = Environment.TickCount;
            }
        }

        public void Postponed()
        {
            _postPoned = true;
            _resetCheckPoint = true;
            _filterTimer.Stop();
        }
    }
}
