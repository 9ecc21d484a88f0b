/*
 * Opens a SQLite-backed Entity Framework Core context holding messages and conversations. The path
 * constructor stores the file path and migrates at once; OnConfiguring reads that path.
 */
using Microsoft.EntityFrameworkCore;

using FenbeTo.DTO.Shared;

namespace FenbeTo.Mobile.EF
{
    public class FenbeToMobileContext : DbContext
    {
        private string _databasePath;

        #region Constructors

        /// <summary>
        /// Leaves the path unset and runs no migration.
        /// </summary>
        public FenbeToMobileContext() { }

        public FenbeToMobileContext(string databasePath) : this()
        {
            _databasePath = databasePath;
            // Must follow the assignment, because migrating configures the context, and
            // OnConfiguring reads _databasePath.
            Database.Migrate();
        }

        #endregion
        #region Configuration

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseSqlite("Data Source=" + _databasePath, option => option.MigrationsAssembly("FenbeTo.Mobile.EF"));

        #endregion
        #region DbSets

        public DbSet<MessageDTO> Messages { get; set; }

        public DbSet<ConversationDTO> Conversations { get; set; }

        #endregion

    }
}
