// Stand-in for Mono.Android: Android.Views.ViewGroup, a view holding child views in order.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public abstract partial class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        protected ViewGroup(Context context)
            : base(context)
        {
        }

        public int ChildCount => this.children.Count;

        public override string AccessibilityClassName => "android.view.ViewGroup";

        public View GetChildAt(int index) => index >= 0 && index < this.children.Count ? this.children[index] : null;

        /// <summary>
        /// Only appends; Android also throws when the child already has a parent.
        /// </summary>
        public virtual void AddView(View child) => this.children.Add(child);

        public virtual void RemoveView(View view) => this.children.Remove(view);
    }
}
