/*
 * Sets up Entity Framework migrations for ApplicationContext, adding no seed data.
 */
namespace ShiftAssistance.Migrations {
		using System.Data.Entity;
		using System.Data.Entity.Migrations;
		using Models;

		internal sealed class Configuration : DbMigrationsConfiguration<ApplicationContext> {
			public Configuration() {
				// Schema changes need explicitly added migrations.
				AutomaticMigrationsEnabled = false;
		}

		protected override void Seed(ApplicationContext context) {}
	}
}
