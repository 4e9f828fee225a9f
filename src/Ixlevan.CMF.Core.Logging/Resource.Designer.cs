#pragma warning disable 1591

namespace Ixlevan.CMF.Core.Logging
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "12.3.0.26")]
	public partial class Resource
	{
		public partial class Style
		{
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
