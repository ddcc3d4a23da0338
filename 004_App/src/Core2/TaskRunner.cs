/*
 * Runs delegates on the thread pool. Each queued action first calls
 * DisplayTextExtensions.ApplyCulture on the worker thread and then runs. Any exception it throws
 * goes to CoreHelpers.ShowErrorAndExit with true instead of escaping the pool thread.
 */
namespace Core2
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.Threading;
    using Core;
    using Audio;
    using App.Strings;

    /// <summary>
    ///     Contains helpers for dealing with C#-style asyncronous calls to methods. Kind of like a thread pool.
    /// </summary>
    public static class TaskRunner
    {
        public static void QueueWithState(Action<object> action, object state)
        {
            Assert.AssertNotNull(action, StringTable.Ed());

            // QueueUserWorkItem passes a single object, so the action and its state are packed
            // into a two-element array that RunWithState unpacks in the same order.
            ThreadPool.QueueUserWorkItem(RunWithState, new object[]
            {
                action,
                state
            });
        }

        public static void Queue(Action action)
        {
            // Checking here makes a null action fail on the caller's thread rather than later on a
            // pool thread.
            Assert.AssertNotNull(action, StringTable.Ed());

            ThreadPool.QueueUserWorkItem(Run, action);
        }

        /// <summary>
        /// On .NET Framework this attribute lets the catch below also receive corrupted-state
        /// exceptions.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private static void Run(object state)
        {
            try
            {
                DisplayTextExtensions.ApplyCulture();
                ((Action) state)();
            }
            catch (Exception e)
            {
                CoreHelpers.ShowErrorAndExit(e, true);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        private static void RunWithState(object state)
        {
            try
            {
                DisplayTextExtensions.ApplyCulture();
                object[] parts = (object[]) state;
                Action<object> action = (Action<object>) parts[0];
                object argument = parts[1];
                action(argument);
            }
            catch (Exception e)
            {
                CoreHelpers.ShowErrorAndExit(e, true);
            }
        }
    }
}
