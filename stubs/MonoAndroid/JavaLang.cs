// Stand-in for Mono.Android: Java.Lang.String and Java.Lang.ICharSequence, a Java string and the
// text interface it gives.
namespace Java.Lang
{
    public partial interface ICharSequence
    {
    }

    public sealed partial class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => this.value;
    }
}
