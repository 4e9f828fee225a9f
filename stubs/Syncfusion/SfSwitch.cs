// Stand-in for Syncfusion.Xamarin.Buttons' SfSwitch (Syncfusion.XForms.Buttons): a switch view
// whose state is IsOn.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public partial class SfSwitch : View
    {
        public static readonly BindableProperty IsOnProperty =
            BindableProperty.Create(nameof(IsOn), typeof(bool), typeof(SfSwitch), false, BindingMode.TwoWay);

        public bool IsOn
        {
            get => (bool)this.GetValue(IsOnProperty);
            set => this.SetValue(IsOnProperty, value);
        }
    }
}
