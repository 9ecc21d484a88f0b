// Stand-in for Prism's ViewModelLocator (not served here): written from the app's calls.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty = BindableProperty.CreateAttached(
            "AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireViewModelChanged);

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool? value) => bindable.SetValue(AutowireViewModelProperty, value);

        static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is bool autowire && autowire)
                ViewModelLocationProvider.AutowireViewModel(bindable);
        }
    }

    // View type -> view model type, from RegisterForNavigation or the Views/ViewModels naming rule.
    internal static class ViewModelLocationProvider
    {
        static readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>();

        internal static Func<object, Type, object> Factory = (view, type) => Activator.CreateInstance(type);

        internal static void Register(Type view, Type viewModel) => _map[view] = viewModel;

        internal static void AutowireViewModel(BindableObject view)
        {
            var viewModelType = FindViewModelType(view.GetType());
            if (viewModelType != null)
                view.BindingContext = Factory(view, viewModelType);
        }

        static Type FindViewModelType(Type viewType)
        {
            if (_map.TryGetValue(viewType, out var type))
                return type;
            var name = viewType.FullName;
            // This stub gives null for a view outside a Views namespace; Prism's default rule
            // still tries the view's name with ViewModel appended, in the view's assembly.
            if (name == null || !name.Contains(".Views."))
                return null;
            name = name.Replace(".Views.", ".ViewModels.");
            return viewType.Assembly.GetType(name + (name.EndsWith("View") ? "Model" : "ViewModel"));
        }
    }
}
