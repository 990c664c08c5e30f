using System;
using System.Threading.Tasks;

#nullable enable

namespace App.Storage;

/// <summary>
/// Contains exception handling methods. Call these methods initially in exception catching blocks.
/// </summary>
internal static class ErrorHandlers
{
    #region Normal Exception Handling

    private static Action<UserProfile>? _recoverableExceptionHandler;

    private static Action<SavedProfile>? _eventErrorHandler;

    /// <summary>
    /// Sets the handler which is called in <see cref="DispatchError"/> and subscribes to fatal exceptions.
    /// </summary>
    public static RetryingHttpClient SubscribeUnhandled(this RetryingHttpClient client, Action<UserProfile>? handler = null)
    {
        // The lock only serializes calls on the same client instance. The handler field is static,
        // so the last call made on any client sets the handler for all of them.
        lock (client)
        {
            // Assign the parameter to the private variable storing the exception handler.
            _recoverableExceptionHandler = handler;

            // Subscribe to exceptions which are not handled anywhere.
            RegisterFatalExceptionHandler();
        }

        // Return the class instance.
        return client;
    }

    /// <summary>
    /// Handles an exception which can be handled by the software. The handler set in
    /// <see cref="SubscribeUnhandled"/> can fill in the details before the exception is passed on.
    /// </summary>
    public static bool DispatchError(this RetryingHttpClient client, Exception error)
    {
        // Create the context which the handler can fill in.
        var profile = new UserProfile();

        // Store the exception handler in a variable. This is important for the compiler to keep track of this
        // variable even when other threads are re-assigning the variable.
        var handler = _recoverableExceptionHandler;

        // Check whether the exception handler is set.
        if (handler != null)
        {
            // Call the exception handler.
            handler(profile);
        }

        // Create the failure which is passed on.
        var failure = new ProbeFailure(error, profile);

        // Handle the exception.
        return client.Handle(failure);
    }

    /// <summary>
    /// Handles an exception which can be handled by the software on a background thread.
    /// </summary>
    public static async Task<bool> DispatchErrorAsync(this RetryingHttpClient client, Exception error)
    {
        return await Task.Run(async () =>
        {
            var profile = new UserProfile();

            // The handler is read inside the task, so the one used is whichever is set when the
            // task runs. It then runs on a thread-pool thread.
            var handler = _recoverableExceptionHandler;

            if (handler != null)
            {
                handler(profile);
            }

            var failure = new ProbeFailure(error, profile);

            return await client.HandleAsync(failure);
        });
    }

    #endregion

    #region Fatal Exception Handling

    /// <summary>
    /// Subscribes to fatal exceptions.
    /// </summary>
    private static void RegisterFatalExceptionHandler()
    {
        // Removed first, so however often SubscribeUnhandled is called each crash is reported once.
        AppDomain.CurrentDomain.UnhandledException -= OnFatalException;
        AppDomain.CurrentDomain.UnhandledException += OnFatalException;
    }

    /// <summary>
    /// Called when a fatal error occurs. Passes the error to the active client.
    /// </summary>
    private static void OnFatalException(object? sender, UnhandledExceptionEventArgs e)
    {
        if (e == null) return;

        // Get the active client.
        var act = RetryingHttpClient.Current;

        // Crashes go to the current client, which need not be the client that subscribed.
        if (act == null) return;

        // Get the exception instance.
        var ex = e.ExceptionObject as Exception;

        // Without an exception instance there is nothing to handle.
        if (ex == null) return;

        // Handle the exception.
        act.DispatchError(ex);
    }

    #endregion

    #region Event Error Handling

    /// <summary>
    /// Sets the handler which is called in <see cref="DispatchEventError"/>. Registers the license loader
    /// and subscribes to the process exit once.
    /// </summary>
    public static RetryingHttpClient SubscribeEventErrors(this RetryingHttpClient client, Action<SavedProfile>? handler = null)
    {
        lock (client)
        {
            // Replaced on every call, even when the loader is already registered.
            _eventErrorHandler = handler;

            // The loader's presence guards the exit subscription so that it is added only once. If
            // the loader was registered elsewhere first, no exit report is ever made.
            if (ServiceCache.Instance.GetService(typeof(LicenseLoader)) == null)
            {
                ServiceCache.Instance.AddService(typeof(LicenseLoader), new EntryCache());

                RegisterProcessExitHandler();
            }
        }

        return client;
    }

    /// <summary>
    /// Passes an event error, filled in by the handler set in <see cref="SubscribeEventErrors"/>, to the client.
    /// </summary>
    public static bool DispatchEventError(this RetryingHttpClient client)
    {
        var profile = new SavedProfile();

        var handler = _eventErrorHandler;

        if (handler != null)
        {
            handler(profile);
        }

        var token = new TokenBuilder(profile);

        return client.Handle(token);
    }

    /// <summary>
    /// Passes an event error to the client on a background thread.
    /// </summary>
    public static async Task<bool> DispatchEventErrorAsync(this RetryingHttpClient client)
    {
        return await Task.Run(async () =>
        {
            var profile = new SavedProfile();

            var handler = _eventErrorHandler;

            if (handler != null)
            {
                handler(profile);
            }

            var token = new TokenBuilder(profile);

            return await client.HandleAsync(token);
        });
    }

    private static void RegisterProcessExitHandler()
    {
        AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
    }

    private static void OnProcessExit(object? sender, EventArgs e)
    {
        var act = RetryingHttpClient.Current;

        if (act == null) return;

        // Uses the blocking call, because background work started here would not be awaited before
        // the process ends.
        act.DispatchEventError();
    }

    #endregion
}
