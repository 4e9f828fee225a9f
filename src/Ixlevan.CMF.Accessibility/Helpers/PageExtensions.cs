using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Helpers
{
    public static class PageExtensions
    {
        /// <summary>
        /// The elements of type T in the page's tree, each before its own children, in the order
        /// they are laid out.
        /// </summary>
        public static IEnumerable<T> GetChildren<T>(this Page page) where T : Element => GetDescendants(page).OfType<T>();

        private static IEnumerable<Element> GetDescendants(Element element)
        {
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (Element descendant in GetDescendants(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
