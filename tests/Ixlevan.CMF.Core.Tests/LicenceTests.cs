/*
 * Checks that the library's licensed controls and Android renderers refuse to work without a
 * licence, each case expecting LicenseException at the first call that does the check. Controls
 * throw when constructed, view renderers throw when given their element through SetElement, and
 * cell renderers throw in GetCell. So each test builds whatever does not check outside the
 * assertion and puts only the checking call inside it.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Ixlevan.CMF.Core.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// Factories rather than instances, so each control is constructed inside Assert.Throws and
        /// not while xUnit enumerates the theory data.
        /// </summary>
        public static TheoryData<Func<object>> LicensedControls => new TheoryData<Func<object>>
        {
            () => new CMFAccordion(),
            () => new CMFActivityIndicator(),
            () => new CMFButton(),
            () => new CMFCardView(),
            () => new CMFDatePicker(),
            () => new CMFDateTimePicker(),
        };

        /// <summary>
        /// Pairs each renderer factory, which takes the activity as its Context, with a Forms
        /// element for it to render. The renderer is made outside the assertion, so only SetElement
        /// is expected to throw.
        /// </summary>
        public static TheoryData<Func<Context, IVisualElementRenderer>, VisualElement> LicensedRenderers => new TheoryData<Func<Context, IVisualElementRenderer>, VisualElement>
        {
            { c => new FontLabelRenderer(c), new Label { Text = "a" } },
            { c => new CMFDefaultActivityIndicatorRenderer(c), new ActivityIndicator() },
            { c => new CMFPickerRenderer(c), new Picker() },
            { c => new CMFProgressBarRenderer(c), new ProgressBar() },
            { c => new CMFSliderRenderer(c), new Slider() },
            { c => new CMFTableViewRenderer(c), new TableView { Root = new TableRoot { new TableSection("s") { new TextCell() } } } },
            { c => new ImageCircleRenderer(c), new CircleImage() },
        };

        [Theory]
        [MemberData(nameof(LicensedControls))]
        public void LicensedControlsStopAtTheLicenceCheck(Func<object> create)
        {
            // Reading the activity first starts the test app and Forms, so the only throw left
            // inside the assertion is the control's own licence check.
            _ = AndroidDevice.Activity;
            Assert.Throws<LicenseException>(create);
        }

        [Theory]
        [MemberData(nameof(LicensedRenderers))]
        public void LicensedRenderersStopAtTheLicenceCheck(Func<Context, IVisualElementRenderer> create, VisualElement element)
        {
            var renderer = create(AndroidDevice.Activity);
            Assert.Throws<LicenseException>(() => renderer.SetElement(element));
        }

        [Fact]
        public void LicensedCellRenderersStopAtTheLicenceCheck()
        {
            // The cell renderers get a real ListView as parent and a null convertView, so each
            // GetCell call has to build a new cell view.
            var parent = new Android.Widget.ListView(AndroidDevice.Activity);
            Assert.Throws<LicenseException>(() => new CMFTextCellRenderer().GetCell(new TextCell { Text = "a" }, null, parent, AndroidDevice.Activity));
            Assert.Throws<LicenseException>(() => new CMFViewCellRenderer().GetCell(new ViewCell { View = new Label() }, null, parent, AndroidDevice.Activity));
        }

        private sealed class FontLabelRenderer : CMFCustomFontLabelRenderer
        {
            public FontLabelRenderer(Context context)
                : base(context)
            {
            }

            /// <summary>
            /// Treats any non-null font family as custom, with its file named after it, e.g.
            /// "Roboto" gives "Roboto.ttf". A null family returns false, and fontFileName is then
            /// ".ttf" because null concatenates as empty.
            /// </summary>
            protected override bool CheckIfCustomFont(string fontFamily, FontAttributes attributes, out string fontFileName)
            {
                fontFileName = fontFamily + ".ttf";
                return fontFamily != null;
            }
        }
    }
}
