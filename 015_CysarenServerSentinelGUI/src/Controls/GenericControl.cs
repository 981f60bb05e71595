/*
 * Shows the member metadata of whatever object is assigned to SelectedItem and gathers validation
 * errors from that metadata tree. Changing SelectedItem or MetadataSelector runs RefreshMetadata.
 * It unsubscribes from the old tree and clears stored errors. It then picks new class metadata,
 * exposes its members as Items and subscribes recursively to ErrorsChanged on every member. Each
 * error notification updates ValidationErrors, recomputes HasErrors and is re-raised from this
 * control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Metadata;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class GenericControl : Control
    {
        /// <summary>
        /// Read-only to callers; only RefreshMetadata assigns it, through the private key.
        /// </summary>
        private static readonly DependencyPropertyKey sCurrentClassMetadataPropertyKey = DependencyProperty.RegisterReadOnly("CurrentClassMetadata", typeof(IClassMetadata), typeof(GenericControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty CurrentClassMetadataProperty = sCurrentClassMetadataPropertyKey.DependencyProperty;

        public IClassMetadata CurrentClassMetadata
        {
            get { return (IClassMetadata) GetValue(CurrentClassMetadataProperty); }
            private set { SetValue(sCurrentClassMetadataPropertyKey, value); }
        }

        /// <summary>
        /// True while any list stored in ValidationErrors holds at least one error.
        /// </summary>
        private static readonly DependencyPropertyKey sHasErrorsPropertyKey = DependencyProperty.RegisterReadOnly("HasErrors", typeof(bool), typeof(GenericControl), new PropertyMetadata(false));

        public static readonly DependencyProperty HasErrorsProperty = sHasErrorsPropertyKey.DependencyProperty;

        public bool HasErrors
        {
            get { return (bool) GetValue(HasErrorsProperty); }
            private set { SetValue(sHasErrorsPropertyKey, value); }
        }

        /// <summary>
        /// Registered as IEnumerable&lt;object&gt;; IEnumerable&lt;IMemberMetadata&gt; values still
        /// fit through interface covariance.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(IEnumerable<object>), typeof(GenericControl), new PropertyMetadata(null));

        public IEnumerable<IMemberMetadata> Items
        {
            get { return (IEnumerable<IMemberMetadata>) GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Any change re-runs RefreshMetadata, so swapping selectors rebuilds the rows for the
        /// current item.
        /// </summary>
        public static readonly DependencyProperty MetadataSelectorProperty = DependencyProperty.Register("MetadataSelector", typeof(IMetadataSelector), typeof(GenericControl), new PropertyMetadata(null, MetadataSelectorPropertyChangedCallBack));

        public IMetadataSelector MetadataSelector
        {
            get { return (IMetadataSelector) GetValue(MetadataSelectorProperty); }
            set { SetValue(MetadataSelectorProperty, value); }
        }

        /// <summary>
        /// The default RowTemplateSelector instance lives in the property metadata, so every
        /// GenericControl without its own value shares it.
        /// </summary>
        public static readonly DependencyProperty RowTemplateSelectorProperty = DependencyProperty.Register("RowTemplateSelector", typeof(DataTemplateSelector), typeof(GenericControl), new PropertyMetadata(new RowTemplateSelector()));

        public DataTemplateSelector RowTemplateSelector
        {
            get { return (DataTemplateSelector) GetValue(RowTemplateSelectorProperty); }
            set { SetValue(RowTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Any change re-runs RefreshMetadata; setting null keeps the previous metadata, hooks and
        /// errors, because RefreshMetadata returns early.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(GenericControl), new PropertyMetadata(null, SelectedItemPropertyChangedCallBack));

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty TemplateEngineProcessorProperty = DependencyProperty.Register("TemplateEngineProcessor", typeof(TemplateEngineProcessor), typeof(GenericControl), new PropertyMetadata(null));

        public TemplateEngineProcessor TemplateEngineProcessor
        {
            get { return (TemplateEngineProcessor) GetValue(TemplateEngineProcessorProperty); }
            set { SetValue(TemplateEngineProcessorProperty, value); }
        }

        /// <summary>
        /// Keyed by the metadata object that raised ErrorsChanged, holding what GetErrors returned
        /// for the property named in that event.
        /// </summary>
        private readonly IDictionary<object, IEnumerable> mValidationErrors = new Dictionary<object, IEnumerable>();

        public IDictionary<object, IEnumerable> ValidationErrors => mValidationErrors;

        static GenericControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GenericControl), new FrameworkPropertyMetadata(typeof(GenericControl)));
        }

        public GenericControl()
        {
            // Starts with an empty array so Items is not null before the first item is selected.
            Items = new IMemberMetadata[0];
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private void OnDataErrorsChanged(DataErrorsChangedEventArgs pArgs)
        {
            var handler = ErrorsChanged;
            if (handler == null) return;
            // Only the property name is carried over, and the sender becomes this control instead
            // of the child metadata.
            handler(this, new DataErrorsChangedEventArgs(pArgs.PropertyName));
        }

        private void ClassMetadataOnErrorsChanged(Object pSender, DataErrorsChangedEventArgs pArgs)
        {
            var error = ((INotifyDataErrorInfo) pSender).GetErrors(pArgs.PropertyName);
            ValidationErrors.AddOrUpdate(pSender, error);
            // Flattens every stored list; for example, one sender with no errors and another with
            // one error gives true.
            HasErrors = ValidationErrors.SelectMany(n => n.Value.Cast<object>()).Any();
            OnDataErrorsChanged(pArgs);
        }

        /// <summary>
        /// Recurses into members that have their own members, so errors raised at any depth reach
        /// this control.
        /// </summary>
        private void HookChildChanges(IHasMemberMetadata pMetadata)
        {
            if (pMetadata == null) return;
            foreach (var childMetadata in pMetadata.MemberMetadata)
            {
                if (childMetadata is INotifyDataErrorInfo notifier)
                    notifier.ErrorsChanged += ClassMetadataOnErrorsChanged;
                if (childMetadata is IHasMemberMetadata memberMetadata) HookChildChanges(memberMetadata);
            }
        }

        /// <summary>
        /// Mirrors HookChildChanges over the same tree. Without it, metadata from a previous item
        /// would keep writing into ValidationErrors.
        /// </summary>
        private void UnHookChildChanges(IHasMemberMetadata pMetadata)
        {
            if (pMetadata == null) return;
            foreach (var childMetadata in pMetadata.MemberMetadata)
            {
                if (childMetadata is INotifyDataErrorInfo notifier)
                    notifier.ErrorsChanged -= ClassMetadataOnErrorsChanged;
                if (childMetadata is IHasMemberMetadata memberMetadata) UnHookChildChanges(memberMetadata);
            }
        }

        private void RefreshMetadata()
        {
            if (SelectedItem == null) return;
            var oldClassMetadata = CurrentClassMetadata;
            // Must run before CurrentClassMetadata is replaced, while the old tree is still
            // reachable.
            UnHookChildChanges(oldClassMetadata);
            ValidationErrors.Clear();
            HasErrors = false;
            // A null property name signals that errors for the whole object changed, after the
            // clear above.
            OnDataErrorsChanged(new DataErrorsChangedEventArgs(null));
            // Falls back to a new DefaultMetadataSelector when no selector is set or the selector
            // returns null.
            CurrentClassMetadata = MetadataSelector?.SelectMetadata(SelectedItem) ?? new DefaultMetadataSelector().SelectMetadata(SelectedItem);
            // Assumes the selected class metadata also implements IHasMemberMetadata; otherwise
            // the cast throws.
            Items = ((IHasMemberMetadata) CurrentClassMetadata).MemberMetadata;
            // Hooks only after the new tree is assigned, so its events land in the freshly cleared
            // ValidationErrors.
            HookChildChanges(CurrentClassMetadata);
        }

        /// <summary>
        /// Requires a non-null SelectedItem to have been set, since CurrentClassMetadata is
        /// assigned only by RefreshMetadata.
        /// </summary>
        public void Validate()
        {
            CurrentClassMetadata.Validate();
        }

        private static void MetadataSelectorPropertyChangedCallBack(DependencyObject pSender, DependencyPropertyChangedEventArgs pArgs)
        {
            if (!(pSender is GenericControl control)) return;
            control.RefreshMetadata();
        }

        private static void SelectedItemPropertyChangedCallBack(DependencyObject pSender, DependencyPropertyChangedEventArgs pArgs)
        {
            if (!(pSender is GenericControl control)) return;
            control.RefreshMetadata();
        }
    }
}
