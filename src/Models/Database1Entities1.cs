/*
 * Entity Framework context on the connection string named Database1Entities1, giving ads, users
 * and admins. The null initializer stops EF from creating the schema or checking it.
 */
namespace VELRORA.Models
{
    using System.Data.Entity;

    public class Database1Entities1 : DbContext
    {
        static Database1Entities1()
        {
            // The tables come from App_Data/schema.sql, not from EF.
            Database.SetInitializer<Database1Entities1>(null);
        }

        public Database1Entities1()
            : base("name=Database1Entities1")
        {
        }

        public DbSet<Ad> Ads { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Admin> Admins { get; set; }
    }
}
