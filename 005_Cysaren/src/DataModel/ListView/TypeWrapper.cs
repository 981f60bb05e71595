/*
 * Keeps an observable list of wrapped types in step with an instance factory. Assigning
 * InstanceFactory moves the change subscription to the new factory. Each FactoryChanged event, or
 * a newly assigned filter array, clears the list and refills it with the factory's available types
 * for the filter's base types, skipping hidden ones. The rebuild reads InstanceFactory, so the
 * factory needs to be assigned before a new filter is set.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.DataModel.ListView
{
	public class TypeWrapper : INotifyPropertyChanged, IActivatable
	{
    private bool  fActive;
    private Type  fType;

    public bool  Active 
      {get {return fActive;} set {fActive = value;}}

    public Type  Type
      {get {return fType;} set {fType = value;}}

		public event PropertyChangedEventHandler PropertyChanged;
	}

  public class InstanceFactoryTypeCollection : System.Collections.ObjectModel.ObservableCollection<TypeWrapper> {
    /// <summary>
    /// Built once in the constructor so the identical delegate is both added and removed; a fresh
    /// delegate would not match on unsubscribe.
    /// </summary>
    private readonly EventHandler  fInstanceFactory_FactoryChanged;

    private Type[]                          fInstantiableTypeFilter;
    private Cysaren.DataModel.Service.InstanceFactory  fInstanceFactory;


    public Type[]  InstantiableTypeFilter {
      get {return fInstantiableTypeFilter;}
      set {
        // This is a reference comparison, so assigning the same array instance skips the rebuild
        // even if its elements were changed.
        if (fInstantiableTypeFilter == value)
          return;

        fInstantiableTypeFilter = value;
        InstanceFactory_FactoryChanged (this, new EventArgs());
        }
      }

    public Cysaren.DataModel.Service.InstanceFactory  InstanceFactory {
      get {return fInstanceFactory;}
      set {
        if (fInstanceFactory != null)
          fInstanceFactory.FactoryChanged -= fInstanceFactory_FactoryChanged;

        fInstanceFactory = value;

        if (fInstanceFactory != null)
          fInstanceFactory.FactoryChanged += fInstanceFactory_FactoryChanged;
        }
      }


    public InstanceFactoryTypeCollection()
      {
      fInstanceFactory_FactoryChanged = new EventHandler (InstanceFactory_FactoryChanged);
      }

    private void  InstanceFactory_FactoryChanged (object source, EventArgs e)
      {
      TypeWrapper  lObject;
      var    lTypeList = InstanceFactory.GetAvailableTypesForBaseTypes (InstantiableTypeFilter);
      this.Clear();
      foreach (Type  lType in lTypeList) {
        if (SentinelObjectAttribute.IsHidden (lType))
          continue;
        lObject = new TypeWrapper();
        lObject.Type = lType;
        this.Add (lObject);
        }
      }
    }
  }
