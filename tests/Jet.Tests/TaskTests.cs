/*
 * Tests the project's own Task type, which shares the System.Threading.Tasks namespace with the
 * framework's and is reached through the JetSrc alias. It reports its state with the framework's
 * TaskStatus values.
 */
extern alias JetSrc;
using System.Threading;
using Xunit;
using JetTask = JetSrc::System.Threading.Tasks.Task;
using TaskStatus = System.Threading.Tasks.TaskStatus;

namespace Jet.Tests
{
    public class TaskTests
    {
        [Fact]
        public void StartNewRunsOffTheCallingThreadToCompletion()
        {
            ManualResetEventSlim gate = new ManualResetEventSlim();
            int worker = -1;
            JetTask task = JetTask.Factory.StartNew(delegate { worker = Thread.CurrentThread.ManagedThreadId; gate.Wait(); });
            // The gate holds the worker inside the action, so the task is still Running here.
            Assert.Equal(TaskStatus.Running, task.Status);
            gate.Set();
            task.Wait();
            Assert.Equal(TaskStatus.RanToCompletion, task.Status);
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, worker);
        }

        [Fact]
        public void ResultWaitsAndAThrowingActionEndsFaulted()
        {
            Assert.Equal(6, JetTask.Factory.StartNew(() => 2 * 3).Result);

            JetTask failing = JetTask.Factory.StartNew(delegate { throw new System.InvalidOperationException("boom"); });
            // Wait returns without throwing on a faulted task; the fault shows only in its status.
            failing.Wait();
            Assert.True(failing.IsFaulted);
            Assert.Equal(TaskStatus.Faulted, failing.Status);
        }
    }
}
