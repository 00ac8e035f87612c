/*
 * Concrete UnityThreading tasks run a stored Action or Func<T> through the Do override. Do invokes
 * the delegate synchronously and returns null instead of an enumerator. The generic form keeps the
 * function's value in a field, which Result, Wait<TResult> and WaitForSeconds read back. Each of
 * these first waits through the base class when the task has not ended.
 */
using UnityEngine;
using System.Collections;

namespace UnityThreading {
    public class Task: TaskBase {
        private System.Action action;        
        
        public Task(System.Action action) {
            this.action = action;            
        }        

		protected override System.Collections.IEnumerator Do() {
            action();
            return null;
        }
    }
    
    public class Task<T>: TaskBase {
        private System.Func<T> function;
        private T result;
        
        public Task(System.Func<T> function) {
            this.function = function;
        }
        
        protected override System.Collections.IEnumerator Do() {
            result = function();
            return null;
        }
		
		public override TResult Wait<TResult>() {			
			return (TResult)(object)Result;
		}
		
		public override TResult WaitForSeconds<TResult>(float seconds)
		{
			return WaitForSeconds<TResult>(seconds, default(TResult));
		}

        /// <summary>
        /// Waits at most the given number of seconds. It returns the stored result only on success
        /// and otherwise returns defaultReturnValue. The cast goes through object, so TResult must
        /// match the runtime type of the result or the cast throws.
        /// </summary>
        public override TResult WaitForSeconds<TResult>(float seconds, TResult defaultReturnValue) {
            if(!HasEnded)
                WaitForSeconds(seconds);
            if(IsSucceeded) {
                return (TResult)(object)result;
            }

            return defaultReturnValue;
        }

        public T Result {
            get {
                if(!HasEnded)
                    Wait();
                return result;
            }
        }
    }
}
