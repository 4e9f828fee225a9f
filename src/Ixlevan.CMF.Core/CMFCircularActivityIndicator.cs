/*
 * Adds no behaviour to ActivityIndicator and only gives it its own type.
 */
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
	public class CMFCircularActivityIndicator : ActivityIndicator
	{
		public CMFCircularActivityIndicator()
		{
		}
	}
}
