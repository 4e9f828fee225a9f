/*
 * Renders Xamarin.Forms labels on Android with fonts loaded from app assets. A subclass's abstract
 * check maps a family and its attributes to an asset file name. The private overloads turn that
 * name into a Typeface or a span, build them lazily, and keep them in a static cache shared by
 * every renderer instance, keyed by family with one slot per attribute combination.
 * OnElementChanged sets the whole label's typeface and, when any formatted span uses such a font,
 * rebuilds the formatted text as Android spans.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ixlevan.CMF.Core
{
    public abstract class CMFCustomFontLabelRenderer : LabelRenderer
    {
        /// <summary>
        /// Supplies the asset manager that CreateFromAsset reads the font files from.
        /// </summary>
        private Context _context;

        /// <summary>
        /// Static, so it is shared by all instances and every label. It stays null until the first
        /// custom font is found. It is keyed by family name only; the attribute variants live in
        /// the four slots of each entry.
        /// </summary>
        private static Dictionary<string, FontTypefaceCache> TypeFaceCache;

        protected CMFCustomFontLabelRenderer(Context context)
            : base(context)
        {
            _context = context;
        }

        /// <summary>
        /// Subclasses return true and the asset file name when the family with these attributes is
        /// a custom font. C# picks among the three overloads by the type of the out argument:
        /// string for this one, Typeface or TypefaceSpan for the private ones below.
        /// </summary>
        protected abstract bool CheckIfCustomFont(string fontFamily, FontAttributes attributes,
            out string fontFileName);

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            // The license check runs before the base renderer sets anything up.
            LicenseVerifier.VerifyCMFLicensed();

            base.OnElementChanged(e);

            var label = e.NewElement;

            // With no new element (detach or reuse) there is nothing to draw.
            if (label == null)
                return;

            // The out Typeface selects the private overload, which loads the typeface or reuses
            // the cached one. For a family that is not custom, the base renderer's typeface stays
            // in place.
            if (CheckIfCustomFont(label.FontFamily, label.FontAttributes, out Typeface typeface))
                Control.Typeface = typeface;

            // Formatted text is rebuilt only when at least one span uses a custom font; otherwise
            // the base renderer's own formatting is kept.
            if (label.FormattedText != null && UsesCustomFonts(label))
            {
                var formattedText = new SpannableStringBuilder();

                foreach (var item in label.FormattedText.Spans)
                {
                    // Each Android span starts null and is created only for a value this span
                    // actually sets.
                    ForegroundColorSpan foregroundColorSpan = null;
                    BackgroundColorSpan backgroundColorSpan = null;
                    TypefaceSpan typefaceSpan = null;
                    StyleSpan styleSpan = null;
                    AbsoluteSizeSpan absoluteSizeSpan = null;

                    if (item.ForegroundColor != Xamarin.Forms.Color.Default)
                        foregroundColorSpan = new ForegroundColorSpan(item.ForegroundColor.ToAndroid());
                    if (item.BackgroundColor != Xamarin.Forms.Color.Default)
                        backgroundColorSpan = new BackgroundColorSpan(item.BackgroundColor.ToAndroid());
                    // For a custom family, the overload fills typefaceSpan with the cached
                    // CustomTypefaceSpan. Any other named family falls back to a plain
                    // TypefaceSpan built from the name.
                    if (item.FontFamily != null &&
                        !CheckIfCustomFont(item.FontFamily, item.FontAttributes, out typefaceSpan))
                        typefaceSpan = new TypefaceSpan(item.FontFamily);
                    if (item.FontAttributes != FontAttributes.None)
                    {
                        var style = TypefaceStyle.Normal;
                        // Only exact matches give Bold or Italic. Any other non-None value,
                        // Bold|Italic among them, lands on BoldItalic.
                        if (item.FontAttributes == FontAttributes.Bold)
                            style = TypefaceStyle.Bold;
                        else if (item.FontAttributes == FontAttributes.Italic)
                            style = TypefaceStyle.Italic;
                        else
                            style = TypefaceStyle.BoldItalic;
                        styleSpan = new StyleSpan(style);
                    }
                    // NaN marks an unset size. The size is truncated to whole device-independent
                    // pixels, so 14.7 becomes 14.
                    if (!double.IsNaN(item.FontSize))
                        absoluteSizeSpan = new AbsoluteSizeSpan((int)item.FontSize, true);

                    // start is the builder length before the append, so every span covers exactly
                    // this item's text. For example, after "Hi " (3 chars), appending "there"
                    // gives the range 3 to 8.
                    var start = formattedText.Length();
                    formattedText.Append(item.Text);

                    // InclusiveExclusive extends the style to text inserted at the start of the
                    // range but not to text inserted at its end.
                    if (foregroundColorSpan != null)
                        formattedText.SetSpan(foregroundColorSpan, start, formattedText.Length(),
                            SpanTypes.InclusiveExclusive);
                    if (backgroundColorSpan != null)
                        formattedText.SetSpan(backgroundColorSpan, start, formattedText.Length(),
                            SpanTypes.InclusiveExclusive);
                    if (typefaceSpan != null)
                        formattedText.SetSpan(typefaceSpan, start, formattedText.Length(), SpanTypes.InclusiveExclusive);
                    if (styleSpan != null)
                        formattedText.SetSpan(styleSpan, start, formattedText.Length(), SpanTypes.InclusiveExclusive);
                    if (absoluteSizeSpan != null)
                        formattedText.SetSpan(absoluteSizeSpan, start, formattedText.Length(),
                            SpanTypes.InclusiveExclusive);
                }
                Control.TextFormatted = formattedText;
            }
        }

        /// <summary>
        /// Resolves a family and attribute pair to a Typeface. On a cache miss it asks the subclass
        /// once and, if the font is custom, adds an empty entry. It then fills the slot for these
        /// attributes from the asset file on first use. It returns false for a null family, for a
        /// family the subclass rejects, or when the subclass rejects this attribute combination.
        /// </summary>
        private bool CheckIfCustomFont(string fontFamily, FontAttributes attributes, out Typeface typeface)
        {
            FontTypefaceCache fontTypeFaceCache = null;
            string fontFileName = null;
            typeface = null;

            if (fontFamily == null)
                return false;

            if (TypeFaceCache == null || !TypeFaceCache.TryGetValue(fontFamily, out fontTypeFaceCache))
            {
                if (CheckIfCustomFont(fontFamily, attributes, out fontFileName))
                {
                    if (TypeFaceCache == null)
                        TypeFaceCache = new Dictionary<string, FontTypefaceCache>();

                    fontTypeFaceCache = new FontTypefaceCache();
                    try
                    {
                        // A duplicate key throws ArgumentException, which is swallowed. The
                        // dictionary keeps its existing entry, and the new cache object serves
                        // only this call.
                        TypeFaceCache.Add(fontFamily, fontTypeFaceCache);
                    }
                    catch (System.ArgumentException)
                    {
                        // ignore it 
                    }
                }
            }

            // Null here means the subclass did not recognise the family.
            if (fontTypeFaceCache == null)
                return false;

            typeface = fontTypeFaceCache.GetTypeface(attributes);

            if (typeface == null)
            {
                // fontFileName is already set when this call created the entry. For a family that
                // was already cached, the subclass is asked again for the file matching these
                // attributes.
                if (fontFileName != null || CheckIfCustomFont(fontFamily, attributes, out fontFileName))
                {
                    typeface = Typeface.CreateFromAsset(_context.Assets, fontFileName);
                    var typefaceSpan = new CustomTypefaceSpan(fontFamily, typeface);
                    // The Typeface and its CustomTypefaceSpan are stored together, so a later
                    // lookup through either overload finds the slot filled.
                    fontTypeFaceCache.SetAttribute(attributes, typeface, typefaceSpan);
                }
            }
            return typeface != null;
        }

        /// <summary>
        /// Same flow as the Typeface overload, but it yields the cached span for use inside
        /// formatted text.
        /// </summary>
        private bool CheckIfCustomFont(string fontFamily, FontAttributes attributes, out TypefaceSpan typefaceSpan)
        {
            FontTypefaceCache fontTypeFaceCache = null;
            string fontFileName = null;
            typefaceSpan = null;

            if (fontFamily == null)
                return false;

            if (TypeFaceCache == null || !TypeFaceCache.TryGetValue(fontFamily, out fontTypeFaceCache))
            {
                if (CheckIfCustomFont(fontFamily, attributes, out fontFileName))
                {
                    if (TypeFaceCache == null)
                        TypeFaceCache = new Dictionary<string, FontTypefaceCache>();

                    fontTypeFaceCache = new FontTypefaceCache();
                    try
                    {
                        TypeFaceCache.Add(fontFamily, fontTypeFaceCache);
                    }
                    catch (System.ArgumentException ae)
                    {
                        // Unlike the Typeface overload, this one writes the duplicate-key message
                        // to debug output before ignoring it.
                        System.Diagnostics.Debug.Print(ae.Message);
                        // ignore it 
                    }
                }
            }

            if (fontTypeFaceCache == null)
                return false;

            typefaceSpan = fontTypeFaceCache.GetTypefaceSpan(attributes);

            if (typefaceSpan == null)
            {
                if (fontFileName != null || CheckIfCustomFont(fontFamily, attributes, out fontFileName))
                {
                    var typeface = Typeface.CreateFromAsset(_context.Assets, fontFileName);
                    typefaceSpan = new CustomTypefaceSpan(fontFamily, typeface);
                    fontTypeFaceCache.SetAttribute(attributes, typeface, typefaceSpan);
                }
            }
            return typefaceSpan != null;
        }

        /// <summary>
        /// Calls the abstract string overload, so it only asks the subclass and creates no
        /// typefaces. It returns true at the first custom span, and each span's family, null
        /// included, goes to the subclass unfiltered.
        /// </summary>
        private bool UsesCustomFonts(Label label)
        {
            foreach (var item in label.FormattedText.Spans)
            {
                if (CheckIfCustomFont(item.FontFamily, item.FontAttributes, out string fontFileName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A TypefaceSpan that forces one already loaded Typeface onto the paint, for both
        /// measuring and drawing, rather than resolving a typeface from the family name.
        /// </summary>
        private class CustomTypefaceSpan : TypefaceSpan
        {
            private readonly Typeface _typeFace;

            public CustomTypefaceSpan(string fontFamily, Typeface typeFace)
                : base(fontFamily)
            {
                _typeFace = typeFace;
            }

            public override void UpdateDrawState(TextPaint ds)
            {
                ApplyCustomTypeFace(ds, _typeFace);
            }

            public override void UpdateMeasureState(TextPaint paint)
            {
                ApplyCustomTypeFace(paint, _typeFace);
            }

            private static void ApplyCustomTypeFace(Paint paint, Typeface typeFace)
            {
                paint.SetTypeface(typeFace);
            }
        }

        /// <summary>
        /// Per-family store of up to four typeface and span pairs, one per attribute slot chosen by
        /// GetIndex. Slots start null and are filled by SetAttribute.
        /// </summary>
        private class FontTypefaceCache
        {
            private readonly Typeface[] _typefaces;
            private readonly TypefaceSpan[] _typefaceSpans;

            public FontTypefaceCache()
            {
                // The four slots match the four indexes GetIndex can return.
                _typefaces = new Typeface[4];
                _typefaceSpans = new TypefaceSpan[4];
            }

            public void SetAttribute(FontAttributes attribute, Typeface typeface, TypefaceSpan span)
            {
                var idx = GetIndex(attribute);
                _typefaces[idx] = typeface;
                _typefaceSpans[idx] = span;
            }

            public Typeface GetTypeface(FontAttributes attribute)
            {
                return _typefaces[GetIndex(attribute)];
            }

            public TypefaceSpan GetTypefaceSpan(FontAttributes attribute)
            {
                return _typefaceSpans[GetIndex(attribute)];
            }

            /// <summary>
            /// None maps to 0, Bold to 1 and Italic to 2. Every other value, Bold|Italic included,
            /// maps to 3.
            /// </summary>
            private static int GetIndex(FontAttributes attributes)
            {
                if (attributes == FontAttributes.None)
                    return 0;
                if (attributes == FontAttributes.Bold)
                    return 1;
                if (attributes == FontAttributes.Italic)
                    return 2;
                return 3;
            }
        }
    }
}
