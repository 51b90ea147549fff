using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Calsaria.Support.IO
{
    /// <summary>
    /// This is the parent class to write your dll wrappers from
    /// </summary>
    public abstract class NativeDllWrapper
    {
        /// <summary>
        /// Gets the dll path
        /// </summary>
        public string DllPath { get; private set; }

        /// <summary>
        /// This is the native dll's pointer
        /// </summary>
        IntPtr _dllPointer;

        /// <summary>
        /// Constructs a new DllWrapper from a file path
        /// </summary>
        public NativeDllWrapper(string dllPath)
        {
            // The path is kept so subclasses can report which file was loaded.
            DllPath = dllPath;
            LoadDll(dllPath);
        }

        /// <summary>
        /// Loads a dll from the current file path
        /// </summary>
        void LoadDll(string dllPath)
        {
            if (!File.Exists(dllPath)) {
                throw new FileNotFoundException("Cannot load dll from path: " + dllPath);
            }
            
            // LoadLibrary returns zero on failure; the value is passed to LoadMethods without a
            // check, so subclasses see a zero handle if loading fails.
            _dllPointer = NativeMethods.LoadLibrary(dllPath);
            LoadMethods(_dllPointer);
        }

        /// <summary>
        /// Frees the DLL
        /// </summary>
        public void FreeDll()
        {
            // Delegates are released first so none refer into the library once FreeLibrary unloads
            // it.
            FreeMethods();
            NativeMethods.FreeLibrary(_dllPointer);
        }

        /// <summary>
        /// Load all of your methods, one by one, like this:
        /// MyMethod = (MyMethodDelegate)GetDelegate(dllPointer, "MyMethod", typeof(MyMethodDelegate));
        /// </summary>
        public abstract void LoadMethods(IntPtr dllPointer);

        /// <summary>
        /// Frees all of the methods for you. In other words, call the "FreeDelegate" method for each of your delegates.
        /// </summary>
        public abstract void FreeMethods();

        /// <summary>
        /// Use this to map a dll method to a delegate
        /// </summary>
        protected Delegate GetDelegate(IntPtr ptr, string procedureName, Type t)
        {
            // GetProcAddress returns zero for a name not exported by the library, which
            // GetDelegateForFunctionPointer rejects, so a misspelled name fails while loading
            // methods.
            return Marshal.GetDelegateForFunctionPointer(NativeMethods.GetProcAddress(ptr, procedureName), t);
        }

        /// <summary>
        /// User to access dynamically loaded dlls
        /// </summary>
        protected static class NativeMethods
        {
            /// <summary>
            /// See msdn documentation
            /// </summary>
            [DllImport("kernel32.dll")]
            public static extern IntPtr LoadLibrary(string dllToLoad);

            /// <summary>
            /// See msdn documentation
            /// </summary>
            [DllImport("kernel32.dll")]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

            /// <summary>
            /// See msdn documentation
            /// </summary>
            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(IntPtr hModule);
        }
    }
}
