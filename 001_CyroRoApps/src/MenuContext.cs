/*
 * Gathers, on demand, the facts about the current UI selection that menu commands need, such as
 * the selected project, its parent and id, work item counts and the single selected task. Each
 * fact is a MenuContextItem that calls its provider once on first read and then caches the result.
 * Setting one of the two selection providers invalidates the items that depend on it, recursively,
 * so they are fetched again on their next read. Update passes this context to MenuManager with the
 * command being refreshed.
 */
using System;
using Soldetix.Auriga.Bs.Tools.Extensions;

namespace CyroRo.Apps
{
    public class MenuContext
    {
        public void Update(
                MenuCommandId menuCommandId, 
                MenuUIProxy uiProxy)
        {
            MenuManager.Update(menuCommandId, this, uiProxy);
        }

        private readonly MenuContextItem<Server.IDtoProject>  _projectSelection;
        private readonly MenuContextItem<Soldetix.Auriga.Db.Types.DbIntWn> _projectSelectionId;

        private readonly MenuContextItem<Server.IDtoProject>  _parentProjectSelection;

        private readonly MenuContextItem<ITaskSelectionProvider> _projectSelectionProvider;
        private readonly MenuContextItem<TaskSelectionType> _projectSelectionType;

        private readonly MenuContextItem<IWorkItemSelectionProvider>  _workItemSelectionProvider;

        private readonly MenuContextItem<int>  _workItemsCount;
        private readonly MenuContextItem<int>  _workItemsSelectedCount;

        private readonly MenuContextItem<Server.IDtoTask>  _taskSelection;

        private readonly MenuContextItem<IAdapterWorkItemsList>  _adapterWorkItemList;

        // Data properties access

        public IAdapterWorkItemsList AdapterWorkItemList => _adapterWorkItemList.Value;

        public Server.IDtoProject ProjectSelection => _projectSelection.Value;
        public Soldetix.Auriga.Db.Types.DbIntWn TaskSelectionId => _projectSelectionId.Value;

        public Server.IDtoProject ParentTaskSelection => _parentProjectSelection.Value;

        public ITaskSelectionProvider TaskSelectionProvider
        {
            get { return _projectSelectionProvider.Value; }
            set { _projectSelectionProvider.Value = value; }
        }
        public TaskSelectionType TaskSelectionType => _projectSelectionType.Value;

        public IWorkItemSelectionProvider WorkItemSelectionProvider
        {
            get { return _workItemSelectionProvider.Value; }
            set { _workItemSelectionProvider.Value = value; }
        }

        public int WorkItemsCount => _workItemsCount.Value;
        public int WorkItemsSelectedCount => _workItemsSelectedCount.Value;

        public Server.IDtoTask TaskSelection => _taskSelection.Value;

        /// <summary>
        /// Order matters here: each item must be built before the item that lists it in Dependants,
        /// because the array captures the field's value at that moment. Building _projectSelection
        /// before _projectSelectionId would store a null in its Dependants, and a later reset would
        /// throw a NullReferenceException. Providers are lambdas read later, so they may refer to
        /// fields assigned further down.
        /// </summary>
        public MenuContext()
        {
            // With no selected project the id is DbIntWn.Null rather than a null reference.
            _projectSelectionId = new MenuContextItem<Soldetix.Auriga.Db.Types.DbIntWn>()
            {
                Provider = () => _projectSelection.Value?.Id ?? Soldetix.Auriga.Db.Types.DbIntWn.Null
            };


            _projectSelection = new MenuContextItem<Server.IDtoProject>()
            {
                Provider = () => _projectSelectionProvider.Value?.SelectedTask,
                Dependants = new IMenuContextItem[]
                {
                    _projectSelectionId
                }
            };


            _parentProjectSelection = new MenuContextItem<Server.IDtoProject>()
            {
                Provider = () => _projectSelectionProvider.Value?.ParentOfSelectedTask
            };

            _projectSelectionType = new MenuContextItem<TaskSelectionType>()
            {
                Provider = () => _projectSelectionProvider.Value?.TaskSelectionType ?? TaskSelectionType.None
            };

            // Resets chain downward. Assigning TaskSelectionProvider clears selection, parent and
            // selection type, and clearing the selection in turn clears its id.
            _projectSelectionProvider = new MenuContextItem<ITaskSelectionProvider>()
            {
                Provider = () => ClientCtx.UICenter.GetTaskSelectionProvider(),
                Dependants = new IMenuContextItem[]
                {
                    _projectSelection,
                    _parentProjectSelection,
                    _projectSelectionType
                }
            };


            // Both counts read 0 when no work item selection provider is available.
            _workItemsCount = new MenuContextItem<int>()
            {
                Provider = () => _workItemSelectionProvider.Value?.GetItemsCount() ?? 0
            };

            _workItemsSelectedCount = new MenuContextItem<int>()
            {
                Provider = () => _workItemSelectionProvider.Value?.GetSelectedItemsCount() ?? 0
            };

            _taskSelection = new MenuContextItem<Server.IDtoTask>()
            {
                Provider = () => _workItemSelectionProvider.Value?.SingleSelection
            };

            _workItemSelectionProvider = new MenuContextItem<IWorkItemSelectionProvider>()
            {
                Provider = () => ClientCtx.UICenter.GetWorkItemSelectionProvider(),
                Dependants = new IMenuContextItem[]
                {
                    _workItemsCount,
                    _workItemsSelectedCount,
                    _taskSelection
                }
            };


            _adapterWorkItemList = new MenuContextItem<IAdapterWorkItemsList>
            {
                Provider = () => ClientCtx.UICenter.GetUIFeature<IAdapterWorkItemsList>()
            };
        }
    }

    /// <summary>
    /// Holds one lazily computed value, keeping the computed or assigned value until a reset or a
    /// new assignment. IsSet and ResetDependants are reached only through IMenuContextItem.
    /// </summary>
    public sealed class MenuContextItem<T> : IMenuContextItem
    {
        private T _value;
        private bool _isSet;

        // Non-const design of contextItem initialization:
        // - Providers referred to MenuContext instance itself
        // - Dependants need to be assigned after MenuContext instance construction
        internal Func<T> Provider;
        internal IMenuContextItem[] Dependants;

        /// <summary>
        /// A missing Provider is reported as a null-parameter error on the first uncached read.
        /// </summary>
        private T CalcFromProvider()
        {
            if (Provider == null)
            {
                // Context item is incorrectly initialized
                throw Soldetix.Auriga.Bs.Core.CheckPoint.ParameterIsNull("provider");
            }

            return Provider();
        }

        public T Value
        {
            get
            {
                if (_isSet) return _value;

                // The flag is raised before the provider runs, so a provider that reads this same
                // item gets the current stored value (default(T) at first) instead of recursing.
                _isSet = true;

                _value = CalcFromProvider();

                return _value;
            }
            // Assignment keeps this item's value but invalidates everything below it, so
            // dependants recompute from the new value when next read.
            set
            {
                _value = value;
                _isSet = true;

                ((IMenuContextItem)this).ResetDependants();
            }
        }

        /// <summary>
        /// Write-only: lets a parent item force a recompute without clearing the stored value.
        /// </summary>
        bool IMenuContextItem.IsSet
        {
            set { _isSet = value; }
        }

        /// <summary>
        /// Walks the dependency graph depth first with no visited set. This ends because the graph
        /// built in MenuContext has no cycles.
        /// </summary>
        void IMenuContextItem.ResetDependants()
        {
            if (Dependants == null || Dependants.Length == 0) return;

            Dependants.ForEachElement(item =>
            {
                item.IsSet = false;
                item.ResetDependants();
            });
        }
    }
}
