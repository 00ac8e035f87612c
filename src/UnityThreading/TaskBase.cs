using System.Collections;
using System.Threading;

namespace UnityThreading
{
    /// <summary>
    /// Work run once on a worker thread: Do(), then each step of the enumerator it returns.
    /// Ends succeeded, or failed when the work throws.
    /// </summary>
    public abstract class TaskBase
    {
        private readonly object m_Lock = new object();
        private volatile bool m_HasEnded = false;
        private volatile bool m_IsSucceeded = false;
        private volatile bool m_IsFailed = false;
        private volatile bool m_Disposed = false;

        protected abstract IEnumerator Do();

        public bool HasEnded { get { return m_HasEnded; } }
        public bool IsSucceeded { get { return m_IsSucceeded; } }
        public bool IsFailed { get { return m_IsFailed; } }

        internal void Run()
        {
            try
            {
                IEnumerator steps = Do();
                while (steps != null && !m_Disposed && steps.MoveNext())
                {
                }
                m_IsSucceeded = true;
            }
            catch (System.Exception e)
            {
                m_IsFailed = true;
                Jet.Debug.LogError(e.Message);
            }
            lock (m_Lock)
            {
                m_HasEnded = true;
                Monitor.PulseAll(m_Lock);
            }
        }

        /// <summary>
        /// Blocks until the task has ended.
        /// </summary>
        public void Wait()
        {
            lock (m_Lock)
            {
                while (!m_HasEnded)
                {
                    Monitor.Wait(m_Lock);
                }
            }
        }

        public virtual TResult Wait<TResult>()
        {
            Wait();
            return default(TResult);
        }

        /// <summary>
        /// Blocks until the task has ended or the seconds have passed.
        /// </summary>
        public void WaitForSeconds(float seconds)
        {
            lock (m_Lock)
            {
                if (!m_HasEnded)
                {
                    Monitor.Wait(m_Lock, System.TimeSpan.FromSeconds(seconds));
                }
            }
        }

        public virtual TResult WaitForSeconds<TResult>(float seconds)
        {
            return WaitForSeconds<TResult>(seconds, default(TResult));
        }

        public virtual TResult WaitForSeconds<TResult>(float seconds, TResult defaultReturnValue)
        {
            WaitForSeconds(seconds);
            return defaultReturnValue;
        }

        /// <summary>
        /// Stops the steps that are left; a step already running finishes.
        /// </summary>
        public void Dispose()
        {
            m_Disposed = true;
        }
    }

    /// <summary>
    /// Hands tasks to the thread pool.
    /// </summary>
    public class TaskDistributor
    {
        public Task Dispatch(System.Action action)
        {
            return Dispatch(new Task(action));
        }

        public Task<T> Dispatch<T>(System.Func<T> function)
        {
            return Dispatch(new Task<T>(function));
        }

        private static TTask Dispatch<TTask>(TTask task) where TTask : TaskBase
        {
            ThreadPool.QueueUserWorkItem(delegate { task.Run(); });
            return task;
        }
    }

    public static class UnityThreadHelper
    {
        private static TaskDistributor s_TaskDistributor = new TaskDistributor();

        public static TaskDistributor TaskDistributor
        {
            get { return s_TaskDistributor; }
        }
    }
}
