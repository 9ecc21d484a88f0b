// Stand-in for Prism's XAML navigation (not served here): written from the app's XAML and calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Common;
using Prism.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prism.Xaml
{
    public class Parameter : BindableObject
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(Parameter));

        public string Key { get; set; }

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
    }
}

namespace Prism.Navigation.Xaml
{
    public class NavigationParameter : Parameter
    {
    }

    public class NavigationParameters : List<NavigationParameter>
    {
    }

    // A command that navigates from the page holding the element it is set on (found when it runs,
    // so the element may get its parent later), or from SourcePage.
    public abstract class NavigationExtensionBase : BindableObject, IMarkupExtension<ICommand>, ICommand
    {
        BindableObject _target;
        bool _busy;

        public Page SourcePage { get; set; }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => !_busy;

        public async void Execute(object parameter)
        {
            var page = SourcePage ?? FindPage(_target as Element) ?? PageUtilities.TopPage();
            var service = (Application.Current as PrismApplicationBase)?.ContainerInternal.CreateNavigationService(page)
                ?? throw new InvalidOperationException("Navigation needs a running Prism application.");
            _busy = true;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            try
            {
                var result = await NavigateAsync(service, ToParameters(parameter, _target?.BindingContext ?? page?.BindingContext));
                if (!result.Success)
                    Console.Error.WriteLine($"{GetType().Name} failed: {result.Exception?.Message}");
            }
            finally
            {
                _busy = false;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected abstract Task<INavigationResult> NavigateAsync(INavigationService service, INavigationParameters parameters);

        public ICommand ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            _target = target?.TargetObject as BindableObject;
            return this;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        static Page FindPage(Element element)
        {
            while (element != null && !(element is Page))
                element = element.Parent;
            return element as Page;
        }

        // XAML parameters have no binding context of their own: they take the element's.
        static INavigationParameters ToParameters(object parameter, object bindingContext)
        {
            var result = new Prism.Navigation.NavigationParameters();
            void Add(Parameter p)
            {
                if (p.BindingContext != bindingContext)
                    p.BindingContext = bindingContext;
                result.Add(p.Key, p.Value);
            }
            switch (parameter)
            {
                case INavigationParameters given:
                    foreach (var pair in given)
                        result.Add(pair.Key, pair.Value);
                    break;
                case Parameter single:
                    Add(single);
                    break;
                case IEnumerable<NavigationParameter> list:
                    foreach (var p in list)
                        Add(p);
                    break;
            }
            return result;
        }
    }

    [ContentProperty(nameof(Name))]
    public class NavigateToExtension : NavigationExtensionBase
    {
        public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(NavigateToExtension));

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        public bool UseModalNavigation { get; set; }

        protected override Task<INavigationResult> NavigateAsync(INavigationService service, INavigationParameters parameters)
            => service.NavigateAsync(Name, parameters, UseModalNavigation ? true : (bool?)null);
    }

    public class GoBackExtension : NavigationExtensionBase
    {
        protected override Task<INavigationResult> NavigateAsync(INavigationService service, INavigationParameters parameters)
            => service.GoBackAsync(parameters);
    }
}
