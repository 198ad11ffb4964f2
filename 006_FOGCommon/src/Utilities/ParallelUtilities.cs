/*
 * Continuation helpers for chaining tasks. Then runs a step only after the previous task succeeded
 * and passes faults and cancellation through to the task it returns. Finally and FinallyThrowIfAny
 * end a chain: Finally hands the first inner exception to a handler, and FinallyThrowIfAny
 * rethrows it so the returned task faults. All three attach continuations with ContinueWith, so
 * the returned task always completes after the source task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace FOG.Common.Utilities
{
    public static class ParallelUtilities
    {
        public static Task Then(this Task task, Action<Task> next)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            if (next == null)
                throw new ArgumentNullException("next");

            // A TaskCompletionSource is returned instead of the ContinueWith task so that the
            // result can end faulted or canceled to match the previous task, rather than always
            // completing normally.
            TaskCompletionSource<AsyncVoid> tcs = new TaskCompletionSource<AsyncVoid>();
            task.ContinueWith(previousTask =>
                                  {
                                      if (previousTask.IsFaulted)
                                      {
                                          if (previousTask.Exception == null)
                                              throw new InvalidOperationException("Null exception if faulted task");
                                          // Setting the whole AggregateException nests it inside
                                          // the new task's own AggregateException. Finally and
                                          // FinallyThrowIfAny call Flatten to get back to the
                                          // original exception.
                                          tcs.TrySetException(previousTask.Exception);
                                      }
                                      else if (previousTask.IsCanceled)
                                      {
                                          tcs.TrySetCanceled();
                                      }
                                      else
                                      {
                                          // An exception thrown by next faults the returned task
                                          // instead of escaping from the continuation.
                                          try
                                          {
                                              next(previousTask);
                                              tcs.TrySetResult(new AsyncVoid());
                                          }
                                          catch (Exception e)
                                          {
                                              tcs.TrySetException(e);
                                          }
                                      }
                                  });
            return tcs.Task;
        }

        public static Task Finally(this Task task, Action<Exception> exceptionHandler, Action finalAction = null)
        {
            // finalAction runs first and on every outcome, including cancellation. The returned
            // task completes normally unless finalAction or exceptionHandler throws, so a handled
            // fault does not propagate further.
            return task.ContinueWith(t =>
                                         {
                                             if (finalAction != null)
                                                 finalAction();
                                             if (t.IsCanceled)
                                                 return;
                                             if (t.IsFaulted && exceptionHandler != null)
                                             {
                                                 if (t.Exception == null)
                                                     throw new InvalidOperationException(
                                                         "Null exception if faulted task");
                                                 // Flatten unwraps nested AggregateExceptions, so for
                                                 // AggregateException(AggregateException(IOException))
                                                 // the handler gets the IOException. The whole
                                                 // aggregate is passed only if it holds no inner
                                                 // exceptions.
                                                 Exception toHandle = t.Exception.Flatten().InnerExceptions.FirstOrDefault();
                                                     
                                                     
                                                 exceptionHandler(toHandle ?? t.Exception);
                                             }
                                         });
        }

        public static Task FinallyThrowIfAny(this Task task)
        {
            // A canceled source task yields a normally completed result here, not a canceled one.
            return task.ContinueWith(t =>
                                         {
                                             if (t.IsCanceled)
                                                 return;
                                             if (t.IsFaulted)
                                             {
                                                 if (t.Exception == null)
                                                     throw new InvalidOperationException(
                                                         "Null exception if faulted task");
                                                 Exception toHandle = t.Exception.Flatten().InnerExceptions.FirstOrDefault();

                                                 // Throwing inside the continuation makes the
                                                 // returned task fault, with this exception as its
                                                 // inner exception.
                                                 throw toHandle ?? t.Exception;
                                             }
                                         });
        }
    }
}
