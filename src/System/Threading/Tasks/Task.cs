/*
 * Wraps UnityThreading tasks in a System.Threading.Tasks-style surface. Each Task stores its
 * delegate when constructed and dispatches it to UnityThreadHelper.TaskDistributor only when Start
 * is called. The task returned by the dispatch is kept so that TaskBase can derive Status through
 * GetTask. Before Start and after Dispose the inner task is null, so Result and the state
 * properties throw NullReferenceException if read then.
 */
using UnityEngine;
using UnityThreading;

namespace System.Threading.Tasks
{
    public class Task : TaskBase
    {
        UnityThreading.Task m_Task;
        Action m_Action;

        public Task(Action action)
        {
            m_Action = action;
        }

        public void Start()
        {
            m_Task = UnityThreadHelper.TaskDistributor.Dispatch(m_Action);
        }

        public void Dispose()
        {
            m_Task.Dispose();
            m_Task = null;
        }

        /// <summary>
        /// Returns null until Start runs, which TaskBase.GetTaskStatus reports as
        /// WaitingForActivation.
        /// </summary>
        protected override UnityThreading.TaskBase GetTask()
        {
            return m_Task;
        }
    }

    public class Task<TResult> : TaskBase
    {
        UnityThreading.Task<TResult> m_Task;
        Func<TResult> m_Function;

        public Task(Func<TResult> function)
        {
            m_Function = function;
        }

        public TResult Result
        {
            get
            {
                // Reads the inner task's Result, which waits until the function has ended.
                return m_Task.Result;
            }
        }

        public bool HasEnded
        {
            get
            {
                return m_Task.HasEnded;
            }
        }

        public bool IsSucceeded
        {
            get
            {
                return m_Task.IsSucceeded;
            }
        }

        public bool IsFailed
        {
            get
            {
                return m_Task.IsFailed;
            }
        }

        public void Start()
        {
            m_Task = UnityThreadHelper.TaskDistributor.Dispatch<TResult>(m_Function);
        }

        public void Dispose()
        {
            // Start must come first, because m_Task is dereferenced before it is cleared.
            m_Task.Dispose();
            m_Task = null;
        }

        protected override UnityThreading.TaskBase GetTask()
        {
            return m_Task;
        }
    }
}
