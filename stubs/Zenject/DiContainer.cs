// Stand-in for Zenject's container: bindings (every one a single instance), List<T> of all bindings of T, injection of [Inject] members
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Constructor)]
    public class InjectAttribute : Attribute
    {
    }

    public class BindInfo
    {
        internal Type implementation;
        internal object instance;
        internal bool nonLazy;

        public BindInfo To<TImpl>()
        {
            implementation = typeof(TImpl);
            return this;
        }

        public BindInfo FromInstance(object instance)
        {
            this.instance = instance;
            return this;
        }

        public BindInfo AsSingle() => this;

        public void NonLazy() => nonLazy = true;
    }

    public class DiContainer : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly HashSet<object> Injected = new HashSet<object>();
        private readonly Dictionary<Type, List<BindInfo>> _bindings = new Dictionary<Type, List<BindInfo>>();
        private readonly List<BindInfo> _all = new List<BindInfo>();
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
        private readonly List<object> _made = new List<object>();

        public BindInfo Bind<T>() => Bind(typeof(T), typeof(T));

        public BindInfo BindInterfacesTo<T>() => Bind(typeof(T), typeof(T).GetInterfaces());

        public BindInfo BindInterfacesAndSelfTo<T>() => Bind(typeof(T), typeof(T).GetInterfaces().Append(typeof(T)).ToArray());

        private BindInfo Bind(Type implementation, params Type[] contracts)
        {
            BindInfo info = new BindInfo { implementation = implementation };
            foreach (Type contract in contracts)
            {
                if (!_bindings.ContainsKey(contract))
                {
                    _bindings[contract] = new List<BindInfo>();
                }
                _bindings[contract].Add(info);
            }
            _all.Add(info);
            return info;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        private object Resolve(Type type)
        {
            List<BindInfo> infos;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                if (_bindings.TryGetValue(type.GetGenericArguments()[0], out infos))
                {
                    foreach (BindInfo info in infos)
                    {
                        list.Add(Get(info));
                    }
                }
                return list;
            }
            if (_bindings.TryGetValue(type, out infos))
            {
                // With several bindings for one type, this returns the first one. Zenject throws
                // instead when a single value is asked for and more than one binding matches.
                return Get(infos[0]);
            }
            if (type.IsAbstract)
            {
                throw new InvalidOperationException("Unable to resolve " + type);
            }
            // A concrete type with no binding is built and cached here. Zenject instead throws
            // when asked to resolve a type that was never bound.
            return Instantiate(type);
        }

        private object Get(BindInfo info) => info.instance ?? Instantiate(info.implementation);

        private object Instantiate(Type type)
        {
            object instance;
            if (_singletons.TryGetValue(type, out instance))
            {
                return instance;
            }
            if (typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                instance = new GameObject(type.Name).AddComponent(type);
            }
            else
            {
                ConstructorInfo constructor = type.GetConstructors()[0];
                instance = constructor.Invoke(ResolveParameters(constructor));
            }
            _singletons[type] = instance;
            _made.Add(instance);
            Inject(instance);
            return instance;
        }

        private object[] ResolveParameters(MethodBase method) => method.GetParameters().Select(parameter => Resolve(parameter.ParameterType)).ToArray();

        public void Inject(object target)
        {
            Injected.Add(target);
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members).Where(field => field.IsDefined(typeof(InjectAttribute))))
                {
                    field.SetValue(target, Resolve(field.FieldType));
                }
                foreach (MethodInfo method in type.GetMethods(Members).Where(method => method.IsDefined(typeof(InjectAttribute))))
                {
                    method.Invoke(target, ResolveParameters(method));
                }
            }
        }

        internal void ResolveNonLazy()
        {
            foreach (BindInfo info in _all.Where(info => info.nonLazy))
            {
                Get(info);
            }
        }

        public void Dispose()
        {
            for (int i = _made.Count - 1; i >= 0; i--)
            {
                IDisposable disposable = _made[i] as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                MonoBehaviour behaviour = _made[i] as MonoBehaviour;
                if (behaviour)
                {
                    UnityEngine.Object.DestroyImmediate(behaviour.gameObject, false);
                }
            }
        }
    }
}
