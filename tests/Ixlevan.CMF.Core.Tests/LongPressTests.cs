/*
 * Drives the long-press attached properties through a shown native view. PerformLongClick should
 * report the click as handled only when a command is set and can execute, and that command
 * receives the attached parameter.
 */
using Xamarin.Forms;
using Xunit;

namespace Ixlevan.CMF.Core.Tests
{
    public class LongPressTests
    {
        [Fact]
        public void ALongClickRunsTheCommandWithItsParameter()
        {
            object ran = null;
            var button = new Button();
            var view = AndroidDevice.Show(button);
            Events.SetLongPressCommand(button, new Command(p => ran = p));
            Events.SetLongPressCommandParameter(button, "item");

            Assert.True(view.PerformLongClick());
            Assert.Equal("item", ran);
        }

        [Fact]
        public void NoCommandRunsWhenItCannotExecuteOrIsUnset()
        {
            int runs = 0;
            var label = new Label();
            // Attached before the view is shown, unlike the first test, so the command is already
            // in place when the native view is made.
            Events.SetLongPressCommand(label, new Command(() => runs++, () => false));
            var view = AndroidDevice.Show(label);

            Assert.False(view.PerformLongClick());
            Events.SetLongPressCommand(label, null);
            Assert.False(view.PerformLongClick());
            Assert.Equal(0, runs);
        }
    }
}
