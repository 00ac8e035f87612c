/*
 * Supplies the shared id counter, the status mapping and a single static factory for the wrapper
 * tasks. Subclasses expose their dispatched UnityThreading task by overriding GetTask. Every
 * status property recomputes through GetTaskStatus on each read instead of caching a value.
 */
using UnityEngine;
using UnityThreading;

namespace System.Threading.Tasks
{
    public class TaskBase
    {
        /// <summary>
        /// Shared by every task. Each new task takes the next value as its Id.
        /// </summary>
        protected static int ms_Id = 0;
        /// <summary>
        /// This initializer runs on every construction, so the first task created gets Id 1 and the
        /// second gets Id 2.
        /// </summary>
        private int m_Id = ++ms_Id;
        protected static TaskFactory ms_TaskFactory = new TaskFactory();

        public TaskBase()
        {
        }

        public int Id
        {
            get
            {
                return m_Id;
            }
        }

        public TaskStatus Status
        {
            get
            {
                return GetTaskStatus();
            }
        }

        public bool IsCompleted
        {
            get
            {
                return GetTaskStatus() == TaskStatus.RanToCompletion;
            }
        }

        public bool IsCancelled
        {
            get
            {
                return GetTaskStatus() == TaskStatus.Canceled;
            }
        }

        public bool IsFaulted
        {
            get
            {
                return GetTaskStatus() == TaskStatus.Faulted;
            }
        }

        static public TaskFactory Factory
        {
            get
            {
                return ms_TaskFactory;
            }
        }

        public void Wait()
        {
            // Needs a started task, because the base GetTask returns null.
            GetTask().Wait();
        }

        /// <summary>
        /// The checks run in this order: no inner task gives WaitingForActivation, a task that has
        /// not ended gives Running, a succeeded task gives RanToCompletion and a failed task gives
        /// Faulted. An ended task that is neither succeeded nor failed maps to Created. Canceled is
        /// never produced, so IsCancelled is always false.
        /// </summary>
        protected TaskStatus GetTaskStatus()
        {
            TaskStatus status = TaskStatus.WaitingForActivation;
            UnityThreading.TaskBase task = GetTask();
            if (task != null)
            {
                if (!task.HasEnded)
                {
                    status = TaskStatus.Running;
                }
                else
                if (task.IsSucceeded)
                {
                    status = TaskStatus.RanToCompletion;
                }
                else
                if (task.IsFailed)
                {
                    status = TaskStatus.Faulted;
                }
                else
                {
                    status = TaskStatus.Created;
                }
            }

            return status;
        }

        protected virtual UnityThreading.TaskBase GetTask()
        {
            return null;
        }
    }
}
