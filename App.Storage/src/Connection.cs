/*
 * Error codes of type SwPlcCode are turned into localized messages, and any nonzero code is raised
 * as a PlcException carrying that message. The same file holds the startup pieces. ArgumentParser
 * groups command-line tokens into items anchored by an existing file. AppBootstrap must run
 * InitializeApp before anything reads DataFolder, LogFolder or UserSettings, and StartServices
 * later undoes the timer-resolution change made there. MessageDispatcher queues TagRecord read and
 * write requests for other code to process, ThreadWorker is a base for a loop that runs until its
 * stop event is set, and UiHelper offers reflection-based double buffering and colour blending.
 */
using NorneZo.Scripting;
using SwPlcComSdk;
using NorneZo;
using NorneZo.Data;
using NorneZo.Scripting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace App.Storage
{
    internal static class PlcErrors
    {
        /// <summary>
        /// Zero is the only success value; any other code, defined or not, is thrown as a
        /// PlcException.
        /// </summary>
        public static void ThrowIfError(SwPlcCode code)
        {
            if (code != 0)
            {
                throw new PlcException(code);
            }
        }

        /// <summary>
        /// Maps a code to a message in three steps. Undefined codes get the generic ID_10407, codes
        /// above ERR_SET_INVALID_VALUE are matched by name, and the rest are matched by their
        /// distance from base values read from ResourceTables.
        /// </summary>
        public static string GetErrorMessage(SwPlcCode code)
        {
            // Every branch below assigns message, so this empty default is never what gets
            // returned.
            string message = string.Empty;

            if (Enum.IsDefined(typeof(SwPlcCode), code) == false)
                return Messages.ID_10407;

            // The comparison uses the enum's underlying values; a code above this one that is not
            // listed by name still gets the generic message.
            if (code > SwPlcCode.ERR_SET_INVALID_VALUE)
            {
                switch (code)
                {
                    case SwPlcCode.ERR_FEATURE_APP_EXIT_NEEDED:
                        message = Messages.ID_11273;
                        break;
                    case SwPlcCode.ERR_FEATURE_DRIVERSET_EXIT_NEEDED:
                        message = Messages.ID_11298;
                        break;
                    case SwPlcCode.ERR_FEATURE_OTHERSET_EXIT_NEEDED:
                        message = Messages.ID_11334;
                        break;
                    case SwPlcCode.ERR_NETWORK_RECONNECTED_BY_NEW_CHANGED:
                        message = Messages.ID_11367;
                        break;
                    case SwPlcCode.ERR_DRIVER_COMM_TEST_NOT_YET:
                        message = Messages.ID_11406;
                        break;
                    case SwPlcCode.ERR_DRIVER_COMM_TEST_PLC_TYPE_IS_MISMATCHED:
                        message = Messages.ID_11412;
                        break;
                    case SwPlcCode.ERR_DRIVER_COMM_TEST_ETHERNET_IP_ADDRESS_IS_ALREADY_USED:
                        message = Messages.ID_11455;
                        break;
                    case SwPlcCode.ERR_DRIVER_COMM_TEST_NAME_IS_MISMATCHED:
                        message = Messages.ID_11482;
                        break;
                    default:
                        message = Messages.ID_10407;
                        break;
                }
            }
            else
            {
                // Offset from the first base read from ResourceTables; offsets 0 to 17 each select
                // one message, so a code equal to the base plus 3 yields ID_10483.
                switch ((int)code - ResourceTables.GetIntAt(12))
                {
                    case 0:
                        message = Messages.ID_10416;
                        break;
                    case 1:
                        message = Messages.ID_10450;
                        break;
                    case 2:
                        message = Messages.ID_10490;
                        break;
                    case 3:
                        message = Messages.ID_10483;
                        break;
                    case 4:
                        message = Messages.ID_10499;
                        break;
                    case 5:
                        message = Messages.ID_10545;
                        break;
                    case 6:
                        message = Messages.ID_10622;
                        break;
                    case 7:
                        message = Messages.ID_10645;
                        break;
                    case 8:
                        message = Messages.ID_10699;
                        break;
                    case 9:
                        message = Messages.ID_10746;
                        break;
                    case 10:
                        message = Messages.ID_10779;
                        break;
                    case 11:
                        message = Messages.ID_10826;
                        break;
                    case 12:
                        message = Messages.ID_10917;
                        break;
                    case 13:
                        message = Messages.ID_10958;
                        break;
                    case 14:
                        message = Messages.ID_10983;
                        break;
                    case 15:
                        message = Messages.ID_11010;
                        break;
                    case 16:
                        message = Messages.ID_11068;
                        break;
                    case 17:
                        message = Messages.ID_11162;
                        break;
                    default:
                        // Codes outside the first 18-slot range are tried against a second base,
                        // where only offsets 0, 1 and 2 have messages; every other code, including
                        // one below either base, gets the generic message.
                        switch ((int)code - ResourceTables.GetIntAt(8))
                        {
                            case 0:
                                message = Messages.ID_11185;
                                break;
                            case 1:
                                message = Messages.ID_11231;
                                break;
                            case 2:
                                message = Messages.ID_11237;
                                break;
                            default:
                                message = Messages.ID_10407;
                                break;
                        }
                        break;
                }
            }

            return message;
        }
    }

    /// <summary>
    /// Accumulates tag read and write requests in Results and carries a State and a Completed event
    /// for whoever processes them; nothing in this class changes State or sets Completed.
    /// </summary>
    internal class MessageDispatcher
    {
        /// <summary>
        /// The field default makes the initial state Stopped (0).
        /// </summary>
        private MessageDispatcher.MessageState state;
        private System.Collections.Generic.List<TagRecord> pendingItems;
        private System.Threading.ManualResetEvent readySignal;

        public MessageDispatcher()
        {
            this.pendingItems = new System.Collections.Generic.List<TagRecord>();
            // Created unsignaled, so a wait on Completed blocks until some other code calls Set.
            this.readySignal = new System.Threading.ManualResetEvent(false);
        }

        public MessageDispatcher.MessageState State { get { return this.state; } set { this.state = value; } }
        public System.Collections.Generic.List<TagRecord> Results { get { return this.pendingItems; } private set { this.pendingItems = value; } }
        public System.Threading.ManualResetEvent Completed { get { return this.readySignal; } private set { this.readySignal = value; } }

        public enum MessageState
        {
            Stopped = 0,
            Starting = 1,
            Running = 2,
            Faulted = 3,
            Done = 4
        }

        /// <summary>
        /// Queues a write; the stored value is what ConversionExtensions.DeepClone returns for the
        /// argument rather than the argument itself.
        /// </summary>
        public void Add(int id, object value)
        {
            TagRecord record = new TagRecord();
            record.TagId = id;

            record.Value = ConversionExtensions.DeepClone<object>(value);

            record.ValueKind = TagRecord.AccessMode.Write;

            this.Results.Add(record);
        }

        /// <summary>
        /// Queues a read; Value is left null and ValueKind alone marks the record as a read.
        /// </summary>
        public void Add(int id)
        {
            TagRecord record = new TagRecord();
            record.TagId = id;
            record.ValueKind = TagRecord.AccessMode.Read;
            
            this.Results.Add(record);
        }
    }

    /// <summary>
    /// One queued tag request: the id, the value to write (null for reads) and whether it is a read
    /// or a write.
    /// </summary>
    internal class TagRecord
    {
        public int TagId { get; set; }
        public object Value { get; set; }
        public enum AccessMode { Read = 0, Write = 1 }
        public TagRecord.AccessMode ValueKind { get; set; }
    }

    internal class PlcException : System.Exception
    {
        public PlcException(SwPlcCode code)
        {
            // An undefined code gets its own message ID_11497 and leaves ErrorCode at its default
            // of 0. Because ThrowIfError passes undefined nonzero codes here, they never reach the
            // generic ID_10407 branch of GetErrorMessage.
            if (!SwPlcCode.IsDefined(typeof(SwPlcCode), code))
            {
                this.message = Messages.ID_11497;
                return;
            }

            this.ErrorCode = code;
            this.message = PlcException._Translate(this.ErrorCode);
        }

        public SwPlcCode ErrorCode { get; private set; }
        /// <summary>
        /// Overridden because the base Exception is constructed without a message.
        /// </summary>
        public override string Message { get { return this.message; } }
        private string message;

        private static string _Translate(SwPlcCode code)
        {
            return PlcErrors.GetErrorMessage(code);
        }
    }

    /// <summary>
    /// Turns command-line arguments into ArgumentItem entries, each anchored by a key token that
    /// must name an existing file.
    /// </summary>
    internal class ArgumentParser
    {
        private bool _isValid;
        private System.Collections.Generic.List<ArgumentParser.ArgumentItem> _entries;
        public ArgumentParser(string[] args)
        {
            this._entries = new System.Collections.Generic.List<ArgumentItem>(5);

            // Parsing runs once, here; IsValid reports whether every item formed had an existing
            // key file.
            this._isValid = this._Translate(args);
        }

        public bool IsValid { get { return this._isValid; } }
        public int Count { get { return this._entries.Count; } }
        public System.Collections.Generic.List<ArgumentParser.ArgumentItem> Entries { get { return this._entries; } }
        private bool _Translate(string[] args)
        {
            // With only the program path there is nothing to parse, so the result is invalid and
            // Entries stays empty.
            if (args.Length < 2)
                return false;

            bool valid = true;
            // Starts with an empty item so that tokens before the first key, such as an option,
            // attach to the first entry.
            ArgumentParser.ArgumentItem item = new ArgumentParser.ArgumentItem("");

            // The first element is the program's own path.
            for (int i = 1; i < args.Length; i++)
            {
                // Tokens the current item accepts are absorbed: blank or unrecognized ones, or a
                // first key, value or option. A rejected token closes the current item and starts
                // the next one.
                if (item.TryAddToken(args[i]))
                    continue;

                // A closed item counts only if its key names an existing file; otherwise the whole
                // result is marked invalid, but parsing continues and later items are still
                // collected.
                if (item.HasKey)
                    this._entries.Add(item);
                else
                    valid = false;

                // new instance
                item = new ArgumentParser.ArgumentItem(args[i]);
            }

            // The last item is closed the same way. For example, program, option, fileA, fileB,
            // with both files having the key extension and existing, gives two entries. fileB is
            // rejected by the item holding fileA, so the option stays on the first entry.
            if (item.HasKey)
                this._entries.Add(item);
            else
                valid = false;

            return valid;
        }

        /// <summary>
        /// Holds at most one key, one value and one option kind; the extension or prefix of a token
        /// decides which slot it fills.
        /// </summary>
        internal class ArgumentItem
        {
            private ArgumentParser.ArgumentItem.ArgumentKind _kind;
            private string _key;
            private string _value;

            /// <summary>
            /// The constructor feeds its argument through TryAddToken, so the token that closed the
            /// previous item becomes the first token of this one; an empty string leaves every slot
            /// blank.
            /// </summary>
            public ArgumentItem(string data = "")
            {
                this._key = string.Empty;
                this._value = string.Empty;

                this._kind = ArgumentParser.ArgumentItem.ArgumentKind.None;

                this.TryAddToken(data);
            }

            public string Key { get { return this._key; } }
            public string Value { get { return this._value; } }
            public ArgumentParser.ArgumentItem.ArgumentKind Kind { get { return this._kind; } }
            /// <summary>
            /// True only for a non-blank value that names an existing file; a value that is set but
            /// missing on disk reads as false.
            /// </summary>
            public bool HasValue
            {
                get
                {
                    if (string.IsNullOrWhiteSpace(this._value) == false)
                        return File.Exists(this._value);

                    return false;
                }
            }
            /// <summary>
            /// Same rule as HasValue, applied to the key; ArgumentParser uses it to decide whether
            /// an item is kept.
            /// </summary>
            public bool HasKey
            {
                get
                {
                    if (string.IsNullOrWhiteSpace(this._key) == false)
                        return File.Exists(this._key);

                    return false;
                }
            }

            /// <summary>
            /// Returns false only when the token would fill an occupied slot: a second key, a
            /// second value, or an option after the key. Every other token returns true, including
            /// blank and unrecognized ones.
            /// </summary>
            public bool TryAddToken(string data)
            {
                if (string.IsNullOrWhiteSpace(data))
                    return true;

                // Lower-casing makes the extension test ignore case; a token without an extension
                // yields an empty string and falls through to the option test.
                string extension = Path.GetExtension(data).ToLower();

                // Key
                if (extension == Messages.ID_11509)
                {
                    if (string.IsNullOrWhiteSpace(this._key) == false)
                        return false;

                    this._key = data;
                    return true;
                }

                // Value
                if (extension == Messages.ID_11504)
                {
                    if (string.IsNullOrWhiteSpace(this._value) == false)
                        return false;

                    this._value = data;
                    return true;
                }

                // Option
                if (data.StartsWith(Messages.ID_11532))
                {
                    // An option is refused once a key exists, which makes it start the next item,
                    // so options must come before their key.
                    if (string.IsNullOrWhiteSpace(this._key) == false)
                        return false;

                    this._Parse(data);
                }

                return true;
            }

            /// <summary>
            /// Lower-cases the whole token and compares it with three option strings; a later
            /// option overwrites an earlier one on the same item, and an unknown one resets Kind to
            /// None.
            /// </summary>
            private void _Parse(string data)
            {
                string body = data.ToLower();

                if (body == Messages.ID_11534)
                {
                    this._kind = ArgumentParser.ArgumentItem.ArgumentKind.Flag;
                    return;
                }

                if (body == Messages.ID_11531)
                {
                    this._kind = ArgumentParser.ArgumentItem.ArgumentKind.Short;
                    return;
                }

                if (body == Messages.ID_11524)
                {
                    this._kind = ArgumentParser.ArgumentItem.ArgumentKind.Long;
                    return;
                }

                this._kind = ArgumentParser.ArgumentItem.ArgumentKind.None;
            }

            /// <summary>
            /// Save, Compile and Backup share the values of Short, Long and Flag, so either name
            /// compares equal.
            /// </summary>
            public enum ArgumentKind { None = 0, Short = 1, Long = 2, Flag = 3, Save = Short, Compile = Long, Backup = Flag }
        }
    }

    internal static class AppConstants
    {
        public static readonly int DefaultTimeout;
        public static readonly string ProductName;
        public static readonly string CompanyName;
        public static readonly string ConfigFolder;
        public static readonly string ConfigFileName;
        public static readonly string RegistryKey;

        /// <summary>
        /// Runs once, on first use of the class, reading every value from Messages and
        /// ResourceTables.
        /// </summary>
        static AppConstants()
        {
            AppConstants.DefaultTimeout = ResourceTables.GetIntAt(20);
            AppConstants.ConfigFolder = Messages.ID_11537;
            AppConstants.ProductName = Messages.ID_11585;
            AppConstants.RegistryKey = Messages.ID_11612;
            AppConstants.CompanyName = Messages.ID_11603;
            AppConstants.ConfigFileName = Messages.ID_11628;
        }

        /// <summary>
        /// IntPtr.Size is 8 only in a 64-bit process, so the label reflects the running process
        /// rather than the operating system.
        /// </summary>
        public static string GetEditionLabel()
        {
            if (IntPtr.Size == 8)
            {
                return Messages.ID_11521;
            }

            return Messages.ID_11544;
        }
    }

    /// <summary>
    /// Process-wide startup and shutdown state; the properties are set only by InitializeApp, so
    /// they are null until it runs.
    /// </summary>
    internal static class AppBootstrap
    {
        private static string dataFolder;
        private static string logFolder;
        private static MySettings userSettings;
        public static string DataFolder { get { return AppBootstrap.dataFolder; } private set { AppBootstrap.dataFolder = value; } }
        public static string LogFolder { get { return AppBootstrap.logFolder; } private set { AppBootstrap.logFolder = value; } }
        public static MySettings UserSettings { get { return AppBootstrap.userSettings; } private set { AppBootstrap.userSettings = value; } }

        /// <summary>
        /// Each timeBeginPeriod must be matched by a timeEndPeriod with the same period;
        /// StartServices supplies the match.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern uint timeBeginPeriod(uint period);

        [DllImport("winmm.dll")]
        private static extern uint timeEndPeriod(uint period);

        public static void InitializeApp()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            // Built from the format ID_11616 and the assembly's major, minor and build numbers;
            // Program.GetVersionString uses the same format, so both give the same text.
            AppBootstrap.DataFolder = string.Format(Messages.ID_11616
                , assembly.GetName().Version.Major
                , assembly.GetName().Version.Minor
                , assembly.GetName().Version.Build);

            // The directory of the entry executable; the settings file here and the config file
            // read by Program are both looked up in it.
            AppBootstrap.LogFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            // Loaded only after LogFolder is set, because the path combines LogFolder with
            // AppConstants.RegistryKey.
            AppBootstrap.UserSettings = Config.GetMySettings();

            AppBootstrap.UserSettings.Load(Path.Combine(AppBootstrap.LogFolder, AppConstants.RegistryKey));

            // Requests 1 ms system timer resolution, which stays in effect until StartServices
            // calls timeEndPeriod(1).
            AppBootstrap.timeBeginPeriod(1);

            // default setting
            Config.Init();
        }

        /// <summary>
        /// Shutdown counterpart of InitializeApp: saves Config and ends the 1 ms timer period;
        /// Program.Main calls it after the main form's message loop returns.
        /// </summary>
        public static void StartServices()
        {
            Config.Save();

            AppBootstrap.timeEndPeriod(1);
        }

        /// <summary>
        /// Writes UserSettings back to the file InitializeApp loaded it from; without InitializeApp
        /// having run, UserSettings is null.
        /// </summary>
        public static void ShowSplash()
        {
            AppBootstrap.UserSettings.Save(Path.Combine(AppBootstrap.LogFolder, AppConstants.RegistryKey));
        }
    }

    /// <summary>
    /// Base for a background loop; derived classes must create workerThread, both events and
    /// waitTimeout before Start, since this class assigns none of them.
    /// </summary>
    internal abstract class ThreadWorker
    {
        protected Thread workerThread;
        protected ManualResetEvent startSignal;
        protected ManualResetEvent stopSignal;
        protected int waitTimeout;

        protected abstract void OnInitialize();
        protected abstract void OnCleanup();
        protected abstract void OnProcess();

        /// <summary>
        /// Priority is set before the thread starts; a Thread can be started only once, so a second
        /// Start throws ThreadStateException.
        /// </summary>
        public void Start(ThreadPriority priority = ThreadPriority.Normal)
        {
            this.workerThread.Priority = priority;
            this.workerThread.Start();
        }

        /// <summary>
        /// Waits with no timeout on startSignal, which this class never sets; a derived class has
        /// to set it or the caller waits forever.
        /// </summary>
        public void WaitUntilReady()
        {
            this.startSignal.WaitOne(Timeout.Infinite);
        }

        /// <summary>
        /// Sets stopSignal and joins, so the call returns only after OnCleanup finishes; it must
        /// not be called from the worker thread, whose Join on itself would never return.
        /// </summary>
        public virtual void Stop()
        {
            this.stopSignal.Set();

            if (this.workerThread.IsAlive)
            {
                this.workerThread.Join();
            }
        }

        /// <summary>
        /// OnInitialize runs once, then every wait of waitTimeout ms that ends without a stop runs
        /// OnProcess. With 100 ms, OnProcess runs about every 100 ms plus its own run time.
        /// stopSignal is manual-reset, so once set it stays set; the loop exits at the next check
        /// and OnCleanup runs.
        /// </summary>
        protected virtual void Run()
        {
            this.OnInitialize();

            while (this.stopSignal.WaitOne(this.waitTimeout) == false)
            {
                this.OnProcess();
            }

            this.OnCleanup();
        }
    }

    internal static class UiHelper
    {
        /// <summary>
        /// Sets a non-public instance property named by ID_11675 on the control's runtime type
        /// through reflection, passing true; the call throws if that type has no such property.
        /// </summary>
        public static void EnableDoubleBuffer(Control control)
        {
            control.GetType().InvokeMember(
                Messages.ID_11675
                , BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic
                , null
                , control
                , new object[] { true });
        }

        /// <summary>
        /// Linear blend where ratio 255 gives first and 0 gives second. With ratio 128 and reds 200
        /// and 100, the weight is about 0.502, 200 × 0.502 truncates to 100 and 100 × 0.498 to 49,
        /// giving red 149. A ratio outside 0 to 255 can push a component outside that range, which
        /// Color.FromArgb rejects.
        /// </summary>
        public static Color BlendColors(int ratio, Color first, Color second)
        {
            double weight = ratio / 255.0;
            int red = (int)(first.R * weight) + (int)(second.R * (1.0 - weight));
            int green = (int)(first.G * weight) + (int)(second.G * (1.0 - weight));
            int blue = (int)(first.B * weight) + (int)(second.B * (1.0 - weight));

            // The three-argument FromArgb makes the result fully opaque.
            return Color.FromArgb(red, green, blue);
        }
    }
}
