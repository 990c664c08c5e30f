/*
 * Keeps one struct of type T0 in storage opened by name, sized to T0's marshaled size. TryAcquire
 * opens the store, wraps it in a stream and creates a mutex whose name is built from the same
 * name. Value must only be used after TryAcquire returns true. Writes lock and unlock the mutex
 * around the stream; reads do not.
 */
namespace App.Storage
{
    using System;
    using System.Runtime.InteropServices;

    internal sealed class MutexGuardedValue<T0> : IDisposable where T0: struct
    {
        private readonly int size;
        private readonly string name;
        private System.Threading.Mutex mutex;
        private StorageStream stream;

        public MutexGuardedValue(string name)
        {
            if (name == null) throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(32017), ResourceTables.GetIntAt(621)));
            this.name = name;
            // Marshaled size, not managed size, is the length passed when the store is opened.
            this.size = Marshal.SizeOf(typeof(T0));
        }

        public void Dispose()
        {
            this.ReleaseHandles();
            GC.SuppressFinalize(this);
        }

        public bool TryAcquire()
        {
            MappedFileStream file;
            try
            {
                file = StoreRegistry.zqy(this.name, this.size);
                this.stream = StoreFactory.zra(file);
                this.mutex = MutexFactory.pbg(false, NameFormatter.oxc(this.name, StringResolver.tuz(ConstantsHelper.occ(33131), ResourceTables.GetIntAt(1313))));
            }
            catch
            {
                // Any exception gives false; fields already assigned stay set, and ReleaseHandles
                // disposes whichever are non-null.
                return false;
            }
            return true;
        }

        public void ReleaseHandles()
        {
            if (this.stream != null)
            {
                StoreDisposer.zrc(this.stream);
            }
            if (this.mutex != null)
            {
                MutexDisposer.zre(this.mutex);
            }
        }

        public T0 Value
        {
            get
            {
                T0 result;
                // Reads at offset 0 without taking the mutex, unlike the setter.
                this.stream.ReadStruct<T0>(0, out result);
                return result;
            }
            set
            {
                MutexLocker.qdm(this.mutex);
                try
                {
                    this.stream.WriteStruct<T0>(0, ref value);
                }
                finally
                {
                    // Runs in finally so the mutex is unlocked even if WriteStruct throws.
                    MutexUnlocker.pcq(this.mutex);
                }
            }
        }
    }
}
