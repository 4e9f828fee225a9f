// Stand-in for Mono.Android: the disposal of Java objects, Java.Lang.NoSuchMethodError,
// Java.Lang.IllegalArgumentException, Java.IO.File (a file on this machine), Android.Net.Uri,
// Android.OS.IBinder/Binder, Android.Runtime's JavaCast and Android.Resource.Attribute.StateEnabled.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing releases nothing in this stub, unlike Mono.Android, which drops the object's
        /// reference to its Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public partial class Throwable : Exception
    {
        public Throwable(string message)
            : base(message)
        {
        }
    }

    public partial class NoSuchMethodError : Throwable
    {
        public NoSuchMethodError(string message)
            : base(message)
        {
        }
    }

    public partial class IllegalArgumentException : Throwable
    {
        public IllegalArgumentException(string message)
            : base(message)
        {
        }
    }
}

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            this.AbsolutePath = System.IO.Path.GetFullPath(pathname);
        }

        public string AbsolutePath { get; }

        /// <summary>
        /// Gives every user read access (or takes it away); false when the file does not exist.
        /// </summary>
        public bool SetReadable(bool readable)
        {
            // Read is changed for user, group and others, unlike Java's one-argument setReadable,
            // which changes only the owner's; on Windows this stub always gives false.
            if (!System.IO.File.Exists(this.AbsolutePath) || OperatingSystem.IsWindows())
            {
                return false;
            }

            var mode = System.IO.File.GetUnixFileMode(this.AbsolutePath);
            const System.IO.UnixFileMode read = System.IO.UnixFileMode.UserRead | System.IO.UnixFileMode.GroupRead | System.IO.UnixFileMode.OtherRead;
            System.IO.File.SetUnixFileMode(this.AbsolutePath, readable ? mode | read : mode & ~read);
            return true;
        }
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => this.uriString;

        public override bool Equals(object obj) => obj is Uri other && other.uriString == this.uriString;

        public override int GetHashCode() => this.uriString.GetHashCode();
    }
}

namespace Android.OS
{
    public partial interface IBinder
    {
    }

    public partial class Binder : Java.Lang.Object, IBinder
    {
    }
}

namespace Android.Runtime
{
    public static partial class JavaObjectExtensions
    {
        /// <summary>
        /// The Java object seen through one of the Java interfaces it implements.
        /// </summary>
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance)
            where TResult : class => instance == null ? null : (TResult)(object)instance;
    }
}

namespace Android
{
    public static partial class Resource
    {
        public static partial class Attribute
        {
            public const int StateEnabled = 16842910;
        }
    }
}
