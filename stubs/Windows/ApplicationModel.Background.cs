// Stand-in for the phone's Windows Runtime: Windows.ApplicationModel.Background, the background
// task contract, and the task instance that the host side hands to Run in the phone's place.
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Background
{
    public interface IBackgroundTask
    {
        void Run(IBackgroundTaskInstance taskInstance);
    }

    public interface IBackgroundTaskInstance
    {
        BackgroundTaskDeferral GetDeferral();
    }

    public sealed class BackgroundTaskDeferral
    {
        private readonly TaskCompletionSource<bool> completed = new TaskCompletionSource<bool>();

        /// <summary>
        /// Finishes when the task calls Complete; the host side waits on it.
        /// </summary>
        public Task Completed
        {
            get { return completed.Task; }
        }

        public void Complete()
        {
            completed.TrySetResult(true);
        }
    }

    public sealed class BackgroundTaskInstance : IBackgroundTaskInstance
    {
        private readonly BackgroundTaskDeferral deferral = new BackgroundTaskDeferral();

        public BackgroundTaskDeferral GetDeferral()
        {
            return deferral;
        }
    }
}
