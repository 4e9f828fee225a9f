// Stand-in for Prism's registration of pages for navigation (RegisterForNavigation): the container
// keeps a page type under a name (its class name unless one is given) and makes a new page of it
// each time that name is navigated to.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public partial interface IContainerRegistry
    {
        IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page, new();
    }

    public partial interface IContainerProvider
    {
        Page ResolvePage(string name);
    }

    public partial class ContainerExtension
    {
        private readonly Dictionary<string, Func<Page>> pages = new Dictionary<string, Func<Page>>();

        public IContainerRegistry RegisterForNavigation<TView>(string name = null) where TView : Page, new()
        {
            lock (this.pages)
            {
                this.pages[name ?? typeof(TView).Name] = () => new TView();
            }

            return this;
        }

        public Page ResolvePage(string name)
        {
            Func<Page> factory;
            lock (this.pages)
            {
                if (!this.pages.TryGetValue(name, out factory))
                {
                    throw new KeyNotFoundException($"No page is registered for navigation under the name '{name}'.");
                }
            }

            return factory();
        }
    }
}
