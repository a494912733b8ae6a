/*
 * Holds the current day's clock for the scene and passes every batch of added minutes on to its
 * subscribers.
 */
using System;

namespace ElleLia.VF.DateTime.Logic
{
    public interface IDateTimeSceneManager
    {
        DayController Day { get; }
    }

    public class DateTimeSceneManager : IDateTimeSceneManager
    {
        public DayController Day { get; } = new DayController();
    }

    /// <summary>
    /// The game clock of the current day.
    /// </summary>
    public class DayController
    {
        /// <summary>
        /// The byte argument limits a single call to 255 minutes.
        /// </summary>
        public event Action<byte> OnMinutesAdded;

        public void AddMinutes(byte p_minutes)
        {
            // With no subscribers the call does nothing.
            OnMinutesAdded?.Invoke(p_minutes);
        }
    }
}
