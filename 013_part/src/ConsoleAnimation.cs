/*
 * Shows a spinner on the console while a backup runs, then replaces it with a final message. A
 * one-shot timer fires every eighth of a second. Its handler advances the spinner frame, redraws
 * only the changed characters and re-arms the timer. The timer starts idle, so ResetTimer must be
 * called once to begin. SetTextAsync stops the cycle, waits for pending callbacks, then writes the
 * closing text over the spinner.
 */
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ServerCopy
{
    internal class ConsoleAnimation
    {
        private Timer _timer;
        private int _animationIndex = 0;
        private const string _animation = @"|/-\";
        private readonly System.TimeSpan _animationInterval = System.TimeSpan.FromSeconds(1.0 / 8);
        private string _currentText = string.Empty;
        private static bool _timerStop = false;

        public ConsoleAnimation()
        {
#pragma warning disable CA1416
            // The single-argument constructor leaves the timer unscheduled; nothing fires until
            // ResetTimer is called.
            _timer = new Timer(TimerHandler);
#pragma warning restore CA1416
        }

        private void TimerHandler(object state)
        {
            lock (_timer)
            {
                string text = $"Создание резервной копии... {_animation[_animationIndex++ % _animation.Length]}";
                UpdateText(text);
                ResetTimer();
            }
        }

        private void UpdateText(string text)
        {
            // Example: current "abc|" and new "abc/" share 3 characters, so one backspace and "/"
            // are written. A shorter new text is padded with spaces, then backspaced so the cursor
            // ends right after it.
            int commonPrefixLength = 0;
            int comLenght = System.Math.Min(_currentText.Length, text.Length);

            for (; commonPrefixLength < comLenght; commonPrefixLength++)
            {
                if (text[commonPrefixLength] != _currentText[commonPrefixLength])
                {
                    break;
                }
            }

            var outputBuilder = new StringBuilder();
            outputBuilder.Append('\b', _currentText.Length - commonPrefixLength);
            outputBuilder.Append(text.Substring(commonPrefixLength));

            int overlapCount = _currentText.Length - text.Length;
            if (overlapCount > 0)
            {
                outputBuilder.Append(' ', overlapCount);
                outputBuilder.Append('\b', overlapCount);
            }

            System.Console.Write(outputBuilder);
            _currentText = text;
        }

        public void ResetTimer()
        {
            if (!_timerStop)
#pragma warning disable CA1416
                _timer.Change(_animationInterval, System.TimeSpan.FromMilliseconds(-1));
#pragma warning restore CA1416
        }

        internal async Task SetTextAsync(string text)
        {
            _timerStop = true;
#pragma warning disable CA1416
            await Task.Run(() => { var disposed = new ManualResetEvent(false); _timer.Dispose(disposed); disposed.WaitOne(); });
#pragma warning restore CA1416
            UpdateText(text);
        }
    }
}
