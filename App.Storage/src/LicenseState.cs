/*
 * Keeps a per-application trial record, holding a first-run time and a use counter, in a
 * MutexGuardedValue, and lazily derives a machine identifier. The static constructor runs once per
 * process before any static member is used. So touching the type stamps the first-run time if none
 * is stored yet and increments the counter. UseCount and FirstRunDate only read the stored record.
 * MachineId caches whatever ReadMachineId returns, or a fixed marker string if it throws.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace App.Storage
{
    internal sealed class LicenseState
    {
        /// <summary>
        /// A value type, so any copy read from guardedRecord must be assigned back before a change
        /// is kept.
        /// </summary>
        internal struct TrialRecord
        {
            private long ticks;
            private int useCount;

            public long Ticks
            {
                get
                {
                    return this.ticks;
                }
                set
                {
                    this.ticks = value;
                }
            }

            public int UseCount
            {
                get
                {
                    return this.useCount;
                }
                set
                {
                    this.useCount = value;
                }
            }
        }

        private static readonly MutexGuardedValue<TrialRecord> guardedRecord;
        private static string machineId;

        public static string MachineId
        {
            get
            {
                if (machineId == null)
                {
                    try
                    {
                        machineId = ReadMachineId();
                    }
                    catch (Exception)
                    {
                        // The marker is cached like a real result, so a failed read is not retried
                        // for the rest of the process.
                        machineId = "INSTALLATIONNOTAVAILABLE";
                    }
                }
                return machineId;
            }
        }

        public static int UseCount
        {
            get
            {
                TrialRecord record = guardedRecord.Value;

                return record.UseCount;
            }
        }


        public static DateTime FirstRunDate
        {
            get
            {
                TrialRecord record = guardedRecord.Value;
                // A record whose Ticks were never set yields DateTime.MinValue here.
                return new DateTime(record.Ticks);
            }
        }

        private static string ReadMachineId()
        {
            string result = null;

            // Sources are tried in order: process identity, then a value derived from the entry
            // assembly's key, then a last fallback. Each is consulted only while result is still
            // null. An exception from the process lookup is swallowed so that the next source gets
            // its turn.
            try
            {
                Process process = System.Diagnostics.Process.GetCurrentProcess();
                if (process != null)
                {
                    result = InstanceHolder410.GetIdentity(process);
                }
            }
            catch (Exception)
            {
            }

            if (result is null)
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();

                if (entryAssembly != null)
                {
                    result = BytesResolver.Resolve(KeyDataConverter.Convert(StringHelper2.GetKey(entryAssembly)));
                }
            }

            if (result is null)
            {
                result = FallbackIdConverter.Convert(InstanceHolder108.GetValue());
            }

            return result;
        }

        static LicenseState()
        {
            Guid applicationGuid = KeyGuidConverter.Convert(StringHelper2.GetKey(Assembly.GetEntryAssembly()));

            guardedRecord = new MutexGuardedValue<TrialRecord>(applicationGuid.ToString(StringResolver.Resolve(ConstantsHelper.Fetch(42500), ResourceTables.GetIntAt(1136))));

            // The record is updated only when TryAcquire succeeds; otherwise the counter and
            // first-run time stay unchanged for this process.
            bool isAvailable = guardedRecord.TryAcquire();

            if (isAvailable)
            {
                var state = guardedRecord.Value;

                // Zero ticks marks a record that was never stamped, so the first-run time is set
                // once and later runs keep it.
                if (state.Ticks == 0)
                {
                    DateTime now = TimestampProvider.GetTime();
                    state.Ticks = now.Ticks;
                }

                state.UseCount = state.UseCount + 1;
                // state is a copy of the struct, so without this assignment the new count and
                // timestamp would be lost.
                guardedRecord.Value = state;
            }
        }

        public LicenseState()
        {
        }
    }
}
