/*
 * Entity Framework context over the connection string named CVMasterEntities, exposing four sets.
 * OnModelCreating throws, so the model cannot be built by Code First conventions.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace eCTDTool
{
    public class CVMasterEntities : DbContext
    {
        public CVMasterEntities()
            : base("name=CVMasterEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<RegionalCV> RegionalCVs { get; set; }
        public virtual DbSet<ICHCV> ICHCVs { get; set; }
        public virtual DbSet<ICHCoUKWDefType> ICHCoUKWDefTypes { get; set; }
        public virtual DbSet<UserDefinedCV> UserDefinedCVs { get; set; }
    }
}
