/*
 * Raises OnShow for each alert and then starts a five-second one-shot timer whose Elapsed raises
 * OnHide; a new alert before it fires restarts the countdown, so hiding follows the most recent
 * alert.
 */
using System;
using System.Timers;
namespace TelleRel.Shared.Components.NavAlert
{
    public class NavAlertService : IDisposable
    {
        private Timer _countdown;
        public event Action<Alert> OnShow;
        public event Action OnHide;
        public void ShowAlert(Alert alert)
        {
            OnShow?.Invoke(alert);
            StartCountdown();
        }
        private void HideAlert(Object source, ElapsedEventArgs args)
        {
            OnHide?.Invoke();
        }
        private void StartCountdown()
        {
            SetCountdown();
            if (_countdown.Enabled)
            {
                // Stopping and starting again resets the elapsed time to zero for the new alert.
                _countdown.Stop();
                _countdown.Start();
            }
            else
            {
                _countdown.Start();
            }
        }
        private void SetCountdown()
        {
            if (_countdown == null)
            {
                _countdown = new Timer(5000);

                _countdown.Elapsed += HideAlert;
                // AutoReset false makes the timer fire once per Start instead of repeatedly.
                _countdown.AutoReset = false;
            }
        }
        public void Dispose()
        {
            _countdown?.Dispose();
        }
    }
}
