/*
 * Persists sensor groups through NHibernate sessions and supplies the base repository with change
 * event arguments. Deleting a group with sensors or subgroups first asks a callback whether to
 * cancel, delete that content, or move it to the group's parent. Sensors are deleted through the
 * sensor repository, and subgroups are deleted recursively. Initialize loads every group with one
 * query and hands the list to the base initialization.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using NHibernate;
using NHibernate.Linq;

using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;


namespace Cysaren.ServerSentinel.Persistence {

	public class GroupRepository: NHibernateRepositoryBase<SensorGroup, GroupRepositoryChangedEventArgs>, IGroupRepository {

		#region nested types
		#endregion

		#region construction
		public GroupRepository(ISessionFactory pSessionFactory): base(pSessionFactory, null) {}
		#endregion

		#region methods
		protected override GroupRepositoryChangedEventArgs CreateEventArguments(RepositoryChangedAction pAction, IEnumerable<SensorGroup> pItems) {
			return new GroupRepositoryChangedEventArgs(this, pAction, pItems);
		}

		/// <summary>
		/// This overload always deletes all content and accepts every sensor dependency, so it
		/// never cancels or moves anything.
		/// </summary>
		public override void Delete(SensorGroup pObject) {
			Delete(pObject, x => {return DeleteGroupOperation.DeleteContent;}, (i, x) => {return true;});
		}

		public void Delete(SensorGroup pGroup, Func<SensorGroup, DeleteGroupOperation> pContentCallback, Func<Sensor, IEnumerable<Sensor>, Boolean> pDependencyCallback) {
			// list1 and list2 collect the reparented sensors and subgroups so the in-memory
			// repositories can be updated after the session work.
			var list1 = new List<Sensor>();
			var list2 = new List<SensorGroup>();
			var cancelled = false;

			PerformOperation(session => {
				var sorg = default(SensorGroup);

				// An empty group skips the callback and goes straight to deletion.
				if (pGroup.Sensors.Any() || pGroup.SensorGroups.Any()) {
					switch (pContentCallback.Invoke(pGroup)) {
					case DeleteGroupOperation.Cancel:
						cancelled = true;
						return;

					case DeleteGroupOperation.DeleteContent:
						foreach (var item in pGroup.Sensors) {WatchConfig.Instance.SensorRepository.Delete(item, pDependencyCallback);}
						// Subgroups always use DeleteContent, so only the top-level group consults
						// pContentCallback; pDependencyCallback is passed down unchanged.
						foreach (var item in pGroup.SensorGroups) {Delete(item, x => {return DeleteGroupOperation.DeleteContent;}, pDependencyCallback);}
						break;

					case DeleteGroupOperation.MoveContent:
						foreach (var item in pGroup.Sensors) {
							// Reloading through the session puts the ParentGroup change on a
							// session-tracked instance rather than on the passed-in object.
							var sens = session.Get<Sensor>(item.Id);
							sens.ParentGroup = pGroup.ParentGroup;
							list1.Add(sens);
						}
						foreach (var item in pGroup.SensorGroups) {
							sorg = session.Get<SensorGroup>(item.Id);
							sorg.ParentGroup = pGroup.ParentGroup;
							list2.Add(sorg);
						}
						break;
					}
				}

				sorg = session.Load<SensorGroup>(pGroup.Id);
				session.Delete(sorg);
			});

			// The in-memory list is updated only after the session operation, and a cancelled
			// delete leaves it untouched.
			if (cancelled) {return;}
			DeleteInternal(pGroup);
			list2.ForEach(UpdateInternal);
			list1.ForEach(((IRepository<Sensor>) WatchConfig.Instance.SensorRepository).Update);
		}

		public void Initialize() {
			var watch = default(Stopwatch);
			var list  = default(IList<SensorGroup>);

			giu.Info("Got Sensors.", null);
			watch = Stopwatch.StartNew();
			PerformOperation(i => {list = i.Query<SensorGroup>().ToList();});
			// This reads list after PerformOperation, so it relies on the callback having run and
			// assigned list.
			giu.DebugFormat("Loaded {0} entries in {1} ms.", list.Count, watch.ElapsedMilliseconds);
			Initialize(list);
		}
		#endregion

		#region fields
		private static readonly Jam.Diagnostics.Logging.ILog giu = Jam.Diagnostics.Logging.LogManager.GetLogger(typeof(GroupRepository));
		#endregion
	}
}
