// Stand-in for Mono.Android: Android.Widget's TextView and EditText.
using Android.Content;

namespace Android.Widget
{
    public partial class TextView : Android.Views.View
    {
        public TextView(Context context)
            : base(context)
        {
        }
    }

    public partial class EditText : TextView
    {
        /// <summary>
        /// Not focusable until set, unlike Android's EditText.
        /// </summary>
        public EditText(Context context)
            : base(context)
        {
        }
    }
}
