/*
 * Entity Framework Core context that exposes the four model tables and connects to PostgreSQL
 * through Npgsql.
 */
using Microsoft.EntityFrameworkCore;
using System.Configuration;

namespace bootStrapExample.Models
{
    public class Guide2StudentEntities3 : DbContext
    {
        public DbSet<University> Universities { get; set; }
        public DbSet<Student> Students { get; set; }
        public DbSet<Apply> Applies { get; set; }
        public DbSet<Inbox> Inboxes { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The connection string is looked up by its entry name in the application's
            // configuration whenever a context is configured.
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["Guide2StudentEntities3"].ConnectionString);
        }
    }
}
