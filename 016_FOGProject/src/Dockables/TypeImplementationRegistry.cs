/*
 * Maps a key type to an implementation type, which must be assignable to TImplementationInterface,
 * and creates instances of it on request. DockableWindowImplementationRegistry is the closed form
 * used for dockable window implementations.
 */
namespace FOG.Project.Dockables {
    using System;
    using System.Collections.Generic;
    using FOG.Interfaces;

    public class TypeImplementationRegistry<TImplementationInterface> where TImplementationInterface : class {
        private Dictionary<Type, Type> m_dockableWindowImplementations = new Dictionary<Type, Type>();

        /// <summary>
        /// The check runs at registration, so a wrong type fails early; a null type also fails it.
        /// Registering the same T again replaces the earlier type.
        /// </summary>
        public void RegisterImplementation<T>(Type implementingType) {
            if (!typeof(TImplementationInterface).IsAssignableFrom(implementingType)) {
                throw new ArgumentOutOfRangeException(
                    nameof(implementingType),
                    "Implementation must inherit " + typeof(TImplementationInterface).Name);
            }
            this.m_dockableWindowImplementations[typeof(T)] = implementingType;
        }

        /// <summary>
        /// Returns null when T was never registered.
        /// </summary>
        public Type GetImplementingType<T>() {
            Type implementingType;
            this.m_dockableWindowImplementations.TryGetValue(typeof(T), out implementingType);

            return implementingType;
        }

        public TImplementationInterface GetImplementation<T>() {
            var implementingType = this.GetImplementingType<T>();
            // Each call creates a new instance through the type's public parameterless
            // constructor; Activator throws if there is none.
            return implementingType != null ? (TImplementationInterface)Activator.CreateInstance(implementingType) : null;
        }
    }

    public class DockableWindowImplementationRegistry : TypeImplementationRegistry<IFogDockableWindowImpl>, IDockableWindowImplementations
                                                      , IDockableWindowImplementationsEdit {
    }
}
