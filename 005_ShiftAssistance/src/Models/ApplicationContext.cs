using RVII.Model;
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace ShiftAssistance.Models {
/// <summary>
/// The shifts, users and day weights, in the SQLite file named by SHIFTASSISTANCE_DB (a connection string).
/// The schema is not made by EF: it ships as Schema.sql.
/// </summary>
public class ApplicationContext : DbContext {
	static ApplicationContext() {
		Database.SetInitializer<ApplicationContext>(null);
	}

	public ApplicationContext() :
		base(new SQLiteConnection(Environment.GetEnvironmentVariable("SHIFTASSISTANCE_DB") ?? "Data Source=ShiftAssistance.db;Foreign Keys=True"), true) {}

	public DbSet<Shift> Shift { get; set; }
	public DbSet<User> User { get; set; }
	public DbSet<DayValue> DayValue { get; set; }

	protected override void OnModelCreating(DbModelBuilder modelBuilder) {
		var shift = modelBuilder.Entity<Shift>();
		shift.HasRequired(s => s.User).WithMany(u => u.Shifts);
		shift.HasRequired(s => s.User1).WithMany(u => u.Shifts1);
		shift.HasRequired(s => s.User2).WithMany(u => u.Shifts2);
		shift.HasRequired(s => s.User3).WithMany(u => u.Shifts3);
	}
}

/// <summary>
/// Registers the SQLite provider with EF6, which reads no App.config on .NET.
/// </summary>
public class SQLiteConfiguration : DbConfiguration {
	public SQLiteConfiguration() {
		SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
		SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
		SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
	}
}
}
