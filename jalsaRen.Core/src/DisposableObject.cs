using System;

namespace jalsaRen.Core
{
    /// <summary>
    /// Base class that makes possible to use dispose pattern in .NET class
    /// </summary>
    public abstract class DisposableObject : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool), both from Dispose() and from the finalizer.
        /// </summary>
        public bool Disposed
        {
            get;
            private set;
        }

        /// <summary>
        /// Just empty default constructor
        /// </summary>
        public DisposableObject()
        {
            this.Disposed = false;
        }

        /// <summary>
        /// Just to allow .NET to know that dispose pattern implemented in derived classes
        /// </summary>
        ~DisposableObject()
        {
            // disposing is false here, so overrides must not touch other managed objects, which
            // may already be finalized.
            Dispose(false);
        }

        /// <summary>
        /// Disposes resources.. That's all :)
        /// </summary>
        public virtual void Dispose()
        {
            // release resources
            Dispose(true);

            // No finalization required any longer 
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Derived classes should overwrite this method when releasing resources (eg. database connections, file handles ...)
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Overrides should call the base so Disposed becomes true. Nothing stops a second
            // call.
            this.Disposed = true;
        }
        
    }
}
