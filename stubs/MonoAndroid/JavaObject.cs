// Stand-in for Mono.Android: Java.Lang.Object, the base of the Android types.
namespace Java.Lang
{
    public partial class Object
    {
    }
}
