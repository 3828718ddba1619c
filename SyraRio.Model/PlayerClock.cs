using System;

namespace SyraRio.Model
{
    /// <summary>
    /// One player's clock: it adds up the real time that passes while it runs.
    /// </summary>
    class PlayerClock
    {
        private TimeSpan elapsed;
        private TimeSpan elapsedAtStart;
        private DateTime startTime;
        private bool isRunning;

        public TimeSpan TimeElapsed
        {
            get
            {
                if (isRunning)
                    return elapsed + (DateTime.UtcNow - startTime);
                return elapsed;
            }
        }

        /// <summary>
        /// Starting a running clock changes nothing.
        /// </summary>
        public void Start()
        {
            if (!isRunning)
            {
                elapsedAtStart = elapsed;
                startTime = DateTime.UtcNow;
                isRunning = true;
            }
        }

        /// <summary>
        /// Stopping a stopped clock changes nothing.
        /// </summary>
        public void Stop()
        {
            if (isRunning)
            {
                elapsed += DateTime.UtcNow - startTime;
                isRunning = false;
            }
        }

        /// <summary>
        /// Sets the time to zero; a running clock goes on running.
        /// </summary>
        public void Reset()
        {
            elapsed = TimeSpan.Zero;
            elapsedAtStart = TimeSpan.Zero;
            startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns to the time the clock had at its last start and stops it.
        /// </summary>
        public void Revert()
        {
            elapsed = elapsedAtStart;
            isRunning = false;
        }
    }
}
