// Stand-in for Prism's event aggregator (not served here): written from the app's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }

    /// <summary>
    /// Empty here; Prism's EventBase holds the subscriptions and offers Unsubscribe and Contains by
    /// token.
    /// </summary>
    public abstract class EventBase
    {
    }

    // Subscribers are held weakly, as the app unsubscribes pages only when they disappear.
    public class PubSubEvent<TPayload> : EventBase
    {
        sealed class Subscription
        {
            public WeakReference Target;
            public MethodInfo Method;
            public Action<TPayload> Static;
        }

        readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>
        /// Returns nothing here; Prism's Subscribe returns a SubscriptionToken and has overloads
        /// for thread option, filter and keeping the subscriber alive.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscriptions)
                _subscriptions.Add(action.Target == null
                    ? new Subscription { Static = action, Method = action.Method }
                    : new Subscription { Target = new WeakReference(action.Target), Method = action.Method });
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Method == action.Method && (s.Static != null ? action.Target == null : s.Target.Target == action.Target));
        }

        public void Publish(TPayload payload)
        {
            var live = new List<Action<TPayload>>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Static == null && !s.Target.IsAlive);
                foreach (var s in _subscriptions)
                {
                    var target = s.Target?.Target;
                    if (s.Static != null)
                        live.Add(s.Static);
                    else if (target != null)
                        live.Add((Action<TPayload>)s.Method.CreateDelegate(typeof(Action<TPayload>), target));
                }
            }
            foreach (var action in live)
                action(payload);
        }
    }

    internal sealed class EventAggregator : IEventAggregator
    {
        readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEvent), out var e))
                    _events[typeof(TEvent)] = e = new TEvent();
                return (TEvent)e;
            }
        }
    }
}
