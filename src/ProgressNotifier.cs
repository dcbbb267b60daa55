/*
 * Lets long operations report status text and progress percentages to subscribers through two
 * events, doing nothing when none are attached.
 */
namespace LaserTool
{
    public class ProgressNotifier
    {
        public event System.Action<string> UpdateInfo;
        public event System.Action<int> UpdateProgressBar;

        protected virtual void OnUpdateUInfo(string msg)
        {
            UpdateInfo?.Invoke(msg);
        }

        protected virtual void OnUpdateProgressBar(int value)
        {
            UpdateProgressBar?.Invoke(value);
        }
    }
}
