/*
 * Keeps a table from a requested type to a default implementation type, filled by subclasses
 * through AddType. Create returns objects queued with Queue first, in FIFO order, and otherwise
 * builds a new default instance through its public parameterless constructor. GetInstance returns
 * one cached object per type, taken the first time from the default type's Instance property
 * unless SetInstance stored one first. Both stores are built lazily with a null entry for every
 * type registered at that moment, so AddType calls must come before the first Create or
 * GetInstance, whose lookups expect the key to exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calvalin.Mbm.Factory
{
    /// <summary>
    /// Base class for creating instances of an object.
    /// </summary>
    class MbmFactoryBase
    {
        #region Non-Public Members

        /// <summary>
        /// Default type loocup
        /// </summary>
        private Dictionary<Type, Type> DefaultTypeLookup = null;

        /// <summary>
        /// Store a queue of objects accociated with a type.
        /// </summary>
        private Dictionary<Type, Queue<object>> ObjectStore = null;

        /// <summary>
        /// Store a singelton instance of an object assicoated with a type.
        /// </summary>
        private Dictionary<Type, object> SingeltonStore = null;

        #endregion // Non-Public Members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MbmFactoryBase class.
        /// </summary>
        protected MbmFactoryBase()
        {
            // Only the lookup is built here; the object and singleton stores are built on first
            // use.
            this.DefaultTypeLookup = new Dictionary<Type, Type>();
        }

        #endregion // Constructors

        /// <summary>
        /// Create a new instance of an object.
        /// </summary>
        protected T Create<T>()
        {
            Type type = typeof(T);
            // The key must be exactly T, so a base or derived type of a registered type is
            // rejected.
            if (!this.DefaultTypeLookup.Keys.Contains(type))
            {
                throw new ArgumentException("The Type: " + type.Name + " is not supported by the factory: " + this.GetType().Name);
            }

            if (this.ObjectStore == null)
            {
                this.CreateObjectStore();
            }

            // Queued objects win over construction; for example Queue(a), Queue(b) and then three
            // Create calls return a, b and a new default instance.
            if (this.ObjectStore[type] == null || this.ObjectStore[type].Count == 0)
            {
                ConstructorInfo ctor =
                    this.DefaultTypeLookup[type].GetConstructor(new Type[] { });
                if (ctor == null)
                {
                    throw new ArgumentException("The Default implementation " + this.DefaultTypeLookup[type].Name + " does not have a constructor that takes zero parameters.");
                }

                return (T)ctor.Invoke(new object[] { });
            }

            return (T)this.ObjectStore[type].Dequeue();
        }

        /// <summary>
        /// Queue an instance of an object.
        /// </summary>
        protected void Queue<T>(T value)
        {
            Type type = typeof(T);
            if (!this.DefaultTypeLookup.Keys.Contains(type))
            {
                throw new ArgumentException("The Type: " + type.Name + " is not supported by the factory: " + this.GetType().Name);
            }

            if (this.ObjectStore == null)
            {
                this.CreateObjectStore();
            }

            // Entries start null from CreateObjectStore, so a queue is made on the first Queue
            // call for a type.
            if (this.ObjectStore[type] == null)
            {
                this.ObjectStore[type] = new Queue<object>();
            }

            this.ObjectStore[type].Enqueue(value);
        }

        /// <summary>
        /// Create the object store.
        /// </summary>
        private void CreateObjectStore()
        {
            this.ObjectStore = new Dictionary<Type, Queue<object>>();
            // One null entry per registered type lets the indexer reads in Create and Queue find
            // the key.
            foreach (Type type in this.DefaultTypeLookup.Keys)
            {
                this.ObjectStore.Add(type, null);
            }
        }

        /// <summary>
        /// Get the singleton instance of an object.
        /// </summary>
        protected T GetInstance<T>()
        {
            Type type = typeof(T);
            if (!this.DefaultTypeLookup.Keys.Contains(type))
            {
                throw new ArgumentException("The Type: " + type.Name + " is not supported by the factory: " + this.GetType().Name);
            }

            if (this.SingeltonStore == null)
            {
                this.CreateSingeltonStore();
            }

            // Only the first call resolves the object, and later calls return the same one. A null
            // stored through SetInstance makes the next call resolve from Instance again.
            if (this.SingeltonStore[type] == null)
            {
                PropertyInfo prop =
                    this.DefaultTypeLookup[type].GetProperty("Instance");
                if (prop == null)
                {
                    throw new ArgumentException("The Default implementation " + this.DefaultTypeLookup[type].Name + " does not have the static property Instance.");
                }

                this.SingeltonStore[type] = this.DefaultTypeLookup[type].GetProperty("Instance").GetValue(null, new object[] { });
            }

            return (T)this.SingeltonStore[type];
        }

        protected void SetInstance<T>(T value)
        {
            Type type = typeof(T);
            if (!this.DefaultTypeLookup.Keys.Contains(type))
            {
                throw new ArgumentException("The Type: " + type.Name + " is not supported by the factory: " + this.GetType().Name);
            }

            if (this.SingeltonStore == null)
            {
                this.CreateSingeltonStore();
            }

            // Replaces any cached object, including one already resolved through Instance.
            this.SingeltonStore[type] = value;
        }

        /// <summary>
        /// Create the singleton store.
        /// </summary>
        private void CreateSingeltonStore()
        {
            this.SingeltonStore = new Dictionary<Type, object>();
            foreach (Type type in this.DefaultTypeLookup.Keys)
            {
                this.SingeltonStore.Add(type, null);
            }
        }

        /// <summary>
        /// Add a new type to the factory.
        /// </summary>
        protected void AddType(Type type, Type defaultImplementation)
        {
            // Dictionary.Add throws ArgumentException for a type that is already present, so each
            // type can be registered only once.
            this.DefaultTypeLookup.Add(type, defaultImplementation);
        }
    }
}
