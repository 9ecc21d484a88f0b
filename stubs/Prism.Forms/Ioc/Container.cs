// Stand-in for Prism's container abstractions and its DryIoc container (not served here): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Ioc
{
    /// <summary>
    /// Only Resolve(Type) exists here; Prism's IContainerProvider also resolves by name and with
    /// given parameters, and creates scopes.
    /// </summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);
    }

    /// <summary>
    /// Only four members here; Prism's IContainerRegistry also has named and scoped registrations,
    /// RegisterMany and IsRegistered.
    /// </summary>
    public interface IContainerRegistry
    {
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterForNavigation(Type view, Type viewModel, string name);
    }

    public static class ContainerExtensions
    {
        public static T Resolve<T>(this IContainerProvider container) => (T)container.Resolve(typeof(T));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry)
            => registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance)
            => registry.RegisterInstance(typeof(T), instance);

        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page
            => registry.RegisterForNavigation(typeof(TView), null, name);

        public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page
            => registry.RegisterForNavigation(typeof(TView), typeof(TViewModel), name);
    }

    // A small container: transient, singleton and instance registrations, constructor injection,
    // unregistered concrete classes built on demand, and the page names used by navigation.
    internal sealed class Container : IContainerProvider, IContainerRegistry
    {
        sealed class Registration
        {
            public Type Implementation;
            public bool Singleton;
            public object Instance;
        }

        readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
        readonly Dictionary<string, Type> _pages = new Dictionary<string, Type>();
        readonly object _lock = new object();

        public IContainerRegistry Register(Type from, Type to)
        {
            _registrations[from] = new Registration { Implementation = to };
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _registrations[from] = new Registration { Implementation = to, Singleton = true };
            return this;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _registrations[type] = new Registration { Implementation = instance.GetType(), Singleton = true, Instance = instance };
            return this;
        }

        public IContainerRegistry RegisterForNavigation(Type view, Type viewModel, string name)
        {
            _pages[name ?? view.Name] = view;
            if (viewModel != null)
                ViewModelLocationProvider.Register(view, viewModel);
            return this;
        }

        public object Resolve(Type type) => Resolve(type, null);

        internal Type GetPageType(string name)
            => _pages.TryGetValue(name, out var type) ? type : throw new InvalidOperationException($"No page is registered for navigation with the name '{name}'.");

        internal INavigationService CreateNavigationService(Page page)
        {
            var service = (PageNavigationService)Resolve(typeof(INavigationService));
            service.Page = page;
            return service;
        }

        internal object CreateViewModel(object view, Type viewModelType)
            => Resolve(viewModelType, new Dictionary<Type, object> { [typeof(INavigationService)] = CreateNavigationService(view as Page) });

        object Resolve(Type type, IDictionary<Type, object> overrides)
        {
            if (overrides != null && overrides.TryGetValue(type, out var given))
                return given;
            if (_registrations.TryGetValue(type, out var registration))
            {
                if (!registration.Singleton)
                    return Create(registration.Implementation, overrides);
                lock (_lock)
                    return registration.Instance ??= Create(registration.Implementation, null);
            }
            if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters)
                return Create(type, overrides);
            // Failures come out as InvalidOperationException here; Prism reports them as
            // ContainerResolutionException.
            throw new InvalidOperationException($"Nothing is registered for {type.FullName}.");
        }

        // Prefers the largest constructor whose arguments are all registered; otherwise the largest one
        // whose arguments can be built.
        object Create(Type type, IDictionary<Type, object> overrides)
        {
            bool Known(Type t) => _registrations.ContainsKey(t) || (overrides?.ContainsKey(t) ?? false);
            bool Buildable(Type t) => Known(t) || (t.IsClass && !t.IsAbstract && t != typeof(string));
            var constructors = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).ToList();
            var constructor = constructors.FirstOrDefault(c => c.GetParameters().All(p => Known(p.ParameterType)))
                ?? constructors.FirstOrDefault(c => c.GetParameters().All(p => Buildable(p.ParameterType)))
                ?? throw new InvalidOperationException($"{type.FullName} has no constructor whose arguments the container can supply.");
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType, overrides)).ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
