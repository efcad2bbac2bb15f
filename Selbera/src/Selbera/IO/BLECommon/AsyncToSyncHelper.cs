/*
 * Runs an async delegate and blocks the calling thread until it finishes or the timeout in
 * milliseconds passes (3000 by default). Each overload queues an async lambda with
 * Task.Factory.StartNew, unwraps it and waits on the result. Void overloads swallow every outcome:
 * timeout, exception or success look the same to the caller. Overloads that return a value give
 * back the delegate's result, or default(TOut) on timeout or exception. Overloads take from zero
 * to four arguments, which the lambda captures.
 */
using System;
using System.Threading.Tasks;

namespace Selbera.IO.BLECommon
{
    public class AsyncToSyncHelper
    {
        /// <summary>
        /// The bool returned by Wait is discarded and the catch is empty, so the caller cannot tell
        /// completion from timeout or failure.
        /// </summary>
        public static void AsyncToSync(Func<Task> func, int timeout = 3000)
        {
            try
            {
                // StartNew with an async lambda gives a Task<Task<bool>>. Unwrap gives a task that
                // ends only when the awaited func ends. Without it, Wait would return as soon as
                // the outer lambda handed back its inner task.
                var retTask = Task.Factory.StartNew(async () => 
                {
                    await func();
                    return true;
                }).Unwrap();
                // Wait returns false after the timeout and throws an AggregateException if func
                // faulted. Both are silently absorbed here. On timeout, func is not cancelled and
                // keeps running in the background.
                retTask.Wait(timeout);
            }
            catch
            { }
        }

        /// <summary>
        /// inparam is captured by the lambda and passed to func when the queued task runs.
        /// </summary>
        public static void AsyncToSync<TIn>(Func<TIn, Task> func, TIn inparam, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    await func(inparam);
                    return true;
                }).Unwrap();
                retTask.Wait(timeout);
            }
            catch
            { }
        }

        /// <summary>
        /// If func takes longer than the timeout, for example 5000 ms against the default 3000, the
        /// caller gets default(TOut): null for reference types, 0 for int. This cannot be told
        /// apart from func genuinely returning that value.
        /// </summary>
        public static TOut AsyncToSync<TIn, TOut>(Func<TIn, Task<TOut>> func, TIn param1, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    return await func(param1);
                }).Unwrap();
                // Result is read only after Wait reported completion, so it does not block again.
                // A faulted task has already thrown from Wait into the catch below.
                if (retTask.Wait(timeout))
                    return retTask.Result;
                else
                    return default(TOut);
            }
            catch
            {
                return default(TOut);
            }
        }

        /// <summary>
        /// Same pattern as the single-argument void overload, with two captured arguments.
        /// </summary>
        public static void AsyncToSync<TIn1, TIn2>(Func<TIn1, TIn2, Task> func, TIn1 param1, TIn2 param2, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    await func(param1, param2);
                    return true;
                }).Unwrap();
                
                retTask.Wait(timeout);
            }
            catch
            { }
        }

        /// <summary>
        /// Returns func's result when it finishes within timeout milliseconds, otherwise
        /// default(TOut), including when func throws.
        /// </summary>
        public static TOut AsyncToSync<TIn1, TIn2, TOut>(Func<TIn1, TIn2, Task<TOut>> func, TIn1 param1, TIn2 param2, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    return await func(param1, param2);
                }).Unwrap();
                if (retTask.Wait(timeout))
                    return retTask.Result;
                else
                    return default(TOut);
            }
            catch
            {
                return default(TOut);
            }
        }

        public static void AsyncToSync<TIn1, TIn2, TIn3>(Func<TIn1, TIn2, TIn3, Task> func, TIn1 param1, TIn2 param2, TIn3 param3, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    await func(param1, param2, param3);
                    return true;
                }).Unwrap();

                retTask.Wait(timeout);
            }
            catch
            { }
        }

        public static TOut AsyncToSync<TIn1, TIn2, TIn3, TOut>(Func<TIn1, TIn2, TIn3, Task<TOut>> func, TIn1 param1, TIn2 param2, TIn3 param3, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    return await func(param1, param2, param3);
                }).Unwrap();
                if (retTask.Wait(timeout))
                    return retTask.Result;
                else
                    return default(TOut);
            }
            catch
            {
                return default(TOut);
            }
        }

        public static void AsyncToSync<TIn1, TIn2, TIn3, TIn4>(Func<TIn1, TIn2, TIn3, TIn4, Task> func, TIn1 param1, TIn2 param2, TIn3 param3, TIn4 param4, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    await func(param1, param2, param3, param4);
                    return true;
                }).Unwrap();

                retTask.Wait(timeout);
            }
            catch
            { }
        }

        /// <summary>
        /// Four inputs is the largest arity offered. Behaviour matches the smaller returning
        /// overloads.
        /// </summary>
        public static TOut AsyncToSync<TIn1, TIn2, TIn3, TIn4, TOut>(Func<TIn1, TIn2, TIn3, TIn4, Task<TOut>> func, TIn1 param1, TIn2 param2, TIn3 param3, TIn4 param4, int timeout = 3000)
        {
            try
            {
                var retTask = Task.Factory.StartNew(async () =>
                {
                    return await func(param1, param2, param3, param4);
                }).Unwrap();
                if (retTask.Wait(timeout))
                    return retTask.Result;
                else
                    return default(TOut);
            }
            catch
            {
                return default(TOut);
            }
        }
    }
}
