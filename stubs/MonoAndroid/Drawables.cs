// Stand-in for Mono.Android: Android.Graphics.Drawables. Each drawable keeps what it is given; the
// device draws nothing.
using System.Collections.Generic;

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
    }

    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }
    }

    public partial class StateListDrawable : Drawable
    {
        private readonly List<KeyValuePair<int[], Drawable>> states = new List<KeyValuePair<int[], Drawable>>();

        /// <summary>
        /// Adds a drawable for a state set; the first added set that matches the view's state is
        /// the one shown.
        /// </summary>
        public void AddState(int[] stateSet, Drawable drawable) => this.states.Add(new KeyValuePair<int[], Drawable>(stateSet, drawable));

        public int GetStateCount() => this.states.Count;

        public int[] GetStateSet(int index) => this.states[index].Key;

        public Drawable GetStateDrawable(int index) => this.states[index].Value;
    }

    public enum ShapeType
    {
        Rectangle = 0,
    }

    public partial class GradientDrawable : Drawable
    {
        public ShapeType Shape { get; private set; }

        public Color Color { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        public float CornerRadius { get; private set; }

        public void SetShape(ShapeType shape) => this.Shape = shape;

        public void SetColor(Color argb) => this.Color = argb;

        public void SetStroke(int width, Color color)
        {
            this.StrokeWidth = width;
            this.StrokeColor = color;
        }

        public void SetCornerRadius(float radius) => this.CornerRadius = radius;
    }
}
