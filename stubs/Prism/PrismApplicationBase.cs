// Stand-in for Prism's PrismApplicationBase: a Xamarin.Forms Application that holds the container,
// with the app's navigation service (INavigationService) registered in it, and hands it to the
// app's RegisterTypes when it starts.
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        protected PrismApplicationBase()
        {
            this.Container = new ContainerExtension();
            this.Container.Register<INavigationService>(() => new PageNavigationService(this));
            this.RegisterTypes(this.Container);
        }

        public IContainerExtension Container { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
