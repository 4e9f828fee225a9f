// Stand-in for Mono.Android: Android.Content.Intent with its extras (kept in a Bundle) and flags,
// Intent filters, BroadcastReceiver and its attribute, ActivityNotFoundException, and the
// device's PackageManager: an activity is started when the intent names it, or when an installed
// app has a filter that takes the intent.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public string GetString(string key) => this.values.TryGetValue(key, out var value) ? value as string : null;

        internal object Get(string key) => this.values.TryGetValue(key, out var value) ? value : null;

        internal void Put(string key, object value) => this.values[key] = value;

        internal void PutAll(Bundle bundle)
        {
            foreach (var pair in bundle.values)
            {
                this.values[pair.Key] = pair.Value;
            }
        }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x00000001,
        ClearWhenTaskReset = 0x00080000,
        NewTask = 0x10000000,
        ClearTask = 0x00008000,
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";

        private Bundle extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            this.Action = action;
        }

        /// <summary>
        /// An explicit intent for the app's component of the type (an activity or a receiver).
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            this.ComponentType = type;
        }

        internal Intent(Intent o)
        {
            this.Action = o.Action;
            this.ComponentType = o.ComponentType;
            this.Data = o.Data;
            this.Type = o.Type;
            this.Flags = o.Flags;
            this.ReplaceExtras(o);
        }

        public string Action { get; set; }

        /// <summary>
        /// The component class the intent names, or null for an implicit intent.
        /// </summary>
        public Type ComponentType { get; }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// Null while the intent has no extras.
        /// </summary>
        public Bundle Extras => this.extras;

        public Intent PutExtra(string name, string value) => this.Put(name, value);

        public Intent PutExtra(string name, int value) => this.Put(name, value);

        public Intent PutExtra(string name, string[] value) => this.Put(name, value);

        public string GetStringExtra(string name) => this.extras?.Get(name) as string;

        public string[] GetStringArrayExtra(string name) => this.extras?.Get(name) as string[];

        public int GetIntExtra(string name, int defaultValue) => this.extras?.Get(name) is int value ? value : defaultValue;

        /// <summary>
        /// Replaces the flags.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags)
        {
            this.Flags = flags;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            this.Data = data;
            this.Type = type;
            return this;
        }

        /// <summary>
        /// Whether both intents are the same for intent resolution: action, data, type and
        /// component; extras do not count.
        /// </summary>
        public bool FilterEquals(Intent other) =>
            other != null && other.Action == this.Action && Equals(other.Data, this.Data) && other.Type == this.Type && other.ComponentType == this.ComponentType;

        internal void ReplaceExtras(Intent src)
        {
            this.extras = null;
            if (src.extras != null)
            {
                this.extras = new Bundle();
                this.extras.PutAll(src.extras);
            }
        }

        private Intent Put(string name, object value)
        {
            (this.extras ??= new Bundle()).Put(name, value);
            return this;
        }
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        private readonly string action;
        private readonly string dataType;

        public IntentFilter(string action, string dataType)
        {
            this.action = action;
            this.dataType = dataType;
        }

        /// <summary>
        /// The intent's action is the filter's and its type matches the filter's type ("*/*"
        /// and "image/*" forms match any type and any subtype).
        /// </summary>
        internal bool Matches(Intent intent)
        {
            if (intent.Action != this.action || intent.Type == null)
            {
                return false;
            }

            var filterParts = this.dataType.Split('/');
            var typeParts = intent.Type.Split('/');
            return (filterParts[0] == "*" || filterParts[0] == typeParts[0])
                && (filterParts.Length < 2 || filterParts[1] == "*" || (typeParts.Length > 1 && filterParts[1] == typeParts[1]));
        }
    }

    public partial class ActivityNotFoundException : Java.Lang.Throwable
    {
        public ActivityNotFoundException(string message)
            : base(message)
        {
        }
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }

        public string Label { get; set; }
    }
}

namespace Android.Content.PM
{
    /// <summary>
    /// The device's installed activities.
    /// </summary>
    public partial class PackageManager : Java.Lang.Object
    {
        private readonly List<IntentFilter> activities = new List<IntentFilter>();
        private readonly List<Intent> started = new List<Intent>();

        /// <summary>
        /// The intents the installed activities were started with, in order.
        /// </summary>
        public IReadOnlyList<Intent> StartedIntents => this.started;

        /// <summary>
        /// Installs an app whose activity takes the intents the filter matches, as installing an
        /// app on the device does.
        /// </summary>
        public void InstallActivity(IntentFilter filter) => this.activities.Add(filter);

        internal void StartActivity(Intent intent)
        {
            if (intent.ComponentType == null && !this.activities.Any(filter => filter.Matches(intent)))
            {
                throw new ActivityNotFoundException("No Activity found to handle " + intent.Action + " " + intent.Type);
            }

            this.started.Add(intent);
        }
    }
}
