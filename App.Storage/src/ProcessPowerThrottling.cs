/*
 * Wraps native Windows calls; DisablePowerThrottling copies a three-field structure into unmanaged
 * memory and passes it to SetProcessInformation for the current process, returning the native
 * result, or false on any exception.
 */
using System;
using System.Runtime.InteropServices;

namespace App.Storage
{
    internal static class ProcessPowerThrottling
    {
        public struct PowerThrottlingState
        {
            public uint Version;
            public uint ControlMask;
            public uint StateMask;
        }

        [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod")]
        public static extern uint TimeBeginPeriod(uint period);

        [DllImport("winmm.dll", EntryPoint = "timeEndPeriod")]
        public static extern uint TimeEndPeriod(uint period);
        [DllImport("kernel32.dll", EntryPoint = "SetProcessInformation", SetLastError = true)]
        public static extern bool SetProcessInformation(IntPtr hProcess, int ProcessInformationClass, IntPtr ProcessInformation, uint ProcessInformationSize);
        public static bool DisablePowerThrottling()
        {
            try
            {
                PowerThrottlingState state = new PowerThrottlingState();
                state.Version = 1;
                state.ControlMask = 4;
                state.StateMask = 0;
                int size = System.Runtime.InteropServices.Marshal.SizeOf(state);

                // The native call takes a pointer, so the struct is marshalled into an unmanaged
                // buffer of its marshalled size, 12 bytes for three uints.
                IntPtr buffer = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.StructureToPtr(state, buffer, false);
                    using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess())
                        return SetProcessInformation(process.Handle, 4, buffer, (uint)size);
                }
                finally
                {
                    // Frees the buffer whether the call returns or throws, so no unmanaged memory
                    // outlives the method.
                    Marshal.FreeHGlobal(buffer);
                }
            }
            catch { return false; }
        }
    }
}
