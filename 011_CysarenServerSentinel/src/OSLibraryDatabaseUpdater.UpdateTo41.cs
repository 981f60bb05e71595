namespace Cysaren.ServerSentinel
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using Cysaren.ExtensionMethods;
	using Cysaren.ServerSentinel.GSM;
	using NHibernate;
	using NHibernate.Dialect;
	using Persistence;

	public partial class OSLibraryDatabaseUpdater
	{
		/// <summary>
		/// Version 4.1 moved the modem settings of the SMS action (ComPort, BaudRate, Credit) into a hardware
		/// device: one <see cref="GsmDevice"/> is created for each set of equal settings, every SMS action is linked
		/// to its device, and the old columns are dropped (SQLite keeps them until the 4.2 step rebuilds the table).
		/// The same change as ConfigurationUpdater's MigrateTo4_2 for exported configurations.
		/// </summary>
		private void UpdateTo41()
		{
			using (ISession session = _persistenceProvider.SessionFactory.OpenSession())
			{
				using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					if (!session.ExistColumns("ActionNotificationSms", "ComPort", "BaudRate", "Credit"))
					{
						_log.InfoFormat("Skipping migration of the SMS modem settings because they are already migrated.");
						return;
					}

					var senders = session
						.CreateSQLQuery("SELECT NotificationAction_Id, ComPort, BaudRate, Credit " +
							"FROM ActionNotificationSms " +
							"WHERE Device IS null")
						.AddScalar("NotificationAction_Id", NHibernateUtil.Int64)
						.AddScalar("ComPort", NHibernateUtil.String)
						.AddScalar("BaudRate", NHibernateUtil.String)
						.AddScalar("Credit", NHibernateUtil.Decimal)
						.List<object[]>()
						.Select(row => new
						{
							Id = (long)row[0],
							ComPort = row[1] as string ?? "3",
							BaudRate = row[2] as string ?? "128000",
							Credit = row[3] == null ? 0m : (decimal)row[3],
						})
						.ToList();

					foreach (var group in senders.GroupBy(s => new { s.ComPort, s.BaudRate, s.Credit }))
					{
						var device = new GsmDevice
						{
							Name = typeof(GsmDevice).GetDisplayName(),
							ComPort = group.Key.ComPort,
							// The column held the rate as a number or as a BaudRates name.
							BaudRate = (BaudRates)Enum.Parse(typeof(BaudRates), group.Key.BaudRate),
							Credit = group.Key.Credit,
							Timeout = TimeSpan.FromMilliseconds(300),
						};
						session.Save(device);
						session.Flush();

						session
							.CreateSQLQuery("UPDATE ActionNotificationSms SET Device = :device WHERE NotificationAction_Id IN (:ids)")
							.SetParameter("device", device.Id)
							.SetParameterList("ids", group.Select(s => s.Id).ToList())
							.ExecuteUpdate();
					}

					if (!(session.GetDialect() is SQLiteDialect))
					{
						session.DropColumnIfExists("ActionNotificationSms", "ComPort");
						session.DropColumnIfExists("ActionNotificationSms", "BaudRate");
						session.DropColumnIfExists("ActionNotificationSms", "Credit");
					}

					transaction.Commit();
				}
			}
		}
	}
}
