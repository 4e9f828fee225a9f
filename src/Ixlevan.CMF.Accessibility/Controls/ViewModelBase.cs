/*
 * A Prism bindable base for view models. It keeps the navigation service given at construction and
 * raises change notifications for Title and CanNavigate through SetProperty. CanNavigate starts
 * true and is virtual, so derived models can compute it instead.
 */
using Prism.Mvvm;
using Prism.Navigation;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class ViewModelBase : BindableBase
    {
        #region Protected Fields
        protected INavigationService navigationService;
        #endregion

        #region Private Fields
        private string title;
        private bool canNavigate = true;
        #endregion

        #region Public Fields
        public INavigationService NavigationService => this.navigationService;

        public string Title { get => title; set => SetProperty(ref title, value); }

        public virtual bool CanNavigate { get => canNavigate; set => SetProperty(ref canNavigate, value); }
        #endregion

        #region Constructor
        public ViewModelBase(INavigationService navigationService)
        {
            this.navigationService = navigationService;
        }
        #endregion
    }
}
