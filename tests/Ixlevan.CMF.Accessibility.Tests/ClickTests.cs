/*
 * Drives the accessible tap controls, the frame and the switch through the inputs a user or a
 * screen reader can send, and counts how often the bound command runs. CreateControl gives each
 * tappable control one command that counts its runs in executed and keeps its parameter in
 * executedWith. Each test renders the control through AndroidDevice, sends an input to its native
 * view and compares the counters.
 */
using System;
using Android.Views;
using Android.Views.Accessibility;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Enums;
using Xamarin.Forms;
using Xunit;
using View = Xamarin.Forms.View;

namespace Ixlevan.CMF.Accessibility.Tests
{
    public class ClickTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test case, so both fields start at null and zero in
        /// every case.
        /// </summary>
        private object executedWith;
        private int executed;

        [Theory]
        [InlineData("stack", "action", 1)]
        [InlineData("stack", "performClick", 1)]
        [InlineData("stack", "enter", 1)]
        [InlineData("stack", "focusEvent", 0)]
        [InlineData("content", "action", 1)]
        [InlineData("content", "performClick", 1)]
        [InlineData("content", "enter", 1)]
        [InlineData("content", "focusEvent", 0)]
        [InlineData("effects", "action", 1)]
        [InlineData("effects", "performClick", 1)]
        [InlineData("effects", "enter", 1)]
        [InlineData("effects", "focusEvent", 0)]
        public void ScreenReaderClickAndEnterRunTheCommandOnce(string control, string input, int expected)
        {
            // The screen reader is switched on before the control is shown and off again after the
            // input, before the asserts.
            AndroidDevice.AccessibilityManager.IsEnabled = true;
            var view = AndroidDevice.ShowInPage(this.CreateControl(control, canExecute: true));
            switch (input)
            {
                case "action": Assert.True(ViewCompat.PerformAccessibilityAction(view, AccessibilityNodeInfoCompat.ActionClick, null)); break;
                case "performClick": view.PerformClick(); break;
                case "enter": view.OnKeyUp(Keycode.Enter, new KeyEvent(KeyEventActions.Up, Keycode.Enter)); break;
                // A focus event is not a click: its expected count is zero, and executedWith then
                // stays null.
                default: view.SendAccessibilityEvent(EventTypes.ViewFocused); break;
            }

            AndroidDevice.AccessibilityManager.IsEnabled = false;
            Assert.Equal(expected, this.executed);
            // Whenever the command runs, it receives the parameter that CreateControl set,
            // "param".
            Assert.Equal(expected == 1 ? "param" : null, this.executedWith);
        }

        [Theory]
        [InlineData("stack")]
        [InlineData("content")]
        [InlineData("effects")]
        public void CommandThatCannotExecuteIsNotRun(string control)
        {
            // With canExecute false, a plain click must leave the counter at zero for every
            // control.
            var view = AndroidDevice.ShowInPage(this.CreateControl(control, canExecute: false));
            view.PerformClick();
            Assert.Equal(0, this.executed);
        }

        [Fact]
        public void TouchTapOnStackLayoutRunsTheCommandThenRaisesTappedEvent()
        {
            var layout = (AccessibleStackLayout)this.CreateControl("stack", canExecute: true);
            int executedBeforeTapped = -1;
            // The handler copies the counter when TappedEvent fires. It stays -1 if the event
            // never fires, and 1 shows the command ran before the event was raised.
            layout.TappedEvent += (sender, e) => executedBeforeTapped = this.executed;
            ((TapGestureRecognizer)layout.GestureRecognizers[0]).SendTapped(layout);
            Assert.Equal(1, executedBeforeTapped);
        }

        [Fact]
        public void ScreenReaderClickAndEnterOnTheFrameRunItsCommandAndFlipTheSwitch()
        {
            AndroidDevice.AccessibilityManager.IsEnabled = true;
            var customSwitch = new CustomSwitch();
            // The frame's command only counts. Its accessibility click and its Enter key each run
            // it once, which gives 2.
            var frameView = AndroidDevice.ShowInPage(new AccessibleFrame { AccessibilityClickCommand = new Command(() => this.executed++) });
            Assert.True(ViewCompat.PerformAccessibilityAction(frameView, AccessibilityNodeInfoCompat.ActionClick, null));
            frameView.OnKeyUp(Keycode.Enter, new KeyEvent(KeyEventActions.Up, Keycode.Enter));
            var switchView = AndroidDevice.ShowInPage(customSwitch);
            // The switch turns on with the accessibility click and back off with Enter, so the end
            // state is (2, false).
            Assert.True(ViewCompat.PerformAccessibilityAction(switchView, AccessibilityNodeInfoCompat.ActionClick, null));
            Assert.True(customSwitch.IsOn);
            switchView.OnKeyUp(Keycode.Enter, new KeyEvent(KeyEventActions.Up, Keycode.Enter));

            AndroidDevice.AccessibilityManager.IsEnabled = false;
            Assert.Equal((2, false), (this.executed, customSwitch.IsOn));
        }

        [Theory]
        [InlineData(ViewEventTypes.Clicked, 1)]
        [InlineData(ViewEventTypes.Focused, 0)]
        public void FrameAndSwitchActOnClickedOnly(ViewEventTypes eventType, int expected)
        {
            // Neither control is rendered here; OnAccessibilityEvent is called directly. Only
            // Clicked runs the frame's command once and turns the switch on.
            var frame = new AccessibleFrame { AccessibilityClickCommand = new Command(() => this.executed++) };
            var customSwitch = new CustomSwitch();
            frame.OnAccessibilityEvent(eventType);
            customSwitch.OnAccessibilityEvent(eventType);
            Assert.Equal(expected, this.executed);
            Assert.Equal(expected == 1, customSwitch.IsOn);
        }

        /// <summary>
        /// Sets the same command and parameter through each control's own property names; the
        /// default branch takes "effects" and any other key. The command's can-execute delegate
        /// captures canExecute.
        /// </summary>
        private View CreateControl(string control, bool canExecute)
        {
            var command = new Command(parameter => { this.executed++; this.executedWith = parameter; }, parameter => canExecute);
            switch (control)
            {
                case "stack": return new AccessibleStackLayout { TapCommand = command, TapCommandParams = "param" };
                case "content": return new AccessibleContentView { TappedCommand = command, TappedCommandParameter = "param" };
                default: return new AccessibleEffectsView { AnimationCompletedCommand = command, AnimationCompletedCommandParams = "param" };
            }
        }
    }
}
