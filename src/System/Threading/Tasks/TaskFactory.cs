/*
 * Wraps the given delegate in a new task and starts it at once, so callers receive a task whose
 * delegate has already been dispatched.
 */
using UnityEngine;
using UnityThreading;

namespace System.Threading.Tasks
{
    public class TaskFactory
    {
        public TaskFactory()
        {
        }

        public Task StartNew(Action action)
        {
            Task task = new Task(action);
            task.Start();
            return task;
        }

        public Task<TResult> StartNew<TResult>(Func<TResult> func)
        {
            Task<TResult> task = new Task<TResult>(func);
            task.Start();
            return task;
        }
    }
}
